/*
 * Shows a fixed-size dialog holding a label and a license-info control. On load, the control shows
 * the current activation's working license, or the unlicensed value if there is no activation or
 * no working license. OK closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DALNORA.Activation
{
	public class LicenseDisplayForm : Office2007Form
	{
		private IContainer components;
        private AllaRia.Activation.LicenseInfoControl licenseInfoControl1;
		private Label label1;
        private DevComponents.DotNetBar.ButtonX btnOK;
		public LicenseDisplayForm()
		{
			InitializeComponent();
		}

        private void LicenseDisplayForm_Load(object sender, EventArgs e)
        {
            // This runs after InitializeComponent, so it replaces the License value that the
            // designer loaded from resources.
            licenseInfoControl1.License = Program.CurrentActivation != null 
                && Program.CurrentActivation.WorkingLicense != null 
                ? Program.CurrentActivation.WorkingLicense
                : AllaRia.Activation.AppLicense.UnLicensed;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Cancel matches the DialogResult the designer sets on btnOK, so a ShowDialog caller
            // gets Cancel either way.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseDisplayForm));
            this.licenseInfoControl1 = new AllaRia.Activation.LicenseInfoControl();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // licenseInfoControl1
            // 
            this.licenseInfoControl1.BackColor = System.Drawing.Color.Transparent;
            this.licenseInfoControl1.License = ((AllaRia.Activation.AppLicense)(resources.GetObject("licenseInfoControl1.License")));
            this.licenseInfoControl1.Location = new System.Drawing.Point(28, 34);
            this.licenseInfoControl1.Name = "licenseInfoControl1";
            this.licenseInfoControl1.Size = new System.Drawing.Size(306, 78);
            this.licenseInfoControl1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(271, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Your application is operating under the following license:";
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(143, 125);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // LicenseDisplayForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(361, 158);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.licenseInfoControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseDisplayForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Application License";
            this.Load += new System.EventHandler(this.LicenseDisplayForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
