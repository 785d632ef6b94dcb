using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AllaRia.Core.Controls;

namespace DALNORA {
	partial class MethodResultsContainer {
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodResultsContainer));
			this.tabResult = new DevComponents.DotNetBar.TabControl();
			this.panelResultTabs = new DevComponents.DotNetBar.TabControlPanel();
			this.tabSoapRequest = new DevComponents.DotNetBar.TabItem(this.components);
			this.panelTabBody1 = new DevComponents.DotNetBar.TabControlPanel();
			this.panelSOAPRequestJTree = new System.Windows.Forms.Panel();
			this.jTreeXML1 = new AllaRia.Core.Controls.JTreeXML();
			this.tabSoapResponse = new DevComponents.DotNetBar.TabItem(this.components);
			this.panelTabBody2 = new DevComponents.DotNetBar.TabControlPanel();
			this.panelSOAPResponseJTree = new System.Windows.Forms.Panel();
			this.jTreeXML2 = new AllaRia.Core.Controls.JTreeXML();
			this.tabMethodResult = new DevComponents.DotNetBar.TabItem(this.components);
			this.panelTabBody3 = new DevComponents.DotNetBar.TabControlPanel();
			this.tabStatistics = new DevComponents.DotNetBar.TabItem(this.components);
			this.panelTabBody4 = new DevComponents.DotNetBar.TabControlPanel();
			this.panelCornerTab = new DevComponents.DotNetBar.TabControl();
			this.tabCornerLabel = new DevComponents.DotNetBar.TabItem(this.components);
			this.tabCorner = new DevComponents.DotNetBar.TabItem(this.components);
			this.panelResultTabs.SuspendLayout();
			this.panelTabBody1.SuspendLayout();
			this.panelTabBody2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabResult
			// 
			this.tabResult.CanReorderTabs = false;
			this.tabResult.CloseButtonVisible = false;
			this.tabResult.Dock = System.Windows.Forms.DockStyle.Left;
			this.tabResult.Location = new System.Drawing.Point(0, 3);
			this.tabResult.Name = "tabResult";
			this.tabResult.SelectedTabFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.tabResult.SelectedTabIndex = -1;
			this.tabResult.Size = new System.Drawing.Size(48, 100);
			this.tabResult.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Left;
			this.tabResult.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
			this.tabResult.TabStop = false;
			this.tabResult.Text = "tabControl1";
			this.tabResult.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.tabCornerLabel});
			this.tabResult.Visible = false;
			// 
			// panelResultTabs
			// 
			this.panelResultTabs.Controls.Add(this.panelTabBody4);
			this.panelResultTabs.Controls.Add(this.panelTabBody2);
			this.panelResultTabs.Controls.Add(this.panelTabBody1);
			this.panelResultTabs.Controls.Add(this.panelTabBody3);
			this.panelResultTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelResultTabs.Location = new System.Drawing.Point(48, 3);
			this.panelResultTabs.Name = "panelResultTabs";
			this.panelResultTabs.Padding = new System.Windows.Forms.Padding(1);
			this.panelResultTabs.Size = new System.Drawing.Size(705, 100);
			// 
			// tabSoapRequest
			// 
			this.tabSoapRequest.Name = "tabSoapRequest";
			this.tabSoapRequest.Text = "Request";
			// 
			// panelTabBody1
			// 
			this.panelTabBody1.Controls.Add(this.panelSOAPRequestJTree);
			this.panelTabBody1.Location = new System.Drawing.Point(1, -2);
			this.panelTabBody1.Name = "panelTabBody1";
			this.panelTabBody1.Padding = new System.Windows.Forms.Padding(1);
			this.panelTabBody1.Size = new System.Drawing.Size(654, 96);
			this.panelTabBody1.Location = new System.Drawing.Point(1, -2);
			// 
			// panelSOAPRequestJTree
			// 
			this.panelSOAPRequestJTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelSOAPRequestJTree.Location = new System.Drawing.Point(1, 1);
			this.panelSOAPRequestJTree.Name = "panelSOAPRequestJTree";
			this.panelSOAPRequestJTree.Size = new System.Drawing.Size(648, 90);
			// 
			// jTreeXML1
			// 
			this.jTreeXML1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(255)))), ((int)(((byte)(232)))));
			this.jTreeXML1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.jTreeXML1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.jTreeXML1.Location = new System.Drawing.Point(0, 0);
			this.jTreeXML1.LockUpdates = false;
			this.jTreeXML1.Name = "jTreeXML1";
			this.jTreeXML1.ReadOnly = true;
			this.jTreeXML1.Size = new System.Drawing.Size(648, 90);
			this.jTreeXML1.TabIndex = 0;
			this.jTreeXML1.XML = "";
			// 
			// tabSoapResponse
			// 
			this.tabSoapResponse.Name = "tabSoapResponse";
			this.tabSoapResponse.Text = "Response";
			// 
			// panelTabBody2
			// 
			this.panelTabBody2.Controls.Add(this.panelSOAPResponseJTree);
			this.panelTabBody2.Location = new System.Drawing.Point(1, -2);
			this.panelTabBody2.Name = "panelTabBody2";
			this.panelTabBody2.Padding = new System.Windows.Forms.Padding(1);
			this.panelTabBody2.Size = new System.Drawing.Size(654, 96);
			this.panelTabBody2.TabIndex = 7;
			this.panelTabBody2.TabItem = this.tabSoapResponse;
			this.panelTabBody2.Location = new System.Drawing.Point(1, -2);
			// 
			// panelSOAPResponseJTree
			// 
			this.panelSOAPResponseJTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelSOAPResponseJTree.Location = new System.Drawing.Point(1, 1);
			this.panelSOAPResponseJTree.Name = "panelSOAPResponseJTree";
			this.panelSOAPResponseJTree.Size = new System.Drawing.Size(648, 90);
			// 
			// jTreeXML2
			// 
			this.jTreeXML2.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(255)))), ((int)(((byte)(232)))));
			this.jTreeXML2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.jTreeXML2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.jTreeXML2.Location = new System.Drawing.Point(0, 0);
			this.jTreeXML2.LockUpdates = false;
			this.jTreeXML2.Name = "jTreeXML2";
			this.jTreeXML2.ReadOnly = true;
			this.jTreeXML2.Size = new System.Drawing.Size(648, 90);
			this.jTreeXML2.TabIndex = 1;
			this.jTreeXML2.XML = "";
			// 
			// tabMethodResult
			// 
			this.tabMethodResult.Name = "tabMethodResult";
			this.tabMethodResult.Selected = true;
			this.tabMethodResult.Text = "Result";
			// 
			// panelTabBody3
			// 
			this.panelTabBody3.Location = new System.Drawing.Point(1, -2);
			this.panelTabBody3.Name = "panelTabBody3";
			this.panelTabBody3.Padding = new System.Windows.Forms.Padding(1);
			this.panelTabBody3.TabIndex = 5;
			this.panelTabBody3.Location = new System.Drawing.Point(1, -2);
			this.tabStatistics.Name = "tabStatistics";
			this.tabStatistics.Text = "Statistics";
			// 
			// panelTabBody4
			// 
			this.panelTabBody4.Location = new System.Drawing.Point(1, -2);
			this.panelTabBody4.Name = "panelTabBody4";
			this.panelTabBody4.Padding = new System.Windows.Forms.Padding(1);
			this.panelTabBody4.TabIndex = 8;
			this.panelTabBody4.TabItem = this.tabStatistics;
			this.panelTabBody4.Location = new System.Drawing.Point(1, -2);
			// 
			// panelCornerTab
			// 
			this.panelCornerTab.CanReorderTabs = false;
			this.panelCornerTab.CloseButtonVisible = false;
			this.panelCornerTab.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelCornerTab.Location = new System.Drawing.Point(0, 103);
			this.panelCornerTab.Name = "panelCornerTab";
			this.panelCornerTab.SelectedTabFont = new System.Drawing.Font("Arial", 8.25F);
			this.panelCornerTab.SelectedTabIndex = 0;
			this.panelCornerTab.Size = new System.Drawing.Size(753, 26);
			this.panelCornerTab.Style = DevComponents.DotNetBar.eTabStripStyle.HighVisibility;
			this.panelCornerTab.TabIndex = 8;
			this.panelCornerTab.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
			this.panelCornerTab.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.tabCorner});
			this.panelCornerTab.Text = "panelCornerTab";
			// 
			// tabCornerLabel
			// 
			this.tabCornerLabel.Name = "tabCornerLabel";
			this.tabCornerLabel.Text = "Label";
			// 
			// tabCorner
			// 
			this.tabCorner.Name = "tabCorner";
			this.tabCorner.Selected = true;
			// 
			// MethodResultsContainer
			// 
			this.Controls.Add(this.panelResultTabs);
			this.Controls.Add(this.tabResult);
			this.Controls.Add(this.panelCornerTab);
			this.Name = "MethodResultsContainer";
			this.Size = new System.Drawing.Size(753, 129);
			this.panelResultTabs.ResumeLayout(false);
			this.panelResultTabs.PerformLayout();
			this.panelTabBody1.ResumeLayout(false);
			this.panelTabBody2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private DevComponents.DotNetBar.TabControl tabResult;
		private DevComponents.DotNetBar.TabControlPanel panelResultTabs;
		private DevComponents.DotNetBar.TabItem tabMethodResult;
		private DevComponents.DotNetBar.TabItem tabSoapRequest;
		private DevComponents.DotNetBar.TabItem tabSoapResponse;
		private DevComponents.DotNetBar.TabControlPanel panelTabBody1;
		private DevComponents.DotNetBar.TabControlPanel panelTabBody3;
		private DevComponents.DotNetBar.TabControlPanel panelTabBody2;
		private System.Windows.Forms.Panel panelSOAPResponseJTree;
		private System.Windows.Forms.Panel panelSOAPRequestJTree;
        private JTreeXML jTreeXML1;
        private JTreeXML jTreeXML2;
        private DevComponents.DotNetBar.TabControl panelCornerTab;
        private DevComponents.DotNetBar.TabItem tabCorner;
        private DevComponents.DotNetBar.TabControlPanel panelTabBody4;
        private DevComponents.DotNetBar.TabItem tabStatistics;
        private DevComponents.DotNetBar.TabItem tabCornerLabel;
	}
}
