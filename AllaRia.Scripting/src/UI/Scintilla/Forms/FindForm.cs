using System;
using System.Drawing;
using System.Windows.Forms;

using AllaRia.Scripting.UI.Scintilla.Enums;

namespace AllaRia.Scripting.UI.Scintilla.Forms
{
    /// <summary>
    /// Modeless Find dialog, shared by all editors; it searches the editor it was last shown for.
    /// Closing it only hides it.
    /// </summary>
    public class FindForm : Form
    {
        #region Variables
        /// <summary>
        /// This is the editor last given to Initialize or Show; it is null until one is given.
        /// </summary>
        private CodeEditor _editor;

        protected Label lblFind;
        protected TextBox txtFind;
        protected CheckBox chkMatchCase;
        protected CheckBox chkWholeWord;
        protected CheckBox chkRegex;
        protected CheckBox chkSearchUp;
        protected Label lblStatus;
        protected Button btnFindNext;
        protected Button btnClose;
        #endregion

        #region Ctor
        public FindForm()
        {
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 150);

            lblFind = AddLabel("Find what:", 10, 14);
            txtFind = new TextBox();
            txtFind.SetBounds(90, 10, 180, 20);
            Controls.Add(txtFind);

            chkMatchCase = AddCheckBox("Match case", 10, 45);
            chkWholeWord = AddCheckBox("Whole word", 10, 68);
            chkRegex = AddCheckBox("Regular expression", 10, 91);
            chkSearchUp = AddCheckBox("Search up", 150, 45);

            lblStatus = AddLabel(String.Empty, 10, 124);
            lblStatus.AutoSize = false;
            lblStatus.Width = 260;

            btnFindNext = AddButton("Find Next", 0);
            // Search up is read on each click, so changing it takes effect on the next search.
            btnFindNext.Click += delegate { FindNext(chkSearchUp.Checked); };
            btnClose = AddButton("Close", 1);
            // Close only hides the dialog, so the same instance is reused for later searches.
            btnClose.Click += delegate { HideToEditor(); };

            AcceptButton = btnFindNext;
            CancelButton = btnClose;
        }

        protected Label AddLabel(string text, int x, int y)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Location = new Point(x, y);
            Controls.Add(label);
            return label;
        }

        protected CheckBox AddCheckBox(string text, int x, int y)
        {
            CheckBox box = new CheckBox();
            box.Text = text;
            box.AutoSize = true;
            box.Location = new Point(x, y);
            Controls.Add(box);
            return box;
        }

        /// <summary>
        /// Buttons are stacked on the right, row 0 at the top.
        /// </summary>
        protected Button AddButton(string text, int row)
        {
            Button button = new Button();
            button.Text = text;
            // Row 0 is at y 10 and each later row is 30 pixels lower, so row 1 is at y 40.
            button.SetBounds(285, 10 + row * 30, 85, 24);
            Controls.Add(button);
            return button;
        }
        #endregion

        #region Properties
        public CodeEditor AssociatedEditor
        {
            get { return _editor; }
        }

        public string SearchText
        {
            get { return txtFind.Text; }
            set { txtFind.Text = value; }
        }

        /// <summary>
        /// FindOption values for the ticked options.
        /// </summary>
        public int SearchFlags
        {
            get
            {
                int flags = 0;
                if (chkMatchCase.Checked)
                    flags |= (int)FindOption.MatchCase;
                if (chkWholeWord.Checked)
                    flags |= (int)FindOption.WholeWord;
                if (chkRegex.Checked)
                    flags |= (int)FindOption.RegularExpression;
                return flags;
            }
            // Only the three checkbox bits are read. Search up is not part of the flags.
            set
            {
                chkMatchCase.Checked = (value & (int)FindOption.MatchCase) != 0;
                chkWholeWord.Checked = (value & (int)FindOption.WholeWord) != 0;
                chkRegex.Checked = (value & (int)FindOption.RegularExpression) != 0;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Binds the dialog to an editor; a one-line selection becomes the text to find.
        /// </summary>
        public virtual void Initialize(CodeEditor editor)
        {
            _editor = editor;
            lblStatus.Text = String.Empty;
            // A selection spanning lines leaves the earlier search text in place.
            if (editor != null && editor.HasSelection && editor.SelectedText.IndexOf('\n') < 0)
                SearchText = editor.SelectedText;
        }

        /// <summary>
        /// This hides Form.Show(IWin32Window). A call through a Form reference runs the base Show
        /// and skips Initialize.
        /// </summary>
        public new void Show(IWin32Window owner)
        {
            CodeEditor editor = owner as CodeEditor;
            if (editor != null)
                Initialize(editor);
            // The dialog is shown only while hidden. A later call just rebinds the editor and
            // reactivates the dialog.
            if (!Visible)
            {
                Form top = (editor != null) ? editor.FindForm() : owner as Form;
                // A form cannot own itself, so that case falls back to an unowned Show.
                if (top != null && top != this)
                    base.Show(top);
                else
                    base.Show();
            }
            Activate();
            txtFind.Focus();
        }

        /// <summary>
        /// Selects the next match after the selection (before it when searching up), going round
        /// the end of the text once. False when there is none.
        /// </summary>
        public bool FindNext(bool searchUp)
        {
            if (_editor == null || String.IsNullOrEmpty(SearchText))
                return false;

            CharacterRange range = new CharacterRange();
            if (searchUp)
            {
                // cpMin above cpMax makes FindText search backwards, from the selection start
                // toward the top.
                range.cpMin = _editor.SelectionStart;
                range.cpMax = 0;
            }
            else
            {
                // The search starts at the selection end, so the match selected now is not found
                // again.
                range.cpMin = _editor.SelectionEnd;
                range.cpMax = _editor.TextLength;
            }
            CharacterRange found = _editor.FindText(SearchFlags, range, SearchText);
            lblStatus.Text = String.Empty;
            // A negative cpMin means no match.
            if (found.cpMin < 0)
            {
                // Wrap once across the whole text from the far end. With a single match, this
                // finds the same one again and reports passing the end.
                range.cpMin = searchUp ? _editor.TextLength : 0;
                range.cpMax = searchUp ? 0 : _editor.TextLength;
                found = _editor.FindText(SearchFlags, range, SearchText);
                lblStatus.Text = (found.cpMin < 0) ? "The text was not found." : "Passed the end of the text.";
            }
            if (found.cpMin < 0)
                return false;

            // Select takes a start and a length, not an end.
            _editor.Select(found.cpMin, found.cpMax - found.cpMin);
            _editor.ScrollCaret();
            return true;
        }

        /// <summary>
        /// Hides the dialog and gives the keyboard back to the editor (Mono does not reactivate
        /// the owner by itself).
        /// </summary>
        protected void HideToEditor()
        {
            Hide();
            Form top = (_editor != null) ? _editor.FindForm() : null;
            if (top != null && top.Visible)
            {
                top.Activate();
                _editor.Focus();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close by the user becomes a hide. Closes from the owner, Windows or
            // application exit go ahead.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                HideToEditor();
            }
            // The base is still called so FormClosing handlers see the Cancel value.
            base.OnFormClosing(e);
        }
        #endregion
    }
}
