namespace DALNORA
{
	partial class MethodResultsContainer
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
			this.tsResults = new System.Windows.Forms.ToolStrip();
			this.tsbResult = new System.Windows.Forms.ToolStripButton();
			this.tsbRequest = new System.Windows.Forms.ToolStripButton();
			this.tsbResponse = new System.Windows.Forms.ToolStripButton();
			this.tsbStats = new System.Windows.Forms.ToolStripButton();
			this.panViewers = new System.Windows.Forms.Panel();
			this.xmlViewerRequest = new AllaRia.Core.Controls.XMLViewer();
			this.xmlViewerResponse = new AllaRia.Core.Controls.XMLViewer();
			this.wbStats = new System.Windows.Forms.WebBrowser();
			this.tsResults.SuspendLayout();
			this.panViewers.SuspendLayout();
			this.SuspendLayout();
			// 
			// tsResults
			// 
			this.tsResults.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tsResults.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsResults.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tsbResult,
				this.tsbRequest,
				this.tsbResponse,
				this.tsbStats});
			this.tsResults.Location = new System.Drawing.Point(0, 188);
			this.tsResults.Name = "tsResults";
			this.tsResults.Size = new System.Drawing.Size(254, 25);
			this.tsResults.TabIndex = 0;
			this.tsResults.Text = "Results";
			// 
			// tsbResult
			// 
			this.tsbResult.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbResult.Enabled = false;
			this.tsbResult.Image = global::DALNORA.Properties.Resources.docformat;
			this.tsbResult.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbResult.Name = "tsbResult";
			this.tsbResult.Size = new System.Drawing.Size(23, 22);
			this.tsbResult.Text = "Result";
			this.tsbResult.ToolTipText = "Display Formatted Results";
			this.tsbResult.Click += new System.EventHandler(this.tsbResult_Click);
			// 
			// tsbRequest
			// 
			this.tsbRequest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRequest.Enabled = false;
			this.tsbRequest.Image = global::DALNORA.Properties.Resources.request;
			this.tsbRequest.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRequest.Name = "tsbRequest";
			this.tsbRequest.Size = new System.Drawing.Size(23, 22);
			this.tsbRequest.Text = "Request";
			this.tsbRequest.ToolTipText = "Display SOAP Request";
			this.tsbRequest.Click += new System.EventHandler(this.tsbRequest_Click);
			// 
			// tsbResponse
			// 
			this.tsbResponse.Checked = true;
			this.tsbResponse.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tsbResponse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbResponse.Enabled = false;
			this.tsbResponse.Image = global::DALNORA.Properties.Resources.response;
			this.tsbResponse.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbResponse.Name = "tsbResponse";
			this.tsbResponse.Size = new System.Drawing.Size(23, 22);
			this.tsbResponse.Text = "Response";
			this.tsbResponse.ToolTipText = "Display SOAP Response";
			this.tsbResponse.Click += new System.EventHandler(this.tsbResponse_Click);
			// 
			// tsbStats
			// 
			this.tsbStats.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbStats.Enabled = false;
			this.tsbStats.Image = global::DALNORA.Properties.Resources.default_icon_info;
			this.tsbStats.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbStats.Name = "tsbStats";
			this.tsbStats.Size = new System.Drawing.Size(23, 22);
			this.tsbStats.Text = "Statistics";
			this.tsbStats.ToolTipText = "Display Request Statistics";
			this.tsbStats.Click += new System.EventHandler(this.tsbStats_Click);
			// 
			// panViewers
			// 
			this.panViewers.Controls.Add(this.xmlViewerRequest);
			this.panViewers.Controls.Add(this.xmlViewerResponse);
			this.panViewers.Controls.Add(this.wbStats);
			this.panViewers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panViewers.Location = new System.Drawing.Point(0, 0);
			this.panViewers.Name = "panViewers";
			this.panViewers.Size = new System.Drawing.Size(254, 188);
			this.panViewers.TabIndex = 1;
			// 
			// xmlViewerRequest
			// 
			this.xmlViewerRequest.AllowNavigation = false;
			this.xmlViewerRequest.AllowWebBrowserDrop = false;
			this.xmlViewerRequest.DeleteFileOnExit = false;
			this.xmlViewerRequest.Location = new System.Drawing.Point(4, 57);
			this.xmlViewerRequest.MinimumSize = new System.Drawing.Size(20, 20);
			this.xmlViewerRequest.Name = "xmlViewerRequest";
			this.xmlViewerRequest.Size = new System.Drawing.Size(149, 38);
			this.xmlViewerRequest.TabIndex = 4;
			// 
			// xmlViewerResponse
			// 
			this.xmlViewerResponse.AllowNavigation = false;
			this.xmlViewerResponse.AllowWebBrowserDrop = false;
			this.xmlViewerResponse.DeleteFileOnExit = false;
			this.xmlViewerResponse.Location = new System.Drawing.Point(4, 4);
			this.xmlViewerResponse.MinimumSize = new System.Drawing.Size(20, 20);
			this.xmlViewerResponse.Name = "xmlViewerResponse";
			this.xmlViewerResponse.Size = new System.Drawing.Size(149, 36);
			this.xmlViewerResponse.TabIndex = 3;
			// 
			// wbStats
			// 
			this.wbStats.AllowNavigation = false;
			this.wbStats.Location = new System.Drawing.Point(3, 101);
			this.wbStats.MinimumSize = new System.Drawing.Size(20, 20);
			this.wbStats.Name = "wbStats";
			this.wbStats.Size = new System.Drawing.Size(150, 47);
			this.wbStats.TabIndex = 2;
			// 
			// MethodResultsContainer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panViewers);
			this.Controls.Add(this.tsResults);
			this.Name = "MethodResultsContainer";
			this.Size = new System.Drawing.Size(254, 213);
			this.tsResults.ResumeLayout(false);
			this.tsResults.PerformLayout();
			this.panViewers.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ToolStrip tsResults;
		private System.Windows.Forms.ToolStripButton tsbResult;
		private System.Windows.Forms.Panel panViewers;
		private System.Windows.Forms.ToolStripButton tsbRequest;
		private System.Windows.Forms.ToolStripButton tsbResponse;
		private System.Windows.Forms.ToolStripButton tsbStats;
		private System.Windows.Forms.WebBrowser wbStats;
		private AllaRia.Core.Controls.XMLViewer xmlViewerResponse;
		private AllaRia.Core.Controls.XMLViewer xmlViewerRequest;
	}
}
