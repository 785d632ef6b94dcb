namespace AllaRia.Core.Controls.Rules
{
    partial class RuleManagerControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel panRuleEdit;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private ImageListbox ilbRules;
        private System.Windows.Forms.Panel panActions;
        private System.Windows.Forms.Button btnRuleDelete;
        private System.Windows.Forms.Button btnRuleEdit;
        private System.Windows.Forms.Button btnRuleAdd;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.panRuleEdit = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.ilbRules = new ImageListbox();
            this.panActions = new System.Windows.Forms.Panel();
            this.btnRuleDelete = new System.Windows.Forms.Button();
            this.btnRuleEdit = new System.Windows.Forms.Button();
            this.btnRuleAdd = new System.Windows.Forms.Button();
            this.panRuleEdit.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // panRuleEdit
            // 
            this.panRuleEdit.Controls.Add(this.panel2);
            this.panRuleEdit.Controls.Add(this.panActions);
            this.panRuleEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panRuleEdit.Location = new System.Drawing.Point(0, 0);
            this.panRuleEdit.Name = "panRuleEdit";
            this.panRuleEdit.Size = new System.Drawing.Size(347, 202);
            this.panRuleEdit.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(347, 173);
            this.panel2.TabIndex = 2;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.ilbRules);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(347, 173);
            this.panel4.TabIndex = 2;
            // 
            // ilbRules
            // 
            this.ilbRules.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ilbRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ilbRules.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ilbRules.FormattingEnabled = true;
            this.ilbRules.ImageAlignment = ImageListbox.ItemImageAlign.MiddleTitle;
            this.ilbRules.Images = null;
            this.ilbRules.Location = new System.Drawing.Point(0, 0);
            this.ilbRules.Name = "ilbRules";
            this.ilbRules.Size = new System.Drawing.Size(347, 173);
            this.ilbRules.TabIndex = 0;
            this.ilbRules.TitleSeparator = "\r\n";
            // 
            // panActions
            // 
            this.panActions.Controls.Add(this.btnRuleDelete);
            this.panActions.Controls.Add(this.btnRuleEdit);
            this.panActions.Controls.Add(this.btnRuleAdd);
            this.panActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panActions.Location = new System.Drawing.Point(0, 173);
            this.panActions.Name = "panActions";
            this.panActions.Size = new System.Drawing.Size(347, 29);
            this.panActions.TabIndex = 1;
            // 
            // btnRuleDelete
            // 
            this.btnRuleDelete.Enabled = false;
            this.btnRuleDelete.Location = new System.Drawing.Point(108, 3);
            this.btnRuleDelete.Name = "btnRuleDelete";
            this.btnRuleDelete.Size = new System.Drawing.Size(51, 23);
            this.btnRuleDelete.TabIndex = 3;
            this.btnRuleDelete.Text = "Delete";
            this.btnRuleDelete.UseVisualStyleBackColor = true;
            this.btnRuleDelete.Click += new System.EventHandler(this.btnRuleDelete_Click);
            // 
            // btnRuleEdit
            // 
            this.btnRuleEdit.Enabled = false;
            this.btnRuleEdit.Location = new System.Drawing.Point(54, 3);
            this.btnRuleEdit.Name = "btnRuleEdit";
            this.btnRuleEdit.Size = new System.Drawing.Size(51, 23);
            this.btnRuleEdit.TabIndex = 2;
            this.btnRuleEdit.Text = "Edit...";
            this.btnRuleEdit.UseVisualStyleBackColor = true;
            this.btnRuleEdit.Click += new System.EventHandler(this.btnRuleEdit_Click);
            // 
            // btnRuleAdd
            // 
            this.btnRuleAdd.Location = new System.Drawing.Point(0, 3);
            this.btnRuleAdd.Name = "btnRuleAdd";
            this.btnRuleAdd.Size = new System.Drawing.Size(51, 23);
            this.btnRuleAdd.TabIndex = 1;
            this.btnRuleAdd.Text = "Add...";
            this.btnRuleAdd.UseVisualStyleBackColor = true;
            this.btnRuleAdd.Click += new System.EventHandler(this.btnRuleAdd_Click);
            // 
            // RuleManagerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panRuleEdit);
            this.Name = "RuleManagerControl";
            this.Size = new System.Drawing.Size(347, 202);
            this.panRuleEdit.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panActions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
