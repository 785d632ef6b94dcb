/*
 * Keeps a list of rule expressions that the user builds and changes through modal editor forms.
 * Each RuleTypeDefinition pairs a Type with an Editor, and that Editor must also be a Form. Add
 * always opens the first definition's editor. Edit opens the editor of the definition whose Type
 * matches the selected item. Each accepted dialog writes the editor's Expression into both the
 * Expressions list and the on-screen list, and UpdateControls then sets which buttons are enabled.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;


namespace AllaRia.Core.Controls.Rules
{
    /// <summary>
    /// A control that allows a user to manage a set of Rules. This also provides
    /// the capability to add, edit and delete Rules.
    /// </summary>
    public partial class RuleManagerControl :  UserControl
    {
        #region Control events

        private void btnRuleAdd_Click(object sender, EventArgs e)
        {
            // With no definitions, type is null and the message below is shown instead of a
            // dialog.
            RuleTypeDefinition type = this.RuleDefinitions.Count > 0 ? this.RuleDefinitions[0] : null;
            if (type == null || type.Editor == null || !(type.Editor is Form))
            {
                MessageBoxProvider.Instance.Show("No valid expression editor is associated with this expression type.");
                return;
            }

            // Resets the editor's Expression, which an earlier edit may have set to a list item,
            // before the dialog opens for a new rule.
            type.Editor.Expression = null;
            Form Form = (Form)type.Editor;
            if (Form.ShowDialog() == DialogResult.OK)
            {
                // The new expression goes into both Expressions and the list box so the two stay
                // in step. Selecting it lets UpdateControls enable Edit and Delete.
                this.Expressions.Add(type.Editor.Expression);
                int index = this.ilbRules.Items.Add(type.Editor.Expression);
                this.ilbRules.SelectedIndex = index;

                this.UpdateControls();
            }
        }

        #endregion Control events

        public RuleManagerControl()
        {
            InitializeComponent();
        }

        #region Public Properties

        /// <summary>
        /// The actual RuleTypeDefinition items.
        /// </summary>
        public List<RuleTypeDefinition> RuleDefinitions
        {
            get { return this._ruleDefs; }
            set
            {
                this._ruleDefs = value;
                this.UpdateControls();
            }
        }

        /// <summary>
        /// The list of actual Expressions.
        /// </summary>
        public ArrayList Expressions
        {
            get { return this._expressions; }
            set { this._expressions = value; }
        }

        #endregion Public Properties

        #region Public Methods
        
        /// <summary>
        /// Update the state of the various buttons, etc., based on the current
        /// state of the selected item and whether or not rules can be added, etc.
        /// </summary>
        public void UpdateControls()
        {
            // SelectedIndex is -1 when nothing is selected, so Edit and Delete are disabled then.
            bool b = (this.ilbRules.SelectedIndex >= 0);
            // Add needs at least one definition, because btnRuleAdd_Click reads
            // RuleDefinitions[0].
            this.btnRuleAdd.Enabled = (this.RuleDefinitions.Count > 0);
            this.btnRuleEdit.Enabled = b;
            this.btnRuleDelete.Enabled = b;
        }

        #endregion Public Methods
        
        #region Private Methods and Data

        private void btnRuleEdit_Click(object sender, EventArgs e)
        {
            RuleTypeDefinition type = this.GetDefinitionOfSelection();
            if (type == null || type.Editor == null || !(type.Editor is Form))
            {
                MessageBoxProvider.Instance.Show("No valid expression editor is associated with this expression type.");
                return;
            }

            type.Editor.Expression = this.ilbRules.SelectedItem;
            Form Form = (Form)type.Editor;
            if (Form.ShowDialog() == DialogResult.OK)
            {
                // ArrayList.IndexOf finds the old item by Equals. If it returns -1, Expressions is
                // left unchanged, yet the list box item below is still replaced.
                int exprIndex = this.Expressions.IndexOf(this.ilbRules.SelectedItem);
                if (exprIndex >= 0)
                    this.Expressions[exprIndex] = type.Editor.Expression;
                this.ilbRules.Items[ilbRules.SelectedIndex] = type.Editor.Expression;

                this.UpdateControls();
            }
        }

        private void btnRuleDelete_Click(object sender, EventArgs e)
        {
            this.UpdateControls();
        }

        /// <summary>
        /// Returns null when nothing is selected or when no definition's Type equals the item's
        /// exact runtime type. A subclass of a definition's Type does not match.
        /// </summary>
        protected RuleTypeDefinition GetDefinitionOfSelection()
        {
            if (this.ilbRules.SelectedIndex < 0)
                return null;

            Type type = this.ilbRules.SelectedItem.GetType();
            foreach (RuleTypeDefinition def in this.RuleDefinitions)
            {
                if (def.Type == type)
                    return def;
            }
            return null;
        }

        /// <summary>
        /// Both collections start empty rather than null, so Count, Add and IndexOf work before
        /// either property is set.
        /// </summary>
        private List<RuleTypeDefinition> _ruleDefs = new List<RuleTypeDefinition>();

        private ArrayList _expressions = new ArrayList();

        #endregion Private Methods and Data

        #region Dispose Method

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose Method
    }
}
