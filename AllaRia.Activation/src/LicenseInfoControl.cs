using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AllaRia.Activation {
    /// <summary>
    /// Shows a licence: its text, whether it is valid, whether it is a trial, its level and its
    /// holder. A null licence is shown as no licence.
    /// </summary>
    public class LicenseInfoControl : UserControl {

        private PictureBox picKeys;
        private Label lblLicense;
        private Label lblStatus;
        private Label lblHolder;

        private AppLicense _license = null;
        [DefaultValue(null)]
        public AppLicense License {
            get { return _license; }
            set {
                _license = value;
                RefreshDisplay();
            }
        }

        public LicenseInfoControl() {
            InitializeComponent();
            // Refreshing here means a new control shows the unlicensed state before License is
            // ever set.
            RefreshDisplay();
        }

        protected virtual void RefreshDisplay() {
            // A null licence is shown as AppLicense.UnLicensed, so every label and the key image
            // always have a licence to read from.
            AppLicense lic = (_license != null) ? _license : AppLicense.UnLicensed;
            bool valid = lic.IsValid;

            picKeys.Image = valid ? Properties.Resources.keys_large : Properties.Resources.keys_red_large;
            lblLicense.Text = lic.ToString();
            lblStatus.Text = string.Format("{0}{1} license, level {2}", valid ? "Valid" : "Invalid",
                lic.IsTrial ? " trial" : "", lic.Level);

            List<string> holder = new List<string>();
            // Null or blank parts are dropped and the rest trimmed; e.g. company " C " with no
            // contact name gives "Licensed to: C". When no part is left, the label is empty.
            foreach (string part in new string[] { lic.CompanyName, lic.ContactName, lic.ContactEmail, lic.ContactPhone }) {
                if (part != null && part.Trim().Length > 0)
                    holder.Add(part.Trim());
            }
            lblHolder.Text = (holder.Count > 0) ? "Licensed to: " + string.Join(", ", holder.ToArray()) : string.Empty;
        }

        #region Component Designer generated code
        private void InitializeComponent() {
            this.picKeys = new System.Windows.Forms.PictureBox();
            this.lblLicense = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblHolder = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picKeys)).BeginInit();
            this.SuspendLayout();
            // 
            // picKeys
            // 
            this.picKeys.BackColor = System.Drawing.Color.Transparent;
            this.picKeys.Location = new System.Drawing.Point(3, 3);
            this.picKeys.Name = "picKeys";
            this.picKeys.Size = new System.Drawing.Size(48, 48);
            this.picKeys.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picKeys.TabIndex = 0;
            this.picKeys.TabStop = false;
            // 
            // lblLicense
            // 
            this.lblLicense.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLicense.BackColor = System.Drawing.Color.Transparent;
            this.lblLicense.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicense.Location = new System.Drawing.Point(57, 3);
            this.lblLicense.Name = "lblLicense";
            this.lblLicense.Size = new System.Drawing.Size(246, 17);
            this.lblLicense.TabIndex = 1;
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Location = new System.Drawing.Point(57, 22);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(246, 17);
            this.lblStatus.TabIndex = 2;
            // 
            // lblHolder
            // 
            this.lblHolder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHolder.BackColor = System.Drawing.Color.Transparent;
            this.lblHolder.Location = new System.Drawing.Point(57, 41);
            this.lblHolder.Name = "lblHolder";
            this.lblHolder.Size = new System.Drawing.Size(246, 34);
            this.lblHolder.TabIndex = 3;
            // 
            // LicenseInfoControl
            // 
            this.Controls.Add(this.lblHolder);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblLicense);
            this.Controls.Add(this.picKeys);
            this.Name = "LicenseInfoControl";
            this.Size = new System.Drawing.Size(306, 78);
            ((System.ComponentModel.ISupportInitialize)(this.picKeys)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
