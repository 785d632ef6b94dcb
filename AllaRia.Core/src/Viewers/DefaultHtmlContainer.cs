using System;
using System.Windows.Forms;
using AllaRia.Core.Viewers.External;

namespace AllaRia.Core.Viewers
{
	/// <summary>
	/// Provides a default IHtmlContainer derivative that uses a WebControl.  This control
	/// forces the display of HTML code in its native form.  It has the limitations of that
	/// form, including no syntax highlighting.
	/// </summary>
	public class DefaultHtmlContainer : WebBrowser, IHtmlContainer, ITextContainer
	{
		/// <summary>
		/// Creates a new instance of the DefaultHtmlContainer class
		/// </summary>
		public DefaultHtmlContainer ()
		{
		}

		/// <summary>
		/// Gets or sets the text to be displayed
		/// </summary>
		public override string Text
		{
			get { return this.DocumentText; }
			// The setter goes through SetTextThreadSafe so Text can be assigned from any thread;
			// the getter reads DocumentText on the calling thread.
			set { this.SetTextThreadSafe (null, value); }
		}

		// delegate for thread safety
		/// <summary>
		/// Delegate used to set text in a thread-safe manner
		/// </summary>
		protected delegate void TextHandler (object sender, string text);

		private void SetTextThreadSafe (object sender, string text)
		{
			// The WebBrowser control must be accessed on its UI thread. When the call comes from
			// elsewhere, it is marshalled with a synchronous Invoke that re-enters this method on
			// the UI thread.
			if (this.InvokeRequired)
			{
				TextHandler handler = new TextHandler (this.SetTextThreadSafe);
				object[] args = new object[] { sender, text };
				this.Invoke (handler, args);
				return;
			}
			this.DocumentText = text;
		}

		/// <summary>
		/// Clears all text from the control by setting it to String.Empty
		/// </summary>
		public void Clear ()
		{
			// Unlike the Text setter, Clear does not marshal to the UI thread, so it must be
			// called on the thread that owns the control.
			this.DocumentText = string.Empty;
		}

		/// <summary>
		/// Always returns false as we cannot wrap
		/// </summary>
		public bool WordWrap { get { return false; } set {} }

		/// <summary>
		/// Always returns Int32.MaxValue
		/// </summary>
		public int MaxLength { get { return Int32.MaxValue; } set {} }

		/// <summary>
		/// Always returns true
		/// </summary>
		public bool ReadOnly { get { return true; } set {} }

		/// <summary>
		/// Always returns 0
		/// </summary>
		public int SelectionStart { get { return 0; } set {} }

		/// <summary>
		/// Always returns 0
		/// </summary>
		public int SelectionLength { get { return 0; } set {} }

		/// <summary>
		/// Always returns false
		/// </summary>
		public bool SupportsLanguage { get { return false; } }

		/// <summary>
		/// Always returns null
		/// </summary>
		public object TextLanguage { get { return null; } set {} }

		/// <summary>
		/// Not used
		/// </summary>
		public void LoadLanguages (ToolStripComboBox box) {}
		/// <summary>
		/// Not used
		/// </summary>
		public object GetLanguageFromExtension (string extension) { return null; }

		#region IHtmlContainer methods
		/// <summary>
		/// The explicit interface members forward to the WebBrowser's own Navigate and
		/// DocumentCompleted, so callers holding an IHtmlContainer reach the browser directly.
		/// </summary>
		void IHtmlContainer.Navigate (string url) { this.Navigate (url); }
		event WebBrowserDocumentCompletedEventHandler IHtmlContainer.DocumentCompleted
		{
			add { this.DocumentCompleted += value; }
			remove { this.DocumentCompleted -= value; }
		}
		#endregion

		/// <summary>
		/// Raised when the text has changed
		/// </summary>
		public new event EventHandler TextChanged;
	}
}
