using System;
using System.Drawing;
using System.Windows.Forms;

namespace AllaRia.Scripting.UI.Scintilla.Forms
{
    /// <summary>
    /// Asks for a line number and moves the editor's caret to that line.
    /// </summary>
    public class GoToLineDialog : Form
    {
        /// <summary>
        /// Holds a 1-based line number; GotoLine takes it 0-based.
        /// </summary>
        private NumericUpDown numLine;

        private GoToLineDialog(CodeEditor editor)
        {
            Text = "Go To Line";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(250, 90);

            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(10, 14);
            label.Text = String.Format("Line number (1 - {0}):", editor.LineCount);
            Controls.Add(label);

            numLine = new NumericUpDown();
            numLine.SetBounds(150, 10, 90, 20);
            numLine.Minimum = 1;
            numLine.Maximum = editor.LineCount;
            // LineFromPosition is 0-based and the box is 1-based, hence the +1. LineCount is at
            // least 1, so Minimum never exceeds Maximum.
            numLine.Value = editor.LineFromPosition(editor.SelectionStart) + 1;
            Controls.Add(numLine);

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(84, 55, 75, 24);
            Controls.Add(ok);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(165, 55, 75, 24);
            Controls.Add(cancel);

            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Shows the dialog for the editor; true when the caret was moved.
        /// </summary>
        public static bool Show(CodeEditor editor)
        {
            using (GoToLineDialog dlg = new GoToLineDialog(editor))
            {
                // The editor's form is the owner, so CenterParent centres the dialog over it.
                if (dlg.ShowDialog(editor.FindForm()) != DialogResult.OK)
                    return false;
                // Back to a 0-based line. GotoLine clamps it to the text.
                editor.GotoLine((int)dlg.numLine.Value - 1);
                editor.Focus();
                return true;
            }
        }
    }
}
