namespace DALNORA
{
    partial class DNBMDITabManager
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabStrip = new DALNORA.ScrollWheelFixedTabStrip();
            this.panMDI = new System.Windows.Forms.Panel();
            this.superTooltip1 = new DevComponents.DotNetBar.SuperTooltip();
            this.SuspendLayout();
            // 
            // tabStrip
            // 
            this.tabStrip.AutoSelectAttachedControl = true;
            this.tabStrip.CanReorderTabs = true;
            this.tabStrip.CloseButtonOnTabsVisible = true;
            this.tabStrip.CloseButtonVisible = true;
            this.tabStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabStrip.Location = new System.Drawing.Point(0, 0);
            this.tabStrip.Name = "tabStrip";
            this.tabStrip.SelectedTab = null;
            this.tabStrip.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabStrip.Size = new System.Drawing.Size(270, 23);
            this.tabStrip.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Document;
            this.superTooltip1.SetSuperTooltip(this.tabStrip, new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.tabStrip.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Top;
            this.tabStrip.TabIndex = 0;
            this.tabStrip.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabStrip.Text = "tabStrip1";
            this.tabStrip.TabItemClose += new DevComponents.DotNetBar.TabStrip.UserActionEventHandler(this.tabStrip_TabItemClose);
            this.tabStrip.TabItemOpen += new System.EventHandler(this.tabStrip_TabItemOpen);
            this.tabStrip.SelectedTabChanged += new DevComponents.DotNetBar.TabStrip.SelectedTabChangedEventHandler(this.tabStrip_SelectedTabChanged);
            // 
            // panMDI
            // 
            this.panMDI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMDI.Location = new System.Drawing.Point(0, 23);
            this.panMDI.Name = "panMDI";
            this.panMDI.Size = new System.Drawing.Size(270, 127);
            this.panMDI.TabIndex = 1;
            // 
            // superTooltip1
            // 
            this.superTooltip1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.superTooltip1.MinimumTooltipSize = new System.Drawing.Size(300, 24);
            this.superTooltip1.BeforeTooltipDisplay += new DevComponents.DotNetBar.SuperTooltipEventHandler(this.superTooltip1_BeforeTooltipDisplay);
            // 
            // DNBMDITabManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panMDI);
            this.Controls.Add(this.tabStrip);
            this.Name = "DNBMDITabManager";
            this.Size = new System.Drawing.Size(270, 150);
            this.ResumeLayout(false);

        }

        #endregion

        public ScrollWheelFixedTabStrip tabStrip;
        private System.Windows.Forms.Panel panMDI;
        private DevComponents.DotNetBar.SuperTooltip superTooltip1;
    }
}
