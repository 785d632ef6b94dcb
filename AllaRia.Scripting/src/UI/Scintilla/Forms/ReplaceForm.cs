using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using AllaRia.Scripting.UI.Scintilla.Enums;

namespace AllaRia.Scripting.UI.Scintilla.Forms
{
    /// <summary>
    /// Modeless Replace dialog: the Find dialog with a replacement. With a regular expression the
    /// replacement may use $1 for groups.
    /// </summary>
    public class ReplaceForm : FindForm
    {
        protected TextBox txtReplace;
        protected Button btnReplace;
        protected Button btnReplaceAll;

        public ReplaceForm()
        {
            Text = "Replace";
            AddLabel("Replace with:", 10, 40);
            txtReplace = new TextBox();
            txtReplace.SetBounds(90, 36, 180, 20);
            Controls.Add(txtReplace);
            // The replace box goes right after the find box in tab order. Later controls move up
            // one, so no two share an index: with find at 1, replace takes 2 and the control that
            // was 2 becomes 3.
            txtReplace.TabIndex = txtFind.TabIndex + 1;
            foreach (Control c in Controls)
                if (c != txtReplace && c.TabIndex > txtFind.TabIndex)
                    c.TabIndex++;
            // The options and the status line move down 25 pixels to leave a row for the replace
            // box.
            foreach (Control c in new Control[] { chkMatchCase, chkWholeWord, chkRegex, chkSearchUp })
                c.Top += 25;
            lblStatus.Top += 25;
            ClientSize = new System.Drawing.Size(380, 175);

            btnReplace = AddButton("Replace", 1);
            btnReplace.Click += delegate { Replace(); };
            btnReplaceAll = AddButton("Replace All", 2);
            btnReplaceAll.Click += delegate { ReplaceAll(); };
            btnClose.Top = btnReplaceAll.Bottom + 6;
        }

        public string ReplaceText
        {
            get { return txtReplace.Text; }
            set { txtReplace.Text = value; }
        }

        /// <summary>
        /// Replaces the selection when it is a match, then finds the next one.
        /// </summary>
        public bool Replace()
        {
            CodeEditor editor = AssociatedEditor;
            if (editor == null || editor.IsReadOnly || String.IsNullOrEmpty(SearchText))
                return false;

            // The search runs from the selection start to its end, so it can only report a match
            // inside the selection.
            CharacterRange range = new CharacterRange();
            range.cpMin = editor.SelectionStart;
            range.cpMax = editor.SelectionEnd;
            CharacterRange found = editor.FindText(SearchFlags, range, SearchText);
            // Only a selection that is exactly a match gets replaced. Otherwise this call just
            // finds the next match, so a first click selects and a second click replaces.
            if (editor.HasSelection && found.cpMin == range.cpMin && found.cpMax == range.cpMax)
                editor.ReplaceSelection(GetReplacement(editor.SelectedText));
            return FindNext(chkSearchUp.Checked);
        }

        /// <summary>
        /// Replaces every match as one undo step; returns how many were replaced.
        /// </summary>
        public int ReplaceAll()
        {
            CodeEditor editor = AssociatedEditor;
            if (editor == null || editor.IsReadOnly || String.IsNullOrEmpty(SearchText))
                return 0;

            int count = 0;
            CharacterRange range = new CharacterRange();
            // All replacements become one undo step. The finally ensures the group is closed even
            // when a step throws; an open group would swallow later edits into it.
            editor.BeginUndoAction();
            try
            {
                while (true)
                {
                    // The end is read on every pass because each replacement changes the text
                    // length.
                    range.cpMax = editor.TextLength;
                    CharacterRange found = editor.FindText(SearchFlags, range, SearchText);
                    if (found.cpMin < 0)
                        break;
                    editor.Select(found.cpMin, found.cpMax - found.cpMin);
                    string replacement = GetReplacement(editor.SelectedText);
                    editor.ReplaceSelection(replacement);
                    count++;
                    // The next search starts after the inserted text, so the replacement itself is
                    // never searched. An empty match adds one more so the loop moves on: an empty
                    // match at 10 replaced by "ab" resumes at 13.
                    range.cpMin = found.cpMin + replacement.Length + (found.cpMax == found.cpMin ? 1 : 0);
                    // A start past the end means nothing is left to search.
                    if (range.cpMin > editor.TextLength)
                        break;
                }
            }
            finally
            {
                editor.EndUndoAction();
            }
            lblStatus.Text = String.Format("{0} replaced.", count);
            return count;
        }

        private string GetReplacement(string matched)
        {
            // Without a regular expression the replacement is literal, so "$1" stays as typed.
            if ((SearchFlags & (int)FindOption.RegularExpression) == 0)
                return ReplaceText;
            RegexOptions options = ((SearchFlags & (int)FindOption.MatchCase) == 0) ? RegexOptions.IgnoreCase : RegexOptions.None;
            // The pattern is applied once, to the matched text alone, so $1 and the other groups
            // refer to this match.
            return new Regex(SearchText, options).Replace(matched, ReplaceText, 1);
        }
    }
}
