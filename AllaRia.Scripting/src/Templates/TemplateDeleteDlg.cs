using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AllaRia.Scripting.Templates
{
    /// <summary>
    /// Confirms the removal of a template and asks whether its code file goes too.
    /// </summary>
    public class TemplateDeleteDlg : Form
    {
        private CheckBox chkDeleteFile;

        public TemplateDeleteDlg(CodeTemplate template)
        {
            Text = "Remove Template";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 110);

            Label label = new Label();
            label.AutoSize = false;
            label.SetBounds(10, 10, 340, 30);
            label.Text = String.Format("Remove the template '{0}' from the list?", template.Name);
            Controls.Add(label);

            chkDeleteFile = new CheckBox();
            chkDeleteFile.AutoSize = true;
            chkDeleteFile.Location = new Point(10, 45);
            chkDeleteFile.Text = "Also delete its code file";
            // The file is checked once, when the dialog is built. File.Exists gives false rather
            // than throwing for bad paths or paths without access.
            chkDeleteFile.Enabled = !String.IsNullOrEmpty(template.CodeFile) && File.Exists(template.CodeFile);
            Controls.Add(chkDeleteFile);

            Button ok = new Button();
            ok.Text = "Remove";
            // Both buttons carry a DialogResult, so clicking either one closes the dialog.
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(190, 78, 75, 24);
            Controls.Add(ok);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(275, 78, 75, 24);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public bool DeleteCodeFile
        {
            // This is true only when the box was enabled and then ticked. Nothing is deleted here;
            // the caller acts on it.
            get { return chkDeleteFile.Enabled && chkDeleteFile.Checked; }
        }
    }
}
