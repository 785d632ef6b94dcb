using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AllaRia.Core;

namespace DALNORA.Tests
{
	/// <summary>
	/// Answers every message box with Answer (OK) and keeps its text; stands in for the process-wide
	/// provider from its creation until it is disposed.
	/// </summary>
	internal class RecordingMessageBox : IMessageBoxProvider, IDisposable
	{
		/// <summary>
		/// Field initialisers run before the constructor body, so this captures the provider in
		/// place before this one replaces it.
		/// </summary>
		private readonly IMessageBoxProvider _oldProvider = MessageBoxProvider.Instance;
		public readonly List<string> Shown = new List<string>();
		/// <summary>
		/// Tests set this to pick the reply, for example Yes to confirm a removal.
		/// </summary>
		public DialogResult Answer = DialogResult.OK;
		public RecordingMessageBox() { MessageBoxProvider.Instance = this; }
		public void Dispose() { MessageBoxProvider.Instance = _oldProvider; }
		/// <summary>
		/// Every overload ends here. Only the text is kept; caption, buttons and icon are dropped,
		/// so tests check the text alone.
		/// </summary>
		private DialogResult Add(string text) { Shown.Add(text); return Answer; }
		public DialogResult Show(string text) { return Add(text); }
		public DialogResult Show(IWin32Window owner, string text) { return Add(text); }
		public DialogResult Show(string text, string caption) { return Add(text); }
		public DialogResult Show(IWin32Window owner, string text, string caption) { return Add(text); }
		public DialogResult Show(string text, string caption, MessageBoxButtons buttons) { return Add(text); }
		public DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return Add(text); }
		public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return Add(text); }
		public DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return Add(text); }
		public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return Add(text); }
		public DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return Add(text); }
		public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options) { return Add(text); }
		public DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options) { return Add(text); }
	}
}
