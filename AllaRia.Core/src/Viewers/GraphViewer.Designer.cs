namespace AllaRia.Core.Viewers {
  partial class GraphViewer {
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphViewer));
      this.panThumbs = new System.Windows.Forms.FlowLayoutPanel();
      this.panActive = new System.Windows.Forms.Panel();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.sparkLineGraph1 = new AllaRia.Core.Controls.Graph.SparkLineGraph();
      this.tipGraphTitles = new System.Windows.Forms.ToolTip(this.components);
      this.panActive.SuspendLayout();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panThumbs
      // 
      this.panThumbs.AutoScroll = true;
      this.panThumbs.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panThumbs.Location = new System.Drawing.Point(0, 0);
      this.panThumbs.Name = "panThumbs";
      this.panThumbs.Size = new System.Drawing.Size(406, 68);
      this.panThumbs.TabIndex = 0;
      this.panThumbs.Visible = false;
      // 
      // panActive
      // 
      this.panActive.Controls.Add(this.splitContainer1);
      this.panActive.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panActive.Location = new System.Drawing.Point(3, 3);
      this.panActive.Name = "panActive";
      this.panActive.Size = new System.Drawing.Size(406, 325);
      this.panActive.TabIndex = 1;
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this.splitContainer1.Location = new System.Drawing.Point(0, 0);
      this.splitContainer1.Name = "splitContainer1";
      this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.splitContainer1.Panel1.Controls.Add(this.panThumbs);
      this.splitContainer1.Panel2.Controls.Add(this.sparkLineGraph1);
      this.splitContainer1.Size = new System.Drawing.Size(406, 325);
      this.splitContainer1.SplitterDistance = 68;
      this.splitContainer1.TabIndex = 1;
      // 
      // sparkLineGraph1
      // 
      this.sparkLineGraph1.Axes = null;
      this.sparkLineGraph1.BackColor = System.Drawing.SystemColors.Window;
      this.sparkLineGraph1.DataSeries = ((AllaRia.Core.Controls.Graph.SparkLineSeriesList)(resources.GetObject("sparkLineGraph1.DataSeries")));
      this.sparkLineGraph1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.sparkLineGraph1.EnableToolTips = true;
      this.sparkLineGraph1.GraphBorderStyle = ((AllaRia.Core.Controls.Graph.BorderStyle)(resources.GetObject("sparkLineGraph1.GraphBorderStyle")));
      this.sparkLineGraph1.Location = new System.Drawing.Point(0, 0);
      this.sparkLineGraph1.Name = "sparkLineGraph1";
      this.sparkLineGraph1.Size = new System.Drawing.Size(406, 253);
      this.sparkLineGraph1.TabIndex = 0;
      this.sparkLineGraph1.Title = ((AllaRia.Core.Controls.Graph.GraphTitle)(resources.GetObject("sparkLineGraph1.Title")));
      // 
      // GraphViewer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.Controls.Add(this.panActive);
      this.Name = "GraphViewer";
      this.Padding = new System.Windows.Forms.Padding(3);
      this.Size = new System.Drawing.Size(412, 331);
      this.Load += new System.EventHandler(this.GraphViewer_Load);
      this.panActive.ResumeLayout(false);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.FlowLayoutPanel panThumbs;
    private System.Windows.Forms.Panel panActive;
    private System.Windows.Forms.ToolTip tipGraphTitles;
    private AllaRia.Core.Controls.Graph.SparkLineGraph sparkLineGraph1;
    private System.Windows.Forms.SplitContainer splitContainer1;
  }
}
