/*
 * Edits a pair of decimal values X and Y in two NumericUpDown boxes inside a LayoutPanel, each box
 * optionally labelled by a PictureBox image. A change in either box raises the control's
 * ValueChanged event with both current values. ValuePoint and ValueSize convert to and from
 * integer Point and Size. ImageLabels and CustomImages choose the label images through
 * UpdateImages, which ends by calling OnResize. OnResize also runs on Resize and when DoubleRow is
 * set, and it splits the remaining width between the boxes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace AllaRia.Core.Controls
{
	/// <summary>
	/// Summary description for PointValueCtrl.
	/// </summary>
	public class PointValueCtrl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pbValY;
		private System.Windows.Forms.PictureBox pbValX;
		private System.Windows.Forms.NumericUpDown nudValY;
		private System.Windows.Forms.NumericUpDown nudValX;
		private AllaRia.Core.Controls.LayoutPanel panelLayout;

		private System.Windows.Forms.ImageList ilImages;

		private System.ComponentModel.IContainer components;

		public class PointValueEventArgs  : EventArgs {
			public decimal X;
			public decimal Y;

			/// <summary>
			/// decimal.ToInt32 truncates toward zero, so 2.7 becomes 2, and it throws
			/// OverflowException outside the int range.
			/// </summary>
			public System.Drawing.Point Point { get { return new Point(decimal.ToInt32(X),decimal.ToInt32(Y)); } } 
			public System.Drawing.Size Size { get { return new Size(decimal.ToInt32(X),decimal.ToInt32(Y)); } } 

			public PointValueEventArgs(decimal nX,decimal nY) { 
				X  = nX;
				Y  = nY;
			}
		}
		public delegate void PointValueChangeEventHandler(object sender,PointValueEventArgs pvArgs);
		public event 	PointValueChangeEventHandler ValueChanged;
		/// <summary>
		/// Assigning NumericUpDown.Value outside Minimum..Maximum throws
		/// ArgumentOutOfRangeException, so set the limits before the value.
		/// </summary>
		public decimal X { get { return nudValX.Value; } set { nudValX.Value = value; } }
		public decimal Xinc { get { return nudValX.Increment; } set { nudValX.Increment = value; } }
		public decimal Xmax { get { return nudValX.Maximum; } set { nudValX.Maximum = value; } }
		public decimal Xmin { get { return nudValX.Minimum; } set { nudValX.Minimum = value; } }
		
		public decimal Y { get { return nudValY.Value; } set { nudValY.Value = value; } }
		public decimal Yinc { get { return nudValY.Increment; } set { nudValY.Increment = value; } }
		public decimal Ymax { get { return nudValY.Maximum; } set { nudValY.Maximum = value; } }
		public decimal Ymin { get { return nudValY.Minimum; } set { nudValY.Minimum = value; } }

		public Point ValuePoint { 
			get { return new Point(decimal.ToInt32(X),decimal.ToInt32(Y)); } 
			// X is set before Y, so ValueChanged can fire twice. The first event carries the new X
			// with the old Y.
			set {
				Point p = (Point)value;
				X = p.X;
				Y = p.Y;
			}
		}
		public Size ValueSize { 
			get { return new Size(decimal.ToInt32(X),decimal.ToInt32(Y)); } 
			set {
				Size s = value;
				X = s.Width;
				Y = s.Height;
			}
		}

		public enum ImageType { None,Custom,Dimension,Location,Roundness };
		/// <summary>
		/// Dimension is the default, so the constructor's UpdateImages call loads the first image
		/// pair.
		/// </summary>
		protected ImageType m_ImageType = ImageType.Dimension;
		public ImageType ImageLabels { 
			get { return m_ImageType; }
			set { m_ImageType = value; UpdateImages(); }
		}
		protected ImageList m_CustomImages = null;
		public ImageList CustomImages {
			get { return m_CustomImages; }
			set { m_CustomImages = value; UpdateImages(); }
		}
		protected bool m_bDoubleRow = false;
		public bool DoubleRow {
			get { return m_bDoubleRow; }
			// Setting DoubleRow recomputes the box widths immediately.
			set { m_bDoubleRow = value; OnResize(); }
		}

		public 	PointValueCtrl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// UpdateImages must follow InitializeComponent, because it reads ilImages and the
			// picture boxes created there.
			UpdateImages();


			panelLayout.PerformLayout();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PointValueCtrl));
			this.pbValY = new System.Windows.Forms.PictureBox();
			this.pbValX = new System.Windows.Forms.PictureBox();
			this.nudValY = new System.Windows.Forms.NumericUpDown();
			this.nudValX = new System.Windows.Forms.NumericUpDown();
			this.panelLayout = new AllaRia.Core.Controls.LayoutPanel(this.components);
			this.ilImages = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.nudValY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudValX)).BeginInit();
			this.panelLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// pbValY
			// 
			this.pbValY.Image = ((System.Drawing.Image)(resources.GetObject("pbValY.Image")));
			this.pbValY.Location = new System.Drawing.Point(86, 0);
			this.pbValY.Name = "pbValY";
			this.pbValY.Size = new System.Drawing.Size(20, 20);
			this.pbValY.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbValY.TabIndex = 27;
			this.pbValY.TabStop = false;
			// 
			// pbValX
			// 
			this.pbValX.Image = ((System.Drawing.Image)(resources.GetObject("pbValX.Image")));
			this.pbValX.Name = "pbValX";
			this.pbValX.Size = new System.Drawing.Size(20, 20);
			this.pbValX.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbValX.TabIndex = 26;
			this.pbValX.TabStop = false;
			// 
			// nudValY
			// 
			this.nudValY.Location = new System.Drawing.Point(111, 0);
			this.nudValY.Name = "nudValY";
			this.nudValY.Size = new System.Drawing.Size(56, 20);
			this.nudValY.TabIndex = 25;
			this.nudValY.ValueChanged += new System.EventHandler(this.nudValY_ValueChanged);
			// 
			// nudValX
			// 
			this.nudValX.Location = new System.Drawing.Point(25, 0);
			this.nudValX.Name = "nudValX";
			this.nudValX.Size = new System.Drawing.Size(56, 20);
			this.nudValX.TabIndex = 24;
			this.nudValX.ValueChanged += new System.EventHandler(this.nudValX_ValueChanged);
			// 
			// panelLayout
			// 
			this.panelLayout.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.pbValX,
            this.nudValX,
            this.pbValY,
            this.nudValY});
			this.panelLayout.LayoutBorder = new System.Drawing.Size(0, 0);
			this.panelLayout.LayoutMethod = AllaRia.Core.Controls.LayoutPanel.LayoutType.SimpleReposition;
			this.panelLayout.LayoutSpacing = new System.Drawing.Size(5, 5);
			this.panelLayout.Name = "panelLayout";
			this.panelLayout.Size = new System.Drawing.Size(168, 24);
			this.panelLayout.TabIndex = 28;
			// 
			// ilImages
			// 
			this.ilImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ilImages.ImageSize = new System.Drawing.Size(20, 20);
			this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
			this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// PointValueCtrl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.panelLayout});
			this.Name = "PointValueCtrl";
			this.Size = new System.Drawing.Size(168, 24);
			this.Resize += new System.EventHandler(this.PointValueCtrl_Resize);
			((System.ComponentModel.ISupportInitialize)(this.nudValY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudValX)).EndInit();
			this.panelLayout.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		#endregion
		#region Event Handlers

		private void nudValX_ValueChanged(object sender, System.EventArgs e)
		{
			NotifyChange();
		}

		private void nudValY_ValueChanged(object sender, System.EventArgs e)
		{
			NotifyChange();
		}
		#endregion
		#region Private Methods
		protected void NotifyChange() { 
			// Both values are read at event time, so handlers always receive the pair as it
			// currently stands.
			if (ValueChanged != null) { 
				ValueChanged(this,new PointValueEventArgs(X,Y));
			}
		}
		
		protected void UpdateImages() { 
			switch (ImageLabels) { 
				case ImageType.Custom:
					// With a single custom image, the Y label gets null and is hidden by the
					// visibility checks below.
					if (CustomImages != null && CustomImages.Images.Count > 0) { 
						pbValX.Image = CustomImages.Images[0];
						pbValY.Image = (CustomImages.Images.Count > 1)?CustomImages.Images[1]:null;
					}
					break;
				case ImageType.Dimension:
					// ilImages is read in pairs: Dimension uses indexes 0 and 1, Location 2 and 3,
					// and Roundness 4 and 5. The image stream must therefore hold at least six
					// images.
					pbValX.Image = ilImages.Images[0];
					pbValY.Image = ilImages.Images[1];
					break;
				case ImageType.Location:
					pbValX.Image = ilImages.Images[2];
					pbValY.Image = ilImages.Images[3];
					break;
				case ImageType.Roundness:
					pbValX.Image = ilImages.Images[4];
					pbValY.Image = ilImages.Images[5];
					break;
			}
			
			// None always hides both labels. Custom shows labels only when CustomImages is set,
			// and each label is also hidden when it has no image.
			bool bShowImg = (ImageLabels != ImageType.None && (ImageLabels != ImageType.Custom || CustomImages != null));
			pbValX.Visible = bShowImg && pbValX.Image != null;
			pbValY.Visible = bShowImg && pbValY.Image != null;
			OnResize();
			
		}

		protected void OnResize() {
			// calculate number width available
			int nValSpace =	ClientSize.Width - (2 * panelLayout.LayoutBorder.Width);
			if (pbValX.Visible) { nValSpace -= (pbValX.Width + panelLayout.LayoutSpacing.Width); }
			if (pbValY.Visible) { nValSpace -= (pbValY.Width + panelLayout.LayoutSpacing.Width); }
			int nNudWidth = 0;
			if (DoubleRow) {
				// In double-row mode each box gets the full row plus the Y label's slot, for
				// example 118 + 20 + 5 - 3 = 140.
				nNudWidth = nValSpace + pbValY.Width + panelLayout.LayoutSpacing.Width - 3;
			}
			else { 
				// On a single row the space is halved: 118 / 2 - 3 = 56, which matches the
				// designer's box width.
				nNudWidth = (nValSpace / 2) - 3;
			}

			nudValX.Width = nNudWidth;
			nudValY.Width = nNudWidth;

			// The layout panel is resized to fill the client area after the box widths change.
			panelLayout.Size = ClientSize;
		}
		#endregion

		private void PointValueCtrl_Resize(object sender, System.EventArgs e)
		{
			OnResize();
		}
	}
}
