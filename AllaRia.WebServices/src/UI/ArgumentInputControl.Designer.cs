namespace AllaRia.WebServices.UI {
    partial class ArgumentInputControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.btnImport = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.grpMethod = new System.Windows.Forms.GroupBox();
            this.lblMethodInfo = new System.Windows.Forms.Label();
            this.pgProps = new System.Windows.Forms.PropertyGrid();
            this.panButtons = new System.Windows.Forms.Panel();
            this.grpMethod.SuspendLayout();
            this.panButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnImport
            // 
            this.btnImport.Image = global::AllaRia.WebServices.Properties.Resources.import16;
            this.btnImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImport.Location = new System.Drawing.Point(81, 3);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 24);
            this.btnImport.TabIndex = 9;
            this.btnImport.Text = "Import...";
            this.btnImport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnImport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::AllaRia.WebServices.Properties.Resources.export16;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(0, 3);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 24);
            this.btnExport.TabIndex = 8;
            this.btnExport.Text = "Export...";
            this.btnExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // grpMethod
            // 
            this.grpMethod.Controls.Add(this.lblMethodInfo);
            this.grpMethod.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpMethod.Location = new System.Drawing.Point(0, 0);
            this.grpMethod.Name = "grpMethod";
            this.grpMethod.Padding = new System.Windows.Forms.Padding(5);
            this.grpMethod.Size = new System.Drawing.Size(382, 73);
            this.grpMethod.TabIndex = 7;
            this.grpMethod.TabStop = false;
            this.grpMethod.Text = "Object Method";
            // 
            // lblMethodInfo
            // 
            this.lblMethodInfo.AutoEllipsis = true;
            this.lblMethodInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMethodInfo.Location = new System.Drawing.Point(5, 18);
            this.lblMethodInfo.Name = "lblMethodInfo";
            this.lblMethodInfo.Size = new System.Drawing.Size(372, 50);
            this.lblMethodInfo.TabIndex = 0;
            this.lblMethodInfo.Text = "Method Information goes here";
            // 
            // pgProps
            // 
            this.pgProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgProps.Location = new System.Drawing.Point(0, 73);
            this.pgProps.Name = "pgProps";
            this.pgProps.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.pgProps.Size = new System.Drawing.Size(382, 201);
            this.pgProps.TabIndex = 6;
            // 
            // panButtons
            // 
            this.panButtons.Controls.Add(this.btnImport);
            this.panButtons.Controls.Add(this.btnExport);
            this.panButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panButtons.Location = new System.Drawing.Point(0, 274);
            this.panButtons.Name = "panButtons";
            this.panButtons.Size = new System.Drawing.Size(382, 30);
            this.panButtons.TabIndex = 10;
            // 
            // ArgumentInputControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pgProps);
            this.Controls.Add(this.panButtons);
            this.Controls.Add(this.grpMethod);
            this.Name = "ArgumentInputControl";
            this.Size = new System.Drawing.Size(382, 304);
            this.grpMethod.ResumeLayout(false);
            this.panButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.GroupBox grpMethod;
        private System.Windows.Forms.Label lblMethodInfo;
        private System.Windows.Forms.PropertyGrid pgProps;
        private System.Windows.Forms.Panel panButtons;

    }
}
