namespace DALNORA.AppUpdates
{
    partial class AppUpdateWizard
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppUpdateWizard));
            this.wizard1 = new DevComponents.DotNetBar.Wizard();
            this.wizWelcomePage = new DevComponents.DotNetBar.WizardPage();
            this.lblProductName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.wizCallServer = new DevComponents.DotNetBar.WizardPage();
            this.lblContactDesc = new System.Windows.Forms.Label();
            this.pbarContact = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.lblContact = new System.Windows.Forms.Label();
            this.wizPageSelectUpdate = new DevComponents.DotNetBar.WizardPage();
            this.label4 = new System.Windows.Forms.Label();
            this.ilbUpdates = new AllaRia.Core.Controls.ImageListbox();
            this.wizDownloadingPage = new DevComponents.DotNetBar.WizardPage();
            this.lblDownloadBytes = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.pbarDownloading = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.label6 = new System.Windows.Forms.Label();
            this.wizDnldCompletePage = new DevComponents.DotNetBar.WizardPage();
            this.chkAutoRestart = new System.Windows.Forms.CheckBox();
            this.lblResultDescription = new System.Windows.Forms.Label();
            this.lblResultTitle = new System.Windows.Forms.Label();
            this.wizard1.SuspendLayout();
            this.wizWelcomePage.SuspendLayout();
            this.wizCallServer.SuspendLayout();
            this.wizPageSelectUpdate.SuspendLayout();
            this.wizDownloadingPage.SuspendLayout();
            this.wizDnldCompletePage.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard1
            // 
            this.wizard1.Cursor = System.Windows.Forms.Cursors.Default;
            this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard1.FinishButtonTabIndex = 3;
            this.wizard1.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BackColorGradientAngle = 90;
            this.wizard1.FooterStyle.BorderBottomWidth = 1;
            this.wizard1.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderLeftWidth = 1;
            this.wizard1.FooterStyle.BorderRightWidth = 1;
            this.wizard1.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.wizard1.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderTopWidth = 1;
            this.wizard1.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.wizard1.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.wizard1.HeaderImage = global::DALNORA.Properties.Resources.Download_small;
            this.wizard1.HeaderImageSize = new System.Drawing.Size(48, 48);
            this.wizard1.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.wizard1.HeaderStyle.BackColorGradientAngle = 90;
            this.wizard1.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.wizard1.HeaderStyle.BorderBottomWidth = 1;
            this.wizard1.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.wizard1.HeaderStyle.BorderLeftWidth = 1;
            this.wizard1.HeaderStyle.BorderRightWidth = 1;
            this.wizard1.HeaderStyle.BorderTopWidth = 1;
            this.wizard1.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.wizard1.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.wizard1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.wizard1.Location = new System.Drawing.Point(0, 0);
            this.wizard1.Name = "wizard1";
            this.wizard1.Size = new System.Drawing.Size(557, 333);
            this.wizard1.TabIndex = 1;
            this.wizard1.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.wizWelcomePage,
            this.wizCallServer,
            this.wizPageSelectUpdate,
            this.wizDownloadingPage,
            this.wizDnldCompletePage});
            this.wizard1.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.wizard1_FinishButtonClick);
            this.wizard1.WizardPageChanging += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizard1_WizardPageChanging);
            this.wizard1.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.wizard1_CancelButtonClick);
            // 
            // wizWelcomePage
            // 
            this.wizWelcomePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizWelcomePage.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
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
            this.wizWelcomePage.Style.BackgroundImage = global::DALNORA.Properties.Resources.wizard_upd_welcome;
            this.wizWelcomePage.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
            this.wizWelcomePage.TabIndex = 7;
            // 
            // lblProductName
            // 
            this.lblProductName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProductName.BackColor = System.Drawing.Color.Transparent;
            this.lblProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductName.Location = new System.Drawing.Point(210, 109);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(334, 43);
            this.lblProductName.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 16F);
            this.label1.Location = new System.Drawing.Point(208, 83);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(336, 32);
            this.label1.TabIndex = 0;
            this.label1.Text = "Check for Updates";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(210, 160);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(319, 76);
            this.label2.TabIndex = 1;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(323, 274);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "To continue, click Next.";
            // 
            // wizCallServer
            // 
            this.wizCallServer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizCallServer.AntiAlias = false;
            this.wizCallServer.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCallServer.BackButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCallServer.CancelButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCallServer.CancelButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCallServer.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.wizCallServer.Controls.Add(this.lblContactDesc);
            this.wizCallServer.Controls.Add(this.pbarContact);
            this.wizCallServer.Controls.Add(this.lblContact);
            this.wizCallServer.HelpButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCallServer.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCallServer.Location = new System.Drawing.Point(7, 72);
            this.wizCallServer.Name = "wizCallServer";
            this.wizCallServer.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizCallServer.PageDescription = "The application is contacting the update server for new releases. No personal data is sent during this operation.";
            this.wizCallServer.PageTitle = "Searching for available updates";
            this.wizCallServer.Size = new System.Drawing.Size(543, 203);
            this.wizCallServer.TabIndex = 10;
            this.wizCallServer.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizCallServer_BeforePageDisplayed);
            this.wizCallServer.AfterPageDisplayed += new DevComponents.DotNetBar.WizardPageChangeEventHandler(this.wizCallServer_AfterPageDisplayed);
            // 
            // lblContactDesc
            // 
            this.lblContactDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblContactDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContactDesc.Location = new System.Drawing.Point(62, 100);
            this.lblContactDesc.Name = "lblContactDesc";
            this.lblContactDesc.Size = new System.Drawing.Size(345, 27);
            this.lblContactDesc.TabIndex = 7;
            this.lblContactDesc.Text = "Connecting to the update server requires an internet connection and the capability to call Http web services on port 80.";
            // 
            // pbarContact
            // 
            this.pbarContact.Location = new System.Drawing.Point(62, 74);
            this.pbarContact.Name = "pbarContact";
            this.pbarContact.ProgressType = DevComponents.DotNetBar.eProgressItemType.Marquee;
            this.pbarContact.Size = new System.Drawing.Size(345, 23);
            this.pbarContact.TabIndex = 6;
            this.pbarContact.Text = "progressBarX1";
            // 
            // lblContact
            // 
            this.lblContact.AutoSize = true;
            this.lblContact.BackColor = System.Drawing.Color.Transparent;
            this.lblContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContact.Location = new System.Drawing.Point(61, 58);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(119, 13);
            this.lblContact.TabIndex = 5;
            this.lblContact.Text = "Contacting server...";
            // 
            // wizPageSelectUpdate
            // 
            this.wizPageSelectUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizPageSelectUpdate.Controls.Add(this.label4);
            this.wizPageSelectUpdate.Controls.Add(this.ilbUpdates);
            this.wizPageSelectUpdate.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizPageSelectUpdate.Location = new System.Drawing.Point(7, 72);
            this.wizPageSelectUpdate.Name = "wizPageSelectUpdate";
            this.wizPageSelectUpdate.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizPageSelectUpdate.PageDescription = "The available new versions, updates, and hotfixes are displayed below. Select one to download or cancel to exit.";
            this.wizPageSelectUpdate.PageTitle = "Available Updates";
            this.wizPageSelectUpdate.Size = new System.Drawing.Size(543, 203);
            this.wizPageSelectUpdate.TabIndex = 12;
            this.wizPageSelectUpdate.Text = "wizardPage1";
            this.wizPageSelectUpdate.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizPageSelectUpdate_BeforePageDisplayed);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(14, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Available Updates";
            // 
            // ilbUpdates
            // 
            this.ilbUpdates.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ilbUpdates.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ilbUpdates.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ilbUpdates.FormattingEnabled = true;
            this.ilbUpdates.ImageAlignment = AllaRia.Core.Controls.ImageListbox.ItemImageAlign.Middle;
            this.ilbUpdates.ImageMargin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.ilbUpdates.Images = null;
            this.ilbUpdates.Location = new System.Drawing.Point(17, 20);
            this.ilbUpdates.Name = "ilbUpdates";
            this.ilbUpdates.OffsetDescription = new System.Drawing.Size(0, -3);
            this.ilbUpdates.OffsetImage = new System.Drawing.Size(0, 0);
            this.ilbUpdates.OffsetTitle = new System.Drawing.Size(0, 0);
            this.ilbUpdates.Size = new System.Drawing.Size(434, 160);
            this.ilbUpdates.TabIndex = 0;
            this.ilbUpdates.TextMargin = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.ilbUpdates.TitleSeparator = "\r\n";
            this.ilbUpdates.ToolTip = null;
            this.ilbUpdates.SelectedIndexChanged += new System.EventHandler(this.ilbUpdates_SelectedIndexChanged);
            // 
            // wizDownloadingPage
            // 
            this.wizDownloadingPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizDownloadingPage.AntiAlias = false;
            this.wizDownloadingPage.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizDownloadingPage.BackButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizDownloadingPage.CancelButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizDownloadingPage.CancelButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizDownloadingPage.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.wizDownloadingPage.Controls.Add(this.lblDownloadBytes);
            this.wizDownloadingPage.Controls.Add(this.label5);
            this.wizDownloadingPage.Controls.Add(this.pbarDownloading);
            this.wizDownloadingPage.Controls.Add(this.label6);
            this.wizDownloadingPage.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizDownloadingPage.Location = new System.Drawing.Point(7, 72);
            this.wizDownloadingPage.Name = "wizDownloadingPage";
            this.wizDownloadingPage.PageDescription = "Your updates are being downloaded. You must have an active internet connection and security rights to write to application directory.";
            this.wizDownloadingPage.PageTitle = "Retrieving Updates";
            this.wizDownloadingPage.Size = new System.Drawing.Size(543, 203);
            this.wizDownloadingPage.TabIndex = 11;
            this.wizDownloadingPage.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizDownloadingPage_BeforePageDisplayed);
            this.wizDownloadingPage.AfterPageDisplayed += new DevComponents.DotNetBar.WizardPageChangeEventHandler(this.wizDownloadingPage_AfterPageDisplayed);
            // 
            // lblDownloadBytes
            // 
            this.lblDownloadBytes.BackColor = System.Drawing.Color.Transparent;
            this.lblDownloadBytes.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDownloadBytes.Location = new System.Drawing.Point(221, 64);
            this.lblDownloadBytes.Name = "lblDownloadBytes";
            this.lblDownloadBytes.Size = new System.Drawing.Size(185, 13);
            this.lblDownloadBytes.TabIndex = 11;
            this.lblDownloadBytes.Text = "0/0 bytes";
            this.lblDownloadBytes.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(61, 103);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(345, 27);
            this.label5.TabIndex = 10;
            this.label5.Text = "Connecting to the update server requires an internet connection and the capability to call Http web services on port 80.";
            // 
            // pbarDownloading
            // 
            this.pbarDownloading.Location = new System.Drawing.Point(61, 77);
            this.pbarDownloading.Name = "pbarDownloading";
            this.pbarDownloading.Size = new System.Drawing.Size(345, 23);
            this.pbarDownloading.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(60, 61);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(137, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Downloading Update...";
            // 
            // wizDnldCompletePage
            // 
            this.wizDnldCompletePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizDnldCompletePage.AntiAlias = false;
            this.wizDnldCompletePage.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizDnldCompletePage.CancelButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizDnldCompletePage.CancelButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizDnldCompletePage.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.wizDnldCompletePage.Controls.Add(this.chkAutoRestart);
            this.wizDnldCompletePage.Controls.Add(this.lblResultDescription);
            this.wizDnldCompletePage.Controls.Add(this.lblResultTitle);
            this.wizDnldCompletePage.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizDnldCompletePage.Location = new System.Drawing.Point(7, 72);
            this.wizDnldCompletePage.Name = "wizDnldCompletePage";
            this.wizDnldCompletePage.PageDescription = "Your download is complete. Please follow the instructions presented below to update your application.";
            this.wizDnldCompletePage.PageTitle = "Download Complete";
            this.wizDnldCompletePage.Size = new System.Drawing.Size(543, 203);
            this.wizDnldCompletePage.TabIndex = 13;
            this.wizDnldCompletePage.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizDnldCompletePage_BeforePageDisplayed);
            // 
            // chkAutoRestart
            // 
            this.chkAutoRestart.AutoSize = true;
            this.chkAutoRestart.Checked = true;
            this.chkAutoRestart.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoRestart.Location = new System.Drawing.Point(61, 179);
            this.chkAutoRestart.Name = "chkAutoRestart";
            this.chkAutoRestart.Size = new System.Drawing.Size(333, 17);
            this.chkAutoRestart.TabIndex = 11;
            this.chkAutoRestart.Text = "Automatically restart the application when I click the Finish button";
            this.chkAutoRestart.UseVisualStyleBackColor = true;
            // 
            // lblResultDescription
            // 
            this.lblResultDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblResultDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResultDescription.Location = new System.Drawing.Point(58, 48);
            this.lblResultDescription.Name = "lblResultDescription";
            this.lblResultDescription.Size = new System.Drawing.Size(424, 116);
            this.lblResultDescription.TabIndex = 10;
            this.lblResultDescription.Text = "Your download is complete.";
            // 
            // lblResultTitle
            // 
            this.lblResultTitle.AutoSize = true;
            this.lblResultTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblResultTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResultTitle.Location = new System.Drawing.Point(58, 35);
            this.lblResultTitle.Name = "lblResultTitle";
            this.lblResultTitle.Size = new System.Drawing.Size(119, 13);
            this.lblResultTitle.TabIndex = 9;
            this.lblResultTitle.Text = "Download Complete";
            // 
            // AppUpdateWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 333);
            this.Controls.Add(this.wizard1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppUpdateWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Check for Application Updates";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AppUpdateWizard_FormClosing);
            this.Load += new System.EventHandler(this.AppUpdateWizard_Load);
            this.wizard1.ResumeLayout(false);
            this.wizWelcomePage.ResumeLayout(false);
            this.wizCallServer.ResumeLayout(false);
            this.wizCallServer.PerformLayout();
            this.wizPageSelectUpdate.ResumeLayout(false);
            this.wizPageSelectUpdate.PerformLayout();
            this.wizDownloadingPage.ResumeLayout(false);
            this.wizDownloadingPage.PerformLayout();
            this.wizDnldCompletePage.ResumeLayout(false);
            this.wizDnldCompletePage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.Wizard wizard1;
        private DevComponents.DotNetBar.WizardPage wizWelcomePage;
        private System.Windows.Forms.Label label3;
        private DevComponents.DotNetBar.WizardPage wizCallServer;
        private System.Windows.Forms.Label lblContactDesc;
        private DevComponents.DotNetBar.Controls.ProgressBarX pbarContact;
        private System.Windows.Forms.Label lblContact;
        private DevComponents.DotNetBar.WizardPage wizDownloadingPage;
        private DevComponents.DotNetBar.WizardPage wizPageSelectUpdate;
        private System.Windows.Forms.Label label4;
        private AllaRia.Core.Controls.ImageListbox ilbUpdates;
        private System.Windows.Forms.Label label5;
        private DevComponents.DotNetBar.Controls.ProgressBarX pbarDownloading;
        private System.Windows.Forms.Label label6;
        private DevComponents.DotNetBar.WizardPage wizDnldCompletePage;
        private System.Windows.Forms.Label lblResultDescription;
        private System.Windows.Forms.Label lblResultTitle;
        private System.Windows.Forms.CheckBox chkAutoRestart;
        private System.Windows.Forms.Label lblDownloadBytes;
        private System.Windows.Forms.Label lblProductName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
