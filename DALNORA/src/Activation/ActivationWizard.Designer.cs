namespace DALNORA.Activation
{
    partial class ActivationWizard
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

        private void InitializeComponent()
        {
            this.wizard1 = new DevComponents.DotNetBar.Wizard();
            this.wizWelcomePage = new DevComponents.DotNetBar.WizardPage();
            this.lblProductName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.wizInfoPage = new DevComponents.DotNetBar.WizardPage();
            this.lblSerial = new System.Windows.Forms.Label();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.lblCompany = new System.Windows.Forms.Label();
            this.txtCompany = new System.Windows.Forms.TextBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.chkTrial = new System.Windows.Forms.CheckBox();
            this.picBuy = new System.Windows.Forms.PictureBox();
            this.lnkBuy = new System.Windows.Forms.LinkLabel();
            this.wizCallServer = new DevComponents.DotNetBar.WizardPage();
            this.lblContactDesc = new System.Windows.Forms.Label();
            this.pbarContact = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.lblContact = new System.Windows.Forms.Label();
            this.wizCompletePage = new DevComponents.DotNetBar.WizardPage();
            this.licenseInfoControl1 = new AllaRia.Activation.LicenseInfoControl();
            this.lblResultDescription = new System.Windows.Forms.Label();
            this.lblResultTitle = new System.Windows.Forms.Label();
            this.wizard1.SuspendLayout();
            this.wizWelcomePage.SuspendLayout();
            this.wizInfoPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBuy)).BeginInit();
            this.wizCallServer.SuspendLayout();
            this.wizCompletePage.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard1
            // 
            this.wizard1.Cursor = System.Windows.Forms.Cursors.Default;
            this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard1.FinishButtonTabIndex = 3;
            this.wizard1.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.wizard1.HeaderImage = global::DALNORA.Properties.Resources.shield_large;
            this.wizard1.HeaderImageSize = new System.Drawing.Size(48, 48);
            this.wizard1.HeaderStyle.BackColor = System.Drawing.Color.White;
            this.wizard1.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.wizard1.Location = new System.Drawing.Point(0, 0);
            this.wizard1.Name = "wizard1";
            this.wizard1.Size = new System.Drawing.Size(557, 333);
            this.wizard1.TabIndex = 1;
            this.wizard1.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.wizWelcomePage,
            this.wizInfoPage,
            this.wizCallServer,
            this.wizCompletePage});
            this.wizard1.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.wizard1_FinishButtonClick);
            this.wizard1.WizardPageChanging += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizard1_WizardPageChanging);
            this.wizard1.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.wizard1_CancelButtonClick);
            // 
            // wizWelcomePage
            // 
            this.wizWelcomePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizWelcomePage.Controls.Add(this.lblProductName);
            this.wizWelcomePage.Controls.Add(this.label1);
            this.wizWelcomePage.Controls.Add(this.label2);
            this.wizWelcomePage.Controls.Add(this.label3);
            this.wizWelcomePage.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizWelcomePage.InteriorPage = false;
            this.wizWelcomePage.Location = new System.Drawing.Point(0, 0);
            this.wizWelcomePage.Name = "wizWelcomePage";
            this.wizWelcomePage.Size = new System.Drawing.Size(557, 287);
            this.wizWelcomePage.Style.BackColor = System.Drawing.Color.White;
            this.wizWelcomePage.Style.BackgroundImage = global::DALNORA.Properties.Resources.wizard_welcome;
            this.wizWelcomePage.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
            this.wizWelcomePage.TabIndex = 7;
            // 
            // lblProductName
            // 
            this.lblProductName.BackColor = System.Drawing.Color.Transparent;
            this.lblProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblProductName.Location = new System.Drawing.Point(210, 109);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(334, 43);
            this.lblProductName.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 16F);
            this.label1.Location = new System.Drawing.Point(208, 83);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(336, 32);
            this.label1.TabIndex = 0;
            this.label1.Text = "Product Activation";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(210, 160);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(319, 90);
            this.label2.TabIndex = 1;
            this.label2.Text = "This wizard activates your copy of the application. You need your serial number and an internet connection: your registration information is sent to the activation server together with a signature of this computer. The application cannot be used until the server has activated it.";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            this.label3.Location = new System.Drawing.Point(323, 274);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "To continue, click Next.";
            // 
            // wizInfoPage
            // 
            this.wizInfoPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizInfoPage.Controls.Add(this.lblSerial);
            this.wizInfoPage.Controls.Add(this.txtSerial);
            this.wizInfoPage.Controls.Add(this.lblCompany);
            this.wizInfoPage.Controls.Add(this.txtCompany);
            this.wizInfoPage.Controls.Add(this.lblUser);
            this.wizInfoPage.Controls.Add(this.txtUser);
            this.wizInfoPage.Controls.Add(this.chkTrial);
            this.wizInfoPage.Controls.Add(this.picBuy);
            this.wizInfoPage.Controls.Add(this.lnkBuy);
            this.wizInfoPage.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizInfoPage.Location = new System.Drawing.Point(7, 72);
            this.wizInfoPage.Name = "wizInfoPage";
            this.wizInfoPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizInfoPage.PageDescription = "Enter your serial number and the company and user the application is licensed to.";
            this.wizInfoPage.PageTitle = "Registration Information";
            this.wizInfoPage.Size = new System.Drawing.Size(543, 203);
            this.wizInfoPage.TabIndex = 8;
            this.wizInfoPage.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizInfoPage_BeforePageDisplayed);
            // 
            // lblSerial
            // 
            this.lblSerial.AutoSize = true;
            this.lblSerial.BackColor = System.Drawing.Color.Transparent;
            this.lblSerial.Location = new System.Drawing.Point(58, 23);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(76, 13);
            this.lblSerial.TabIndex = 0;
            this.lblSerial.Text = "Serial number:";
            // 
            // txtSerial
            // 
            this.txtSerial.Location = new System.Drawing.Point(160, 20);
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.Size = new System.Drawing.Size(300, 20);
            this.txtSerial.TabIndex = 1;
            this.txtSerial.TextChanged += new System.EventHandler(this.info_Changed);
            // 
            // lblCompany
            // 
            this.lblCompany.AutoSize = true;
            this.lblCompany.BackColor = System.Drawing.Color.Transparent;
            this.lblCompany.Location = new System.Drawing.Point(58, 53);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(54, 13);
            this.lblCompany.TabIndex = 2;
            this.lblCompany.Text = "Company:";
            // 
            // txtCompany
            // 
            this.txtCompany.Location = new System.Drawing.Point(160, 50);
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.Size = new System.Drawing.Size(300, 20);
            this.txtCompany.TabIndex = 3;
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.BackColor = System.Drawing.Color.Transparent;
            this.lblUser.Location = new System.Drawing.Point(58, 83);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(61, 13);
            this.lblUser.TabIndex = 4;
            this.lblUser.Text = "User name:";
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(160, 80);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(300, 20);
            this.txtUser.TabIndex = 5;
            // 
            // chkTrial
            // 
            this.chkTrial.AutoSize = true;
            this.chkTrial.BackColor = System.Drawing.Color.Transparent;
            this.chkTrial.Location = new System.Drawing.Point(160, 110);
            this.chkTrial.Name = "chkTrial";
            this.chkTrial.Size = new System.Drawing.Size(230, 17);
            this.chkTrial.TabIndex = 6;
            this.chkTrial.Text = "I have no serial number; request a trial license";
            this.chkTrial.UseVisualStyleBackColor = false;
            this.chkTrial.CheckedChanged += new System.EventHandler(this.info_Changed);
            // 
            // picBuy
            // 
            this.picBuy.BackColor = System.Drawing.Color.Transparent;
            this.picBuy.Image = global::DALNORA.Properties.Resources.wizard_buy;
            this.picBuy.Location = new System.Drawing.Point(58, 150);
            this.picBuy.Name = "picBuy";
            this.picBuy.Size = new System.Drawing.Size(32, 32);
            this.picBuy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picBuy.TabIndex = 7;
            this.picBuy.TabStop = false;
            // 
            // lnkBuy
            // 
            this.lnkBuy.AutoSize = true;
            this.lnkBuy.BackColor = System.Drawing.Color.Transparent;
            this.lnkBuy.Location = new System.Drawing.Point(96, 160);
            this.lnkBuy.Name = "lnkBuy";
            this.lnkBuy.Size = new System.Drawing.Size(220, 13);
            this.lnkBuy.TabIndex = 8;
            this.lnkBuy.TabStop = true;
            this.lnkBuy.Text = "Purchase a serial number or read more online";
            this.lnkBuy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkBuy_LinkClicked);
            // 
            // wizCallServer
            // 
            this.wizCallServer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizCallServer.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCallServer.BackButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCallServer.CancelButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCallServer.CancelButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCallServer.Controls.Add(this.lblContactDesc);
            this.wizCallServer.Controls.Add(this.pbarContact);
            this.wizCallServer.Controls.Add(this.lblContact);
            this.wizCallServer.HelpButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCallServer.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCallServer.Location = new System.Drawing.Point(7, 72);
            this.wizCallServer.Name = "wizCallServer";
            this.wizCallServer.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCallServer.PageDescription = "The application is contacting the activation server.";
            this.wizCallServer.PageTitle = "Activating";
            this.wizCallServer.Size = new System.Drawing.Size(543, 203);
            this.wizCallServer.TabIndex = 10;
            this.wizCallServer.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizCallServer_BeforePageDisplayed);
            this.wizCallServer.AfterPageDisplayed += new DevComponents.DotNetBar.WizardPageChangeEventHandler(this.wizCallServer_AfterPageDisplayed);
            // 
            // lblContactDesc
            // 
            this.lblContactDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblContactDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            this.lblContactDesc.Location = new System.Drawing.Point(62, 100);
            this.lblContactDesc.Name = "lblContactDesc";
            this.lblContactDesc.Size = new System.Drawing.Size(345, 27);
            this.lblContactDesc.TabIndex = 7;
            this.lblContactDesc.Text = "Connecting to the activation server requires an internet connection and the capability to call Http web services on port 80.";
            // 
            // pbarContact
            // 
            this.pbarContact.Location = new System.Drawing.Point(62, 74);
            this.pbarContact.Name = "pbarContact";
            this.pbarContact.ProgressType = DevComponents.DotNetBar.eProgressItemType.Marquee;
            this.pbarContact.Size = new System.Drawing.Size(345, 23);
            this.pbarContact.TabIndex = 6;
            // 
            // lblContact
            // 
            this.lblContact.AutoSize = true;
            this.lblContact.BackColor = System.Drawing.Color.Transparent;
            this.lblContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblContact.Location = new System.Drawing.Point(61, 58);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(119, 13);
            this.lblContact.TabIndex = 5;
            this.lblContact.Text = "Contacting server...";
            // 
            // wizCompletePage
            // 
            this.wizCompletePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizCompletePage.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCompletePage.CancelButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCompletePage.CancelButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCompletePage.Controls.Add(this.licenseInfoControl1);
            this.wizCompletePage.Controls.Add(this.lblResultDescription);
            this.wizCompletePage.Controls.Add(this.lblResultTitle);
            this.wizCompletePage.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCompletePage.Location = new System.Drawing.Point(7, 72);
            this.wizCompletePage.Name = "wizCompletePage";
            this.wizCompletePage.PageTitle = "Activation";
            this.wizCompletePage.Size = new System.Drawing.Size(543, 203);
            this.wizCompletePage.TabIndex = 13;
            this.wizCompletePage.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizCompletePage_BeforePageDisplayed);
            // 
            // licenseInfoControl1
            // 
            this.licenseInfoControl1.BackColor = System.Drawing.Color.Transparent;
            this.licenseInfoControl1.Location = new System.Drawing.Point(58, 118);
            this.licenseInfoControl1.Name = "licenseInfoControl1";
            this.licenseInfoControl1.Size = new System.Drawing.Size(306, 78);
            this.licenseInfoControl1.TabIndex = 11;
            this.licenseInfoControl1.Visible = false;
            // 
            // lblResultDescription
            // 
            this.lblResultDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblResultDescription.Location = new System.Drawing.Point(58, 35);
            this.lblResultDescription.Name = "lblResultDescription";
            this.lblResultDescription.Size = new System.Drawing.Size(424, 80);
            this.lblResultDescription.TabIndex = 10;
            // 
            // lblResultTitle
            // 
            this.lblResultTitle.AutoSize = true;
            this.lblResultTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblResultTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblResultTitle.Location = new System.Drawing.Point(58, 18);
            this.lblResultTitle.Name = "lblResultTitle";
            this.lblResultTitle.Size = new System.Drawing.Size(119, 13);
            this.lblResultTitle.TabIndex = 9;
            // 
            // ActivationWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 333);
            this.Controls.Add(this.wizard1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Product Activation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ActivationWizard_FormClosing);
            this.Load += new System.EventHandler(this.ActivationWizard_Load);
            this.wizard1.ResumeLayout(false);
            this.wizWelcomePage.ResumeLayout(false);
            this.wizInfoPage.ResumeLayout(false);
            this.wizInfoPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBuy)).EndInit();
            this.wizCallServer.ResumeLayout(false);
            this.wizCallServer.PerformLayout();
            this.wizCompletePage.ResumeLayout(false);
            this.wizCompletePage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.Wizard wizard1;
        private DevComponents.DotNetBar.WizardPage wizWelcomePage;
        private System.Windows.Forms.Label lblProductName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private DevComponents.DotNetBar.WizardPage wizInfoPage;
        private System.Windows.Forms.Label lblSerial;
        private System.Windows.Forms.TextBox txtSerial;
        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.TextBox txtCompany;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.CheckBox chkTrial;
        private System.Windows.Forms.PictureBox picBuy;
        private System.Windows.Forms.LinkLabel lnkBuy;
        private DevComponents.DotNetBar.WizardPage wizCallServer;
        private System.Windows.Forms.Label lblContactDesc;
        private DevComponents.DotNetBar.Controls.ProgressBarX pbarContact;
        private System.Windows.Forms.Label lblContact;
        private DevComponents.DotNetBar.WizardPage wizCompletePage;
        private AllaRia.Activation.LicenseInfoControl licenseInfoControl1;
        private System.Windows.Forms.Label lblResultDescription;
        private System.Windows.Forms.Label lblResultTitle;
    }
}
