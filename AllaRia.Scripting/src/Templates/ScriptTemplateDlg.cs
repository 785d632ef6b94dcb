using System;
using System.Drawing;
using System.Windows.Forms;

using AllaRia.Core;

namespace AllaRia.Scripting.Templates
{
    /// <summary>
    /// Edits a template's name, description, group, image and code file. OK writes the values
    /// back into the template.
    /// </summary>
    public class ScriptTemplateDlg : Form
    {
        public enum ActionType
        {
            New,
            Edit
        }

        private CodeTemplate _template;
        private ActionType _action = ActionType.Edit;

        private TextBox txtName;
        private TextBox txtDescription;
        private ComboBox cmboGroup;
        private TextBox txtCodeFile;
        private ListView lvImages;

        /// <summary>
        /// The template is changed only by OK; Cancel leaves it as it was.
        /// </summary>
        public ScriptTemplateDlg(CodeTemplate template, ImageList images)
        {
            _template = template;

            Text = "Template Properties";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 330);

            txtName = new TextBox();
            // Rows are placed by top and height in pixels. Description fills 40 to 90, so Group
            // starts at 100.
            AddRow("Name:", txtName, 10, 20);
            txtDescription = new TextBox();
            txtDescription.Multiline = true;
            AddRow("Description:", txtDescription, 40, 50);
            cmboGroup = new ComboBox();
            AddRow("Group:", cmboGroup, 100, 21);
            txtCodeFile = new TextBox();
            AddRow("Code file:", txtCodeFile, 130, 20);

            lvImages = new ListView();
            lvImages.MultiSelect = false;
            lvImages.HideSelection = false;
            lvImages.View = View.LargeIcon;
            lvImages.LargeImageList = images;
            // There is one unlabelled item per image, so an item's index equals its image index,
            // which is what ImageIndex stores.
            if (images != null)
            {
                for (int i = 0; i < images.Images.Count; i++)
                    lvImages.Items.Add(String.Empty, i);
            }
            AddRow("Image:", lvImages, 160, 120);

            Button ok = new Button();
            ok.Text = "OK";
            ok.SetBounds(250, 295, 75, 24);
            // The OK button has no DialogResult, so a failed name check keeps the dialog open. The
            // handler sets DialogResult only after the check passes.
            ok.Click += new EventHandler(btnOK_Click);
            Controls.Add(ok);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(335, 295, 75, 24);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            txtName.Text = template.Name;
            txtDescription.Text = template.Description;
            cmboGroup.Text = template.Group;
            txtCodeFile.Text = template.CodeFile;
            // An ImageIndex out of range, including a negative one, leaves no image selected.
            if (template.ImageIndex >= 0 && template.ImageIndex < lvImages.Items.Count)
                lvImages.Items[template.ImageIndex].Selected = true;
        }

        private void AddRow(string caption, Control control, int top, int height)
        {
            Label label = new Label();
            label.Text = caption;
            label.AutoSize = true;
            // The label sits 3 pixels lower so its text lines up with the control's text.
            label.Location = new Point(10, top + 3);
            Controls.Add(label);
            control.SetBounds(95, top, 315, height);
            Controls.Add(control);
        }

        public ActionType Action
        {
            get { return _action; }
            set
            {
                _action = value;
                // Action changes only the title.
                Text = (value == ActionType.New) ? "New Template" : "Template Properties";
            }
        }

        public void SetGroups(string[] groups)
        {
            // The typed group is saved and restored because replacing the items can change the
            // text.
            string text = cmboGroup.Text;
            cmboGroup.Items.Clear();
            cmboGroup.Items.AddRange(groups);
            cmboGroup.Text = text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtName.Text.Trim().Length == 0)
            {
                MessageBoxProvider.Instance.Show("Please enter a name for the template.", "Template");
                return;
            }
            // Name, group and code file are trimmed; the description is kept exactly as typed.
            _template.Name = txtName.Text.Trim();
            _template.Description = txtDescription.Text;
            _template.Group = cmboGroup.Text.Trim();
            _template.CodeFile = txtCodeFile.Text.Trim();
            // With no image selected, the template keeps its earlier ImageIndex.
            if (lvImages.SelectedIndices.Count > 0)
                _template.ImageIndex = lvImages.SelectedIndices[0];
            DialogResult = DialogResult.OK;
        }
    }
}
