using System.Windows.Forms;

using AllaRia.Scripting.Properties;
using AllaRia.Scripting.UI.Scintilla.Forms;

namespace AllaRia.Scripting.UI {
	/// <summary>
	/// Context menu for the CodeEditor control
	/// </summary>
	public class CodeEditorContextMenu : ContextMenuStrip {
		private CodeEditor _editor;
		private ToolStripMenuItem _tsmUndo;
		private ToolStripMenuItem _tsmRedo;
		private ToolStripMenuItem _tsmCut;
		private ToolStripMenuItem _tsmCopy;
		private ToolStripMenuItem _tsmPaste;
		private ToolStripMenuItem _tsmSelectAll;
		private ToolStripMenuItem _tsmFind;
		private ToolStripMenuItem _tsmFindNext;
		private ToolStripMenuItem _tsmReplace;
		private ToolStripMenuItem _tsmGoto;

		private ToolStripMenuItem _tsmFile;
		private ToolStripMenuItem _tsmSave;
		private ToolStripMenuItem _tsmSaveAs;
		private ToolStripMenuItem _tsmPrint;
		private ToolStripMenuItem _tsmPrintPreview;

		private ToolStripMenuItem _tsmFormatting;
		private ToolStripMenuItem _tsmLineNumbers;
		private ToolStripMenuItem _tsmWordWrap;
		private ToolStripMenuItem _tsmReFormat;
		private ToolStripMenuItem _tsmAutoCShow;

		/// <summary>
		/// Gets the Editor for this menu
		/// </summary>
		public CodeEditor Editor {
			get { return _editor; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="editor"></param>
		public CodeEditorContextMenu(CodeEditor editor) {
			_editor = editor;

			// CreateItems is virtual and runs from the constructor, so an override runs before the
			// derived class's own constructor body has set its fields.
			CreateItems();
		}

		/// <summary>
		/// Determines which menu items are enabled based on the current state of the Editor
		/// </summary>
		public virtual void UpdateMenuItems() {
			_tsmUndo.Enabled = Editor.CanUndo;
			_tsmRedo.Enabled = Editor.CanRedo;
			_tsmCut.Enabled = Editor.HasSelection;
			// Copy needs the same condition as Cut, a non-empty selection, so it mirrors Cut's
			// state.
			_tsmCopy.Enabled = _tsmCut.Enabled;
			_tsmPaste.Enabled = Editor.CanPaste;
			// Save is only offered when there are unsaved changes; Save As is always available.
			_tsmSave.Enabled = Editor.IsDirty();
			_tsmSaveAs.Enabled = true;
			_tsmPrint.Enabled = true;
			_tsmPrintPreview.Enabled = true;
			// Reformat rewrites the text, so it is disabled for read-only editors even when the
			// content could be reformatted.
			_tsmReFormat.Enabled = Editor.CanReformat() && !Editor.IsReadOnly;
			_tsmLineNumbers.Checked = Editor.ShowLineNumbers;
			_tsmWordWrap.Checked = Editor.WordWrap;
			// The item is hidden rather than disabled when auto complete is off, so its Ctrl+K
			// shortcut is not offered either.
			_tsmAutoCShow.Visible = Editor.EnableAutoComplete;
			// Replace edits text and is blocked when read-only; Find stays enabled because it only
			// reads.
			_tsmReplace.Enabled = !Editor.IsReadOnly;
		}

		/// <summary>
		/// Creates the menu items for the context menu
		/// </summary>
		public virtual void CreateItems() {
			// Menu state is refreshed each time the menu opens rather than kept in sync, so
			// UpdateMenuItems must cover every item whose state depends on the editor.
			Opening += new System.ComponentModel.CancelEventHandler(CodeEditorContextMenu_Opening);

			_tsmUndo = new ToolStripMenuItem("Undo", Resources.undo16);
			_tsmUndo.ShortcutKeys = Keys.Z | Keys.Control;
			_tsmUndo.Click += new System.EventHandler(_tsmUndo_Click);

			_tsmRedo = new ToolStripMenuItem("Redo", Resources.redo16);
			_tsmRedo.ShortcutKeys = Keys.Y | Keys.Control;
			_tsmRedo.Click += new System.EventHandler(_tsmRedo_Click);

			_tsmCut = new ToolStripMenuItem("Cut", Resources.cut16);
			_tsmCut.ShortcutKeys = Keys.X | Keys.Control;
			_tsmCut.Click += new System.EventHandler(_tsmCut_Click);

			_tsmCopy = new ToolStripMenuItem("Copy", Resources.Copy16);
			_tsmCopy.ShortcutKeys = Keys.C | Keys.Control;
			_tsmCopy.Click += new System.EventHandler(_tsmCopy_Click);

			_tsmPaste = new ToolStripMenuItem("Paste", Resources.paste16);
			_tsmPaste.ShortcutKeys = Keys.V | Keys.Control;
			_tsmPaste.Click += new System.EventHandler(_tsmPaste_Click);

			_tsmFind = new ToolStripMenuItem("Find...", Resources.Find16);
			_tsmFind.ShortcutKeys = Keys.F | Keys.Control;
			_tsmFind.Click += new System.EventHandler(_tsmFind_Click);

			_tsmFindNext = new ToolStripMenuItem("Find Next");
			_tsmFindNext.ShortcutKeys = Keys.F3;
			_tsmFindNext.Click += new System.EventHandler(_tsmFindNext_Click);

			_tsmReplace = new ToolStripMenuItem("Replace...", Resources.Replace16);
			_tsmReplace.ShortcutKeys = Keys.H | Keys.Control;
			_tsmReplace.Click += new System.EventHandler(_tsmReplace_Click);

			_tsmGoto = new ToolStripMenuItem("Goto Line...", Resources.Goto16);
			_tsmGoto.ShortcutKeys = Keys.G | Keys.Control;
			_tsmGoto.Click += new System.EventHandler(_tsmGoto_Click);

			_tsmFile = new ToolStripMenuItem("File");

			_tsmSave = new ToolStripMenuItem("Save", Resources.save);
			_tsmSave.ShortcutKeys = Keys.S | Keys.Control;
			_tsmSave.Click += new System.EventHandler(_tsmSave_Click);

			_tsmSaveAs = new ToolStripMenuItem("Save As...", Resources.save);
			_tsmSaveAs.Click += new System.EventHandler(_tsmSaveAs_Click);

			_tsmPrint = new ToolStripMenuItem("Print...", Resources.Printer16);
			_tsmPrint.ShortcutKeys = Keys.P | Keys.Control;
			_tsmPrint.Click += new System.EventHandler(_tsmPrint_Click);

			_tsmPrintPreview = new ToolStripMenuItem("Print Preview...");
			_tsmPrintPreview.Click += new System.EventHandler(_tsmPrintPreview_Click);

			_tsmLineNumbers = new ToolStripMenuItem("Line Numbers");
			_tsmLineNumbers.Click += new System.EventHandler(_tsmLineNumbers_Click);

			_tsmWordWrap = new ToolStripMenuItem("Word Wrap");
			_tsmWordWrap.Click += new System.EventHandler(_tsmWordWrap_Click);

			_tsmFormatting = new ToolStripMenuItem("Formatting");

			_tsmReFormat = new ToolStripMenuItem("Reformat Code", Resources.Reformat16);
			_tsmReFormat.ShortcutKeys = Keys.E | Keys.Control;
			_tsmReFormat.Click += new System.EventHandler(_tsmReFormat_Click);

			_tsmSelectAll = new ToolStripMenuItem("Select All");
			_tsmSelectAll.ShortcutKeys = Keys.A | Keys.Control;
			_tsmSelectAll.Click += new System.EventHandler(_tsmSelectAll_Click);

			_tsmAutoCShow = new ToolStripMenuItem("Auto Complete Show");
			_tsmAutoCShow.ShortcutKeys = Keys.K | Keys.Control;
			_tsmAutoCShow.Click += new System.EventHandler(_tsmAutoCShow_Click);

			Items.Add(_tsmUndo);
			Items.Add(_tsmRedo);
			Items.Add(new ToolStripSeparator());
			Items.Add(_tsmCut);
			Items.Add(_tsmCopy);
			Items.Add(_tsmPaste);

			Items.Add(new ToolStripSeparator());
			Items.Add(_tsmFind);
			Items.Add(_tsmFindNext);
			Items.Add(_tsmReplace);
			Items.Add(_tsmGoto);

			Items.Add(new ToolStripSeparator());
			// File and Formatting are parent items with no click handler; their children carry the
			// actions.
			Items.Add(_tsmFile);
			_tsmFile.DropDownItems.Add(_tsmSave);
			_tsmFile.DropDownItems.Add(_tsmSaveAs);
			_tsmFile.DropDownItems.Add(_tsmPrint);
			_tsmFile.DropDownItems.Add(_tsmPrintPreview);

			Items.Add(_tsmFormatting);

			_tsmFormatting.DropDownItems.Add(_tsmLineNumbers);
			_tsmFormatting.DropDownItems.Add(_tsmWordWrap);
			_tsmFormatting.DropDownItems.Add(_tsmAutoCShow);
			_tsmFormatting.DropDownItems.Add(new ToolStripSeparator());
			_tsmFormatting.DropDownItems.Add(_tsmReFormat);

			Items.Add(new ToolStripSeparator());
			Items.Add(_tsmSelectAll);
		}

		/// <summary>
		/// User selected Select All
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmSelectAll_Click(object sender, System.EventArgs e) {
			Editor.SelectAll();
		}

		/// <summary>
		/// User selected Reformat Code
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmReFormat_Click(object sender, System.EventArgs e) {
			Editor.Reformat();
		}

		/// <summary>
		/// User selected Auto Complete Show
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmAutoCShow_Click(object sender, System.EventArgs e) {
			Editor.ShowApplicableAutoCompleteList();
		}

		/// <summary>
		/// User selected Line Numbers
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmLineNumbers_Click(object sender, System.EventArgs e) {
			// Toggles from the editor's current value, not the check mark, so the two cannot drift
			// apart.
			Editor.ShowLineNumbers = !Editor.ShowLineNumbers;
		}

		/// <summary>
		/// User selected Word Wrap
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmWordWrap_Click(object sender, System.EventArgs e) {
			Editor.WordWrap = !Editor.WordWrap;
		}

		/// <summary>
		/// User selected Print Preview
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmPrintPreview_Click(object sender, System.EventArgs e) {
			Editor.DoPrintPreview();
		}

		/// <summary>
		/// User selected Print
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmPrint_Click(object sender, System.EventArgs e) {
			Editor.DoPrint();
		}

		/// <summary>
		/// User selected Save As
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmSaveAs_Click(object sender, System.EventArgs e) {
			Editor.SaveAs();
		}

		/// <summary>
		/// User selected Save
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmSave_Click(object sender, System.EventArgs e) {
			// Passing false to DoSave; Save As goes through its own method instead.
			Editor.DoSave(false);
		}

		/// <summary>
		/// User selected Paste
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmPaste_Click(object sender, System.EventArgs e) {
			Editor.Paste();
		}

		/// <summary>
		/// User selected Copy
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmCopy_Click(object sender, System.EventArgs e) {
			Editor.Copy();
		}

		/// <summary>
		/// User selected Cut
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmCut_Click(object sender, System.EventArgs e) {
			Editor.Cut();
		}

		/// <summary>
		/// User selected Redo
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmRedo_Click(object sender, System.EventArgs e) {
			Editor.Redo();
		}

		/// <summary>
		/// User selected Undo
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmUndo_Click(object sender, System.EventArgs e) {
			Editor.Undo();
		}

		/// <summary>
		/// Context menu is opening
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CodeEditorContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
			UpdateMenuItems();
		}

		/// <summary>
		/// User selected Replace
		/// </summary>
		private void _tsmReplace_Click(object sender, System.EventArgs e) {
			// Find and Replace share one pair of static dialogs, so a new one is only shown when
			// neither is already open; a click while either is visible does nothing.
			if (!CodeEditor.FindDialog.Visible && !CodeEditor.ReplaceDialog.Visible) {
				CodeEditor.ReplaceDialog.Show(Editor);
			}
		}

		/// <summary>
		/// User selected Find
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmFind_Click(object sender, System.EventArgs e) {
			// Same guard as Replace: opening Find while the shared Replace dialog is up would
			// leave two search dialogs bound to the editor.
			if (!CodeEditor.FindDialog.Visible && !CodeEditor.ReplaceDialog.Visible) {
				CodeEditor.FindDialog.Show(Editor);
			}
		}

		/// <summary>
		/// User selected Find Next
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmFindNext_Click(object sender, System.EventArgs e) {
			// The Find dialog is static and shared between editors, so Find Next only runs when
			// its last search belonged to this editor; otherwise it would search another editor's
			// text.
			if (CodeEditor.FindDialog.AssociatedEditor == Editor) {
				CodeEditor.FindDialog.FindNext(false);
			}
		}

		/// <summary>
		/// User selected GoTo
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tsmGoto_Click(object sender, System.EventArgs e) {
			GoToLineDialog.Show(Editor);
		}
	}
}
