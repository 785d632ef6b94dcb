/*
 * Lets the user pick a code template for a new script from a list filtered by language, and edit
 * or remove templates marked editable. The caller passes the full template list, the user template
 * list with its file name, and an image list. On Load the language combo is filled and restored
 * from the registry, the matching templates are listed in groups, and the buttons are enabled to
 * suit the selection. Create stores the chosen template in SelectedTemplate and closes with OK;
 * Properties and Remove change a template and then write the user templates back through
 * SaveTemplates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using AllaRia.Core;
using AllaRia.Scripting.UI;

namespace AllaRia.Scripting.Templates
{
    public partial class NewScriptDlg : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Set only by the Create and Cancel handlers, so it stays null unless the dialog closed
        /// through Create.
        /// </summary>
        private CodeTemplate _selectedTemplate;  
        private CodeTemplateList _templates;
        private CodeTemplateList _userTemplates;
        private string _userTemplateFilename;
        private ImageList _templateImages;
        /// <summary>
        /// Maps an upper-cased group name to its list view group; ListTemplates replaces it on each
        /// listing, and FillItem fills it.
        /// </summary>
        private Dictionary<string, ListViewGroup> _groups;

        /// <summary>
        /// Name of the per-user application registry value that remembers the chosen language combo
        /// index between openings of the dialog.
        /// </summary>
        public const string SCRIPT_LANG_REG_KEY = "ScriptLanguageIndex";

        /// <summary>
        /// Returns the currently selected code template
        /// </summary>
        public CodeTemplate SelectedTemplate
        {
            get { return _selectedTemplate; }
        }

        /// <summary>
        /// Gets/sets the collections of available templates
        /// </summary>
        public CodeTemplateList AllTemplates
        {
            get { return _templates; }
            set { _templates = value; }
        }

        /// <summary>
        /// Gets/sets the collection of user templates
        /// </summary>
        public CodeTemplateList UserTemplates
        {
            get { return _userTemplates; }
            set { _userTemplates = value; }
        }

        /// <summary>
        /// Gets/sets the filename containing the user templates
        /// </summary>
        public string UserTemplateFilename
        {
            get { return _userTemplateFilename; }
            set { _userTemplateFilename = value; }
        }

        /// <summary>
        /// Gets the list of images used by the available templates
        /// </summary>
        public ImageList TemplateImages 
        {
            get
            {
                // With no image list from the caller, the dialog's own 24-pixel template images
                // are handed to the properties dialog instead.
                if (_templateImages == null)
                    return imageList2;
                return _templateImages;
            }
        }

        /// <summary>
        /// Initializes a new instance of the NewScriptDlg class.
        /// </summary>
        /// <param name="alltemplates"></param>
        /// <param name="userTemplates"></param>
        /// <param name="userTemplateFilename"></param>
        public NewScriptDlg(CodeTemplateList alltemplates, CodeTemplateList userTemplates, string userTemplateFilename, ImageList templateImages)
        {
            AllTemplates = alltemplates;
            UserTemplates = userTemplates;
            UserTemplateFilename = userTemplateFilename;
            _templateImages = templateImages;
            
            // The fields are set before the controls exist, which is safe here because nothing
            // reads them until the Load event.
            InitializeComponent();
        }

        private void NewScriptDlg_Load(object sender, EventArgs e)
        {
            // Setting the combo's index inside LoadLanguages can already raise its change handler
            // and list templates, so this listing may run a second time; it leaves the same
            // result.
            LoadLanguages();
            ListSelectedTemplates();
            UpdateControls();
        }

        public void ListSelectedTemplates()
        {
            // The combo index is cast straight to the language enum, so the order of the combo
            // items must match the enum's numeric values.
            CodeEditor.DotNetLanguage selectedLanguage = (CodeEditor.DotNetLanguage)cmboLang.SelectedIndex;
            ListTemplates(selectedLanguage);
        }

        /// <summary>
        /// Displays the templates belonging to the specified language in the template lis
        /// </summary>
        /// <param name="language">Language of templates to display.</param>
        public void ListTemplates(CodeEditor.DotNetLanguage language)
        {
            // With no template list, the method returns before clearing, so the list view keeps
            // whatever it showed.
            if (this.AllTemplates == null)
                return;

            lvTemplates.Items.Clear();

            // Group lookup starts empty for each listing, so FillItem creates a new group the
            // first time each name appears in this pass.
            _groups = new Dictionary<string, ListViewGroup>();

            lvTemplates.BeginUpdate();
            foreach (CodeTemplate template in AllTemplates)
            {
                if (template.CodeLanguage == language)
                    AddTemplate(template);
            }
            // Sorting follows the list view's ascending order set in the designer, by item text,
            // which is the template name.
            lvTemplates.Sort();
            lvTemplates.EndUpdate();
        }

        /// <summary>
        /// Adds a script template to the list of available templates
        /// </summary>
        /// <param name="template">Template to add</param>
        public void AddTemplate(CodeTemplate template)
        {
            ListViewItem item = lvTemplates.Items.Add(template.Name);
            FillItem(item, template);
        }

        /// <summary>
        /// Configures the specified item in the given code template.
        /// </summary>
        /// <param name="item">ListViewItem to configure.</param>
        /// <param name="template">Template to configure in.</param>
        public void FillItem(ListViewItem item, CodeTemplate template)
        {
            item.Text = template.Name;
            item.Name = template.Name;
            item.ImageIndex = template.ImageIndex;
            item.Tag = template;
            // Any earlier description sub-item is removed first, and a new one is added only when
            // there is text, so calling this again on an existing item keeps one sub-item at most.
            while (item.SubItems.Count > 1)
                item.SubItems.RemoveAt(1);
            if (!string.IsNullOrEmpty(template.Description))
                item.SubItems.Add(template.Description);

            // The key is upper-cased, so "Data" and "DATA" share one group, whose caption is the
            // spelling of the first template seen.
            string groupKey = template.Group.ToUpper();
            if (!_groups.ContainsKey(groupKey))
            {
                ListViewGroup group = new ListViewGroup(template.Group);
                lvTemplates.Groups.Add(group);
                _groups[groupKey] = group;
            }
            item.Group = _groups[groupKey];
        }

        public void UpdateControls()
        {
            // Create needs any selected item holding a template, while Properties and Remove also
            // need that template to be editable.
            bool hasValidSelectedTemplate = lvTemplates.SelectedItems.Count > 0 && lvTemplates.SelectedItems[0].Tag is CodeTemplate;
            CodeTemplate template = hasValidSelectedTemplate ? (CodeTemplate)lvTemplates.SelectedItems[0].Tag : null;
            bool elementsActive = template != null && template.IsEditable;

            btnProperties.Enabled = elementsActive;
            btnRemove.Enabled = elementsActive;
            btnOK.Enabled = hasValidSelectedTemplate;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Repeats the check behind the button's enabled state, so a click with no template
            // selected shows a message instead of closing.
            if (lvTemplates.SelectedItems.Count <= 0 || !(lvTemplates.SelectedItems[0].Tag is CodeTemplate))
            {
                MessageBoxProvider.Instance.Show("Please select a valid script template as the basis for your new script.", "Please select");
                return;
            }
            _selectedTemplate = (lvTemplates.SelectedItems[0].Tag as CodeTemplate);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cleared so SelectedTemplate reports null after a cancel, even if it was set before.
            _selectedTemplate = null;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void lvTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void btnProperties_Click(object sender, EventArgs e)
        {
            if (lvTemplates.SelectedItems.Count == 0 || !(lvTemplates.SelectedItems[0].Tag is CodeTemplate))
                return;

            ListViewItem item = lvTemplates.SelectedItems[0];
            CodeTemplate template = (CodeTemplate)item.Tag;
            if (template == null || !template.IsEditable)
                return;

            // The properties dialog gets the template object itself, and the group names from all
            // templates for its group choice.
            ScriptTemplateDlg frmProps = new ScriptTemplateDlg(template, this.TemplateImages);
            List<string> groups = this.AllTemplates.GetUniqueGroupNames();
            frmProps.SetGroups(groups.ToArray());
            frmProps.Action = ScriptTemplateDlg.ActionType.Edit;
            if (frmProps.ShowDialog(this) != DialogResult.OK)
                return;

            try
            {
                // Now we can save user templates back to file
                SaveTemplates();
                // The same template object is read back into its item after saving, so a changed
                // name, description, image or group shows; re-sorting then places it by its new
                // name.
                FillItem(item, template);
                lvTemplates.Sort();
                lvTemplates.EnsureVisible(item.Index);
                item.Selected = true;
                lvTemplates.Focus();
            }
            catch (Exception ex)
            {
                MessageBoxProvider.Instance.Show(ex.Message, "Save Error");
            }
            // Runs whether the save worked or failed, so the buttons match the current selection.
            this.UpdateControls();
        }

        public void SaveTemplates()
        {
            // Any exception from writing the file reaches the caller; both button handlers catch
            // it and show its message.
            UserTemplates.SaveToXML(UserTemplateFilename);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lvTemplates.SelectedItems.Count == 0 || !(lvTemplates.SelectedItems[0].Tag is CodeTemplate))
                return;

            ListViewItem item = lvTemplates.SelectedItems[0];
            CodeTemplate template = (CodeTemplate)item.Tag;
            if (template == null || !template.IsEditable)
                return;

            TemplateDeleteDlg deleteDialog = new TemplateDeleteDlg(template);
            if (deleteDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    // The list item is removed first; if saving then fails, it stays gone from the
                    // view even though the message reports an error.
                    lvTemplates.Items.Remove(item);
                    // The code file name is read before the template leaves the user list and is
                    // used only after the save succeeds, so a failed save never deletes the file.
                    string codeFileName = template.CodeFile;
                    UserTemplates.Remove(template);
                    SaveTemplates();
                    if (!string.IsNullOrEmpty(codeFileName) && deleteDialog.DeleteCodeFile)
                        System.IO.File.Delete(codeFileName);
                }
                catch (Exception ex) 
                {
                    MessageBoxProvider.Instance.Show(ex.Message, "Remove Error");
                }
                this.UpdateControls();
            }
            lvTemplates.Focus();
        }

        /// <summary>
        /// Populates the language combo.
        /// </summary>
        protected void LoadLanguages()
        {
            cmboLang.Items.Clear();
            cmboLang.Items.Add("C# Templates");
            cmboLang.Items.Add("VB.Net Templates");

            // Defaults to 0, the first combo entry, when the value has never been stored.
            int index = (int)Application.UserAppDataRegistry.GetValue(SCRIPT_LANG_REG_KEY, 0);
            // Setting the index raises the combo's change handler, which stores the index and
            // lists the templates for it.
            cmboLang.SelectedIndex = index;
        }

        private void cmboLang_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the new choice at once, so the dialog reopens on the last language the user
            // picked.
            Application.UserAppDataRegistry.SetValue(SCRIPT_LANG_REG_KEY, cmboLang.SelectedIndex);
            ListSelectedTemplates();
        }
    } 
}
