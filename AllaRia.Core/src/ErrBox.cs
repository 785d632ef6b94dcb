using System;
using System.Windows.Forms;

namespace AllaRia.Core
{
	/// <summary>
	/// Provides common error processing functionality
	/// </summary>
	public sealed class ErrBox
	{
		/// <summary>
		/// Only static members are offered, so the private constructor keeps the class from being
		/// instantiated.
		/// </summary>
		private ErrBox()
		{
		}

		/// <summary>
		/// Displays given error message with error message box
		/// </summary>
		/// <param name="owner">Owner window, that should lock while message box is displaying</param>
		/// <param name="err">Error message to display</param>
		public static DialogResult Show(IWin32Window owner, string err)
		{
			// The message box title is always the application's product name.
			string appname = Application.ProductName;

			return MessageBoxProvider.Instance.Show(owner, err, appname,
				MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Displays given error message with error message box
		/// </summary>
		/// <param name="err">Error message to display</param>
		public static DialogResult Show(string err)
		{
			string appname = Application.ProductName;

			return MessageBoxProvider.Instance.Show(err, appname,
				MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Displays given exception error message 
		/// (including all the inner exceptions)
		/// </summary>
		public static DialogResult Show(Exception ex)
		{
            // The outermost message comes first and each inner cause follows on its own line. For
            // example, "A" wrapping "B" shows as "A", a new line, then "B".
            string err = ex.Message;

            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                err += System.Environment.NewLine;
                err += ex.Message;
            }

            string appname = Application.ProductName;

			return MessageBoxProvider.Instance.Show(err, appname,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

        /// <summary>
        /// Displays given exception error message 
        /// (including all the inner exceptions) when debugMode is on.
        /// </summary>
        /// <param name="debugMode">Indicates whether to display detailed error info.</param>
        public static DialogResult Show(Exception ex, 
            bool debugMode)
        {
            // Without debug mode, only the outermost message is shown and inner causes are
            // dropped.
            if (debugMode)
            {
                return Show(ex);
            }
            else
            {
                return Show(ex.Message);
            }
        }
	}
}
