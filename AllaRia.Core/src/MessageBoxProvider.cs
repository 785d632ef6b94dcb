using System;
using System.Windows.Forms;

namespace AllaRia.Core
{
	/// <summary>
	/// Pluggable message box, mirroring the MessageBox.Show overloads.
	/// </summary>
	public interface IMessageBoxProvider
	{
		/// <summary>
		/// Callers use only the returned DialogResult, so an implementation may answer without
		/// showing a dialog.
		/// </summary>
		DialogResult Show(string text);
		DialogResult Show(IWin32Window owner, string text);
		DialogResult Show(string text, string caption);
		DialogResult Show(IWin32Window owner, string text, string caption);
		DialogResult Show(string text, string caption, MessageBoxButtons buttons);
		DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons);
		DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
		DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
		DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);
		DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);
		DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options);
		DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options);
	}

	/// <summary>
	/// Holds the message box provider used by the whole app domain. Until one is set, a provider
	/// that calls MessageBox is used.
	/// </summary>
	public class MessageBoxProvider : IMessageBoxProvider
	{
		/// <summary>
		/// Static, so one provider serves the whole app domain; setting Instance changes it for
		/// every caller.
		/// </summary>
		private static IMessageBoxProvider _instance;

		public static IMessageBoxProvider Instance
		{
			get
			{
				// Creation is not locked; two threads may each create a default, and since it
				// holds no state both behave the same.
				if (_instance == null) _instance = new MessageBoxProvider();
				return _instance;
			}
			// Setting null makes the next read create the default provider again.
			set { _instance = value; }
		}

		/// <summary>
		/// Each overload passes its arguments unchanged to the MessageBox.Show overload with the
		/// same parameters.
		/// </summary>
		public DialogResult Show(string text)
		{
			return MessageBox.Show(text);
		}
		/// <summary>
		/// Overloads with an owner show the box modal to that window.
		/// </summary>
		public DialogResult Show(IWin32Window owner, string text)
		{
			return MessageBox.Show(owner, text);
		}
		public DialogResult Show(string text, string caption)
		{
			return MessageBox.Show(text, caption);
		}
		public DialogResult Show(IWin32Window owner, string text, string caption)
		{
			return MessageBox.Show(owner, text, caption);
		}
		public DialogResult Show(string text, string caption, MessageBoxButtons buttons)
		{
			return MessageBox.Show(text, caption, buttons);
		}
		public DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
		{
			return MessageBox.Show(owner, text, caption, buttons);
		}
		public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(text, caption, buttons, icon);
		}
		public DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(owner, text, caption, buttons, icon);
		}
		public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return MessageBox.Show(text, caption, buttons, icon, defaultButton);
		}
		public DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
		}
		public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
		{
			return MessageBox.Show(text, caption, buttons, icon, defaultButton, options);
		}
		public DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
		{
			return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton, options);
		}
	}
}
