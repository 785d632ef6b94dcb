namespace AllaRia.Scripting.Templates
{
    partial class NewScriptDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewScriptDlg));
            this.lvTemplates = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnProperties = new DevComponents.DotNetBar.ButtonX();
            this.btnRemove = new DevComponents.DotNetBar.ButtonX();
            this.cmboLang = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.SuspendLayout();
            // 
            // lvTemplates
            // 
            this.lvTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvTemplates.Border.Class = "ListViewBorder";
            this.lvTemplates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvTemplates.LargeImageList = this.imageList2;
            this.lvTemplates.Location = new System.Drawing.Point(12, 28);
            this.lvTemplates.MultiSelect = false;
            this.lvTemplates.Name = "lvTemplates";
            this.lvTemplates.ShowItemToolTips = true;
            this.lvTemplates.Size = new System.Drawing.Size(540, 246);
            this.lvTemplates.SmallImageList = this.imageList1;
            this.lvTemplates.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvTemplates.TabIndex = 0;
            this.lvTemplates.TileSize = new System.Drawing.Size(250, 30);
            this.lvTemplates.UseCompatibleStateImageBehavior = false;
            this.lvTemplates.View = System.Windows.Forms.View.Tile;
            this.lvTemplates.SelectedIndexChanged += new System.EventHandler(this.lvTemplates_SelectedIndexChanged);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "codetemplate24.png");
            this.imageList2.Images.SetKeyName(1, "codetemplate2_24.png");
            this.imageList2.Images.SetKeyName(2, "codetemplate3_24.png");
            this.imageList2.Images.SetKeyName(3, "codetemplate5_24.png");
            this.imageList2.Images.SetKeyName(4, "codetemplate6_24.png");
            this.imageList2.Images.SetKeyName(5, "codetemplate7_24.png");
            this.imageList2.Images.SetKeyName(6, "codetemplate8_24.png");
            this.imageList2.Images.SetKeyName(7, "codetemplate9_24.png");
            this.imageList2.Images.SetKeyName(8, "codetemplate10_24.png");
            this.imageList2.Images.SetKeyName(9, "codetemplate11_24.png");
            this.imageList2.Images.SetKeyName(10, "arggen24.png");
            this.imageList2.Images.SetKeyName(11, "template_htm24.png");
            this.imageList2.Images.SetKeyName(12, "template_text24.png");
            this.imageList2.Images.SetKeyName(13, "template_xml24.png");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "codetemplate16.png");
            this.imageList1.Images.SetKeyName(1, "codetemplate2_16.png");
            this.imageList1.Images.SetKeyName(2, "codetemplate3_16.png");
            this.imageList1.Images.SetKeyName(3, "codetemplate3_24.png");
            this.imageList1.Images.SetKeyName(4, "codetemplate5_16.png");
            this.imageList1.Images.SetKeyName(5, "codetemplate6_16.png");
            this.imageList1.Images.SetKeyName(6, "codetemplate7_16.png");
            this.imageList1.Images.SetKeyName(7, "codetemplate8_16.png");
            this.imageList1.Images.SetKeyName(8, "codetemplate9_16.png");
            this.imageList1.Images.SetKeyName(9, "codetemplate10_16.png");
            this.imageList1.Images.SetKeyName(10, "codetemplate11_16.png");
            // 
            // labelX1
            // 
            this.labelX1.AutoSize = true;
            this.labelX1.Location = new System.Drawing.Point(12, 12);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(273, 13);
            this.labelX1.TabIndex = 1;
            this.labelX1.Text = "Select a template that the new script will be based upon";
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(395, 281);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Create";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(477, 281);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnProperties
            // 
            this.btnProperties.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnProperties.Enabled = false;
            this.btnProperties.Image = global::AllaRia.Scripting.Properties.Resources.codetemplate6_16;
            this.btnProperties.Location = new System.Drawing.Point(12, 281);
            this.btnProperties.Name = "btnProperties";
            this.btnProperties.Size = new System.Drawing.Size(86, 23);
            this.btnProperties.TabIndex = 4;
            this.btnProperties.Text = "Properties";
            this.btnProperties.Click += new System.EventHandler(this.btnProperties_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemove.Enabled = false;
            this.btnRemove.Image = global::AllaRia.Scripting.Properties.Resources.Remove16;
            this.btnRemove.Location = new System.Drawing.Point(104, 281);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 5;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // cmboLang
            // 
            this.cmboLang.DisplayMember = "Text";
            this.cmboLang.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmboLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboLang.FormattingEnabled = true;
            this.cmboLang.Location = new System.Drawing.Point(429, 4);
            this.cmboLang.Name = "cmboLang";
            this.cmboLang.Size = new System.Drawing.Size(123, 21);
            this.cmboLang.TabIndex = 6;
            this.cmboLang.SelectedIndexChanged += new System.EventHandler(this.cmboLang_SelectedIndexChanged);
            // 
            // NewScriptDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 310);
            this.Controls.Add(this.cmboLang);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnProperties);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.lvTemplates);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewScriptDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Script";
            this.Load += new System.EventHandler(this.NewScriptDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevComponents.DotNetBar.Controls.ListViewEx lvTemplates;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ImageList imageList2;
        private DevComponents.DotNetBar.ButtonX btnProperties;
        private DevComponents.DotNetBar.ButtonX btnRemove;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cmboLang;
    }
}
