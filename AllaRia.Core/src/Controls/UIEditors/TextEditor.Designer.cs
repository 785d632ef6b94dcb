namespace AllaRia.Core.Controls.UIEditors {
    partial class TextEditor {
        #region Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextEditor));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbEdit = new System.Windows.Forms.ToolStripButton();
            this.tsbLoad = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbClear = new System.Windows.Forms.ToolStripButton();
            this.tsbSecurity = new System.Windows.Forms.ToolStripSplitButton();
            this.tsbSecSign = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSecPubEnc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSecPassEnc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSecVerify = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSecPubDecrypt = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbPassDecrypt = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbEdit,
            this.tsbLoad,
            this.tsbSave,
            this.tsbClear,
            this.tsbSecurity});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(313, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "GUID";
            // 
            // tsbEdit
            // 
            this.tsbEdit.Image = global::AllaRia.Core.Properties.Resources.edit;
            this.tsbEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEdit.Name = "tsbEdit";
            this.tsbEdit.Size = new System.Drawing.Size(56, 22);
            this.tsbEdit.Text = "Edit...";
            this.tsbEdit.ToolTipText = "Edit text";
            this.tsbEdit.Click += new System.EventHandler(this.tsbEdit_Click);
            // 
            // tsbLoad
            // 
            this.tsbLoad.Image = ((System.Drawing.Image)(resources.GetObject("tsbLoad.Image")));
            this.tsbLoad.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLoad.Name = "tsbLoad";
            this.tsbLoad.Size = new System.Drawing.Size(53, 22);
            this.tsbLoad.Text = "Load";
            this.tsbLoad.ToolTipText = "Load text from a file";
            this.tsbLoad.Click += new System.EventHandler(this.tsbLoad_Click);
            // 
            // tsbSave
            // 
            this.tsbSave.Image = global::AllaRia.Core.Properties.Resources.savetofile;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(51, 22);
            this.tsbSave.Text = "Save";
            this.tsbSave.ToolTipText = "Save text to file";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // tsbClear
            // 
            this.tsbClear.Image = global::AllaRia.Core.Properties.Resources.delete;
            this.tsbClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClear.Name = "tsbClear";
            this.tsbClear.Size = new System.Drawing.Size(54, 22);
            this.tsbClear.Text = "Clear";
            this.tsbClear.ToolTipText = "Clear text";
            this.tsbClear.Click += new System.EventHandler(this.tsbClear_Click);
            // 
            // tsbSecurity
            // 
            this.tsbSecurity.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSecSign,
            this.tsbSecPubEnc,
            this.tsbSecPassEnc,
            this.toolStripSeparator1,
            this.tsbSecVerify,
            this.tsbSecPubDecrypt,
            this.tsbPassDecrypt});
            this.tsbSecurity.Image = global::AllaRia.Core.Properties.Resources.signtext16;
            this.tsbSecurity.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSecurity.Name = "tsbSecurity";
            this.tsbSecurity.Size = new System.Drawing.Size(81, 22);
            this.tsbSecurity.Text = "Security";
            // 
            // tsbSecSign
            // 
            this.tsbSecSign.Image = global::AllaRia.Core.Properties.Resources.SigSign16;
            this.tsbSecSign.Name = "tsbSecSign";
            this.tsbSecSign.Size = new System.Drawing.Size(190, 22);
            this.tsbSecSign.Text = "Digitally Sign";
            this.tsbSecSign.ToolTipText = "Sign text using digital certificate";
            this.tsbSecSign.Click += new System.EventHandler(this.tsbSecSign_Click);
            // 
            // tsbSecPubEnc
            // 
            this.tsbSecPubEnc.Image = global::AllaRia.Core.Properties.Resources.SigPubKey16;
            this.tsbSecPubEnc.Name = "tsbSecPubEnc";
            this.tsbSecPubEnc.Size = new System.Drawing.Size(190, 22);
            this.tsbSecPubEnc.Text = "Public Key Encryption";
            this.tsbSecPubEnc.ToolTipText = "Encrypt using public key digital certificate";
            this.tsbSecPubEnc.Click += new System.EventHandler(this.tsbSecPubEnc_Click);
            // 
            // tsbSecPassEnc
            // 
            this.tsbSecPassEnc.Image = global::AllaRia.Core.Properties.Resources.SigEncrypt16;
            this.tsbSecPassEnc.Name = "tsbSecPassEnc";
            this.tsbSecPassEnc.Size = new System.Drawing.Size(190, 22);
            this.tsbSecPassEnc.Text = "Password Encrypt";
            this.tsbSecPassEnc.ToolTipText = "Encrypt using password";
            this.tsbSecPassEnc.Click += new System.EventHandler(this.tsbSecPassEnc_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(187, 6);
            // 
            // tsbSecVerify
            // 
            this.tsbSecVerify.Image = global::AllaRia.Core.Properties.Resources.SigVerify16;
            this.tsbSecVerify.Name = "tsbSecVerify";
            this.tsbSecVerify.Size = new System.Drawing.Size(190, 22);
            this.tsbSecVerify.Text = "Verify and Un-Sign";
            this.tsbSecVerify.ToolTipText = "Verify signature and un-sign text";
            this.tsbSecVerify.Click += new System.EventHandler(this.tsbSecVerify_Click);
            // 
            // tsbSecPubDecrypt
            // 
            this.tsbSecPubDecrypt.Image = global::AllaRia.Core.Properties.Resources.SigPubKeyDecrypt16;
            this.tsbSecPubDecrypt.Name = "tsbSecPubDecrypt";
            this.tsbSecPubDecrypt.Size = new System.Drawing.Size(190, 22);
            this.tsbSecPubDecrypt.Text = "Public Key Decryption";
            this.tsbSecPubDecrypt.ToolTipText = "Decrypt text using public key";
            this.tsbSecPubDecrypt.Click += new System.EventHandler(this.tsbSecPubDecrypt_Click);
            // 
            // tsbPassDecrypt
            // 
            this.tsbPassDecrypt.Image = global::AllaRia.Core.Properties.Resources.SigDecrypt16;
            this.tsbPassDecrypt.Name = "tsbPassDecrypt";
            this.tsbPassDecrypt.Size = new System.Drawing.Size(190, 22);
            this.tsbPassDecrypt.Text = "Password De-crypt";
            this.tsbPassDecrypt.ToolTipText = "Decrypt text using password";
            this.tsbPassDecrypt.Click += new System.EventHandler(this.tsbPassDecrypt_Click);
            // 
            // TextEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Name = "TextEditor";
            this.Size = new System.Drawing.Size(313, 25);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbLoad;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ToolStripButton tsbClear;
        private System.Windows.Forms.ToolStripButton tsbEdit;
        private System.Windows.Forms.ToolStripSplitButton tsbSecurity;
        private System.Windows.Forms.ToolStripMenuItem tsbSecSign;
        private System.Windows.Forms.ToolStripMenuItem tsbSecPubEnc;
        private System.Windows.Forms.ToolStripMenuItem tsbSecPassEnc;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsbSecVerify;
        private System.Windows.Forms.ToolStripMenuItem tsbSecPubDecrypt;
        private System.Windows.Forms.ToolStripMenuItem tsbPassDecrypt;

    }
}
