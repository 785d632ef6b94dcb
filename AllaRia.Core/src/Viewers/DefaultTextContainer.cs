using System;
using System.Windows.Forms;
using AllaRia.Core.Viewers.External;

namespace AllaRia.Core.Viewers
{
	/// <summary>
	/// Plain multi-line text box used when no richer text container is provided; it has no
	/// source languages.
	/// </summary>
	public class DefaultTextContainer : TextBox, ITextContainer
	{
		public DefaultTextContainer()
		{
			this.Multiline = true;
			this.ScrollBars = ScrollBars.Both;
			this.AcceptsReturn = true;
			this.AcceptsTab = true;
			this.WordWrap = false;
			this.MaxLength = Int32.MaxValue;
		}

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
		public void LoadLanguages(ToolStripComboBox box) {}

		/// <summary>
		/// Not used
		/// </summary>
		public object GetLanguageFromExtension(string extension) { return null; }
	}
}
