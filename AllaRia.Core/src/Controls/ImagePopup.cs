/*
 * A borderless, top-most form shows one Panel per image in an ImageList as a grid. Each panel is
 * painted by hand with hover, pressed and selected looks, and a click is reported through
 * ImageClick with the new and previous index. Construction runs through InitPanels: it sets
 * images, columns and panel size, has BuildImages create and place the panels, then sizes the form
 * from Border, Spacing, rows and columns. Behaviour chooses between a popup that hides and raises
 * ImagePopupClosed on deactivation, Escape or a pick, and a toolbar whose panels re-flow into as
 * many columns as fit on resize.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AllaRia.Core.Graphix;

#endregion

namespace AllaRia.Core.Controls
{
	#region ImagePopup

	public class ImagePopup : Form
	{
        #region Events

        #region Local Types

		/// <summary>
		/// Carries the index just picked and the index held before the pick; both start at -1 and
		/// the constructor overwrites them.
		/// </summary>
		public class ImagePopupEventArgs : EventArgs
		{
			public		int			SelectedImage = -1;
			public		int			PreviousImage = -1;

			public ImagePopupEventArgs(int p_nImage, int p_nPreviousImage)
			{
				SelectedImage = p_nImage;
				PreviousImage = p_nPreviousImage;
			}
		}

		public delegate void ImagePopupEventHandler(object sender, ImagePopupEventArgs ilpea);
		public delegate void ImagePopupCloseEventHandler(object sender, EventArgs e);

		public enum				Behaviours
		{
			Popup,
			ToolBar
		}

		#endregion

        #region Private Members

		/// <summary>
		/// Backing delegate; the custom add and remove accessors below lock on the form instance
		/// while combining or removing handlers.
		/// </summary>
		private event ImagePopupEventHandler							m_ImageClick;
		private event ImagePopupCloseEventHandler						m_ImagePopupClosed;

		#endregion

		/// <summary>
		/// Raised from OnMouseUpPanel only when IsEnabled accepts the released panel, before the
		/// popup closes.
		/// </summary>
		public event ImagePopupEventHandler ImageClick
		{
			add	 
			{
				lock (this)
				{
					m_ImageClick += value;
				}
			}
			remove 
			{
				lock (this)
				{
					m_ImageClick -= value;
				}
			}
		}

		/// <summary>
		/// Raised by DoClose right after Hide, and only in Popup behaviour.
		/// </summary>
		public event ImagePopupCloseEventHandler ImagePopupClosed
		{
			add	 
			{
				lock (this)
				{
					m_ImagePopupClosed += value;
				}
			}
			remove 
			{
				lock (this)
				{
					m_ImagePopupClosed -= value;
				}
			}
		}

		#endregion

		#region Protected Members

		/// <summary>
		/// Created by BuildImages in image order; each panel's Tag holds its image index.
		/// </summary>
		protected	Panel[]						m_oPanels;
		protected	string[]					m_oImageNames;
		protected	ImageList					m_ilImages;
		protected	ImageList					m_ilHiImages;
		/// <summary>
		/// Current selection; in Popup mode DrawPanel gives this panel a HotTrack border and
		/// prefers the highlight image for it.
		/// </summary>
		protected	int							m_nImageIndex;
		protected	int							m_nMaxPanels;
		/// <summary>
		/// Sized 5x5 at -10,-10 so it sits outside the client area; as the form's CancelButton it
		/// lets Escape close the popup.
		/// </summary>
		private		Button						cancelButton = new Button();
		protected	Size						m_szPanel = new Size(12, 12);
		protected	int							m_nSpacing = 2;
		protected	int							m_nBorder = 5;
		protected	int							m_nNumColumns = 4;
		protected	Behaviours					m_eBehaviour;
		private		ToolTip						m_ToolTip = new ToolTip();

		#endregion

		#region Properties

		protected	Panel[]	Panels
		{
			get {return m_oPanels;}
		}

		public		string[] ImageNames
		{
			set {m_oImageNames = value;}
			get {return m_oImageNames;}
		}

		/// <summary>
		/// A non-null list also sets PanelSize to its ImageSize; a null list leaves PanelSize
		/// unchanged.
		/// </summary>
		public		ImageList ImageList
		{
			set 
			{
				m_ilImages = value;

				if (m_ilImages != null)
					PanelSize = m_ilImages.ImageSize;
			}
			get {return m_ilImages;}
		}

		public		ImageList HilightImageList
		{
			set {m_ilHiImages = value;}
			get {return m_ilHiImages;}
		}

		public		int ImageIndex
		{
			set {m_nImageIndex = value;}
			get {return m_nImageIndex;}
		}

		public		Size PanelSize
		{
			set {m_szPanel = value;}
			get {return m_szPanel;}
		}

		public		int Spacing
		{
			set {m_nSpacing = value;}
			get {return m_nSpacing;}
		}

		public		int Border
		{
			set {m_nBorder = value;}
			get {return m_nBorder;}
		}

		/// <summary>
		/// BuildImages overwrites this with the image count, so a value set earlier is replaced.
		/// </summary>
		public		int NumberOfPanels
		{
			set {m_nMaxPanels = value;}
			get {return m_nMaxPanels;}
		}

		/// <summary>
		/// Re-flows existing panels at once but does not resize the form.
		/// </summary>
		public		int NumberOfColumns
		{
			set 
			{
				m_nNumColumns = value;
				RecalcPanelPositions();
			}
			get {return m_nNumColumns;}
		}

		/// <summary>
		/// Ceiling of panels over columns: 10 panels in 4 columns gives 10/4=2, and 2*4&lt;10
		/// raises it to 3. Zero columns throws DivideByZeroException.
		/// </summary>
		public		int NumberOfRows
		{
			get 
			{
				int		nRows;

				nRows = NumberOfPanels / NumberOfColumns;

				if (nRows * NumberOfColumns < NumberOfPanels)
					nRows++;

				return nRows;
			}
		}

		public		Behaviours Behaviour
		{
			// OnBehaviourChange swaps the border style, adds or removes the cancel button and
			// re-flows panels.
			set {m_eBehaviour = value;OnBehaviourChange();}
			get {return m_eBehaviour;}
		}

		#endregion

		#region Constructors

		protected ImagePopup() {}

		/// <summary>
		/// Panel size follows the list's ImageSize, or the 12x12 default when the list is null.
		/// </summary>
		public ImagePopup(int x, int y, 
						  ImageList p_ilImages, int nNumColumns)
		{
			InitPanels(x, y, p_ilImages, nNumColumns, p_ilImages != null ? p_ilImages.ImageSize : PanelSize);
		}

		public ImagePopup(int x, int y, 
						  ImageList p_ilImages, int nNumColumns, System.Drawing.Size szPanels)
		{
			InitPanels(x, y, p_ilImages, nNumColumns, szPanels);
		}

		#endregion

        #region Methods

		/// <summary>
		/// Order matters: setting ImageList first changes PanelSize, and the explicit size then
		/// overrides it before BuildImages lays panels out with it.
		/// </summary>
		protected void InitPanels(int x, int y, 
									ImageList p_ilImages, int nNumColumns, System.Drawing.Size szPanels)
		{
			InitializeComponent();
			ImageList = p_ilImages;
			m_nNumColumns = nNumColumns;
			PanelSize = szPanels;
			BuildImages();
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			MinimizeBox = MaximizeBox = ControlBox = false;
			ShowInTaskbar = false;
			CenterToScreen();
			Update();
			Location = new Point(x, y);
			
			// With 4 columns, 16px panels, spacing 2 and border 5, width is 10+4*18=82; 3 rows
			// give height 10+3*18-2=62, dropping one spacing.
			int nWidth = 2 * Border + NumberOfColumns * (PanelSize.Width + Spacing);
			int nHeight = 2 * Border + NumberOfRows * (PanelSize.Height + Spacing) - Spacing;
			Size szPopup = new Size(nWidth, nHeight);
			this.Size = szPopup;
			TopMost = true;
			cancelButton.Size = new Size(5, 5);
			cancelButton.Location = new Point(-10, -10);
			cancelButton.Click += new EventHandler(cancelButton_Click);
			Controls.Add(cancelButton);
			cancelButton.TabIndex = 0;
			cancelButton.DialogResult = DialogResult.Cancel;
			CancelButton = cancelButton;
		}

		protected void OnBehaviourChange()
		{
			if (Behaviour == Behaviours.ToolBar)
			{
				FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
				Controls.Remove(cancelButton);
			}
			else
			{
				FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
				Controls.Add(cancelButton);
			}
			RecalcPanelPositions();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics	g = e.Graphics;

			// In Popup mode the whole client area is painted as a raised button face behind the
			// panels.
			if (Behaviour != Behaviours.ToolBar)
				System.Windows.Forms.ControlPaint.DrawButton(g, this.ClientRectangle, System.Windows.Forms.ButtonState.Normal);
		}

		/// <summary>
		/// Earlier panels are removed from Controls first; with a null ImageList it returns and no
		/// new panels are added.
		/// </summary>
		protected virtual void BuildImages()
		{
			int				nWidth, nHeight, nSpacing, nBorder;
			int				nx, ny, I;

			nWidth = PanelSize.Width;
			nHeight = PanelSize.Height;
			nSpacing = Spacing;
			nBorder = Border;
			ny = nBorder;
			nx = nBorder;
			Cursor = Cursors.WaitCursor;

			if (m_oPanels != null)
				foreach (Panel oPanel in m_oPanels)
					Controls.Remove(oPanel);

			if (ImageList == null)
				return;

			NumberOfPanels = ImageList.Images.Count;
			m_oPanels = new Panel[NumberOfPanels];

			for (I = 0; I < NumberOfPanels; I++)
			{
				m_oPanels[I] = new Panel();
				m_oPanels[I].Height = nHeight;
				m_oPanels[I].Width = nWidth;
				m_oPanels[I].Location = new System.Drawing.Point(nx, ny);
				SetPanelImage(m_oPanels[I], I);
				Controls.Add(m_oPanels[I]);
				
				// With 4 columns of width 16 and spacing 2 the limit is 3*18=54; x runs 5, 23, 41,
				// 59, and at 59 it wraps to Border and moves down a row, giving four per row.
				if (nx < (m_nNumColumns - 1) * (nWidth + nSpacing))
					nx += nWidth + nSpacing;
				else
				{
					nx = nBorder;
					ny += nHeight + nSpacing;
				}

				m_oPanels[I].MouseEnter += new EventHandler(OnMouseEnterPanel);
				m_oPanels[I].MouseLeave += new EventHandler(OnMouseLeavePanel);
				m_oPanels[I].MouseDown += new MouseEventHandler(OnMouseDownPanel);
				m_oPanels[I].MouseUp += new MouseEventHandler(OnMouseUpPanel);
				m_oPanels[I].Paint += new PaintEventHandler(OnPanelPaint);
			}

			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Visits Controls in collection order with the same stepping as BuildImages; non-Panel
		/// controls such as the cancel button are skipped and take no slot.
		/// </summary>
		protected void RecalcPanelPositions()
		{
			SuspendLayout();
			int				nx, ny, nWidth, nHeight, nSpacing;
			Panel			oPanel;

			nx = Border;
			ny = Border;
			nWidth = PanelSize.Width;
			nHeight = PanelSize.Height;
			nSpacing = Spacing;

			foreach (Control oControl in Controls)
			{
				if (oControl is Panel)
				{
					oPanel = (Panel) oControl;
					oPanel.Location = new Point(nx, ny);

					if (nx < (m_nNumColumns - 1) * (nWidth + nSpacing))
						nx += nWidth + nSpacing;
					else
					{
						nx = Border;
						ny += nHeight + nSpacing;
					}
				}
			}
			ResumeLayout(true);
			Update();
		}

		/// <summary>
		/// OnMouseUpPanel and DrawPanel read the Tag back as an int; a tooltip is set only when
		/// ImageNames has an entry at that index.
		/// </summary>
		protected void SetPanelImage(Panel p_oPan, int p_nIndex)
		{
			p_oPan.Tag = p_nIndex;

			if (ImageNames != null && (ImageNames.Length > p_nIndex))
				m_ToolTip.SetToolTip(p_oPan, ImageNames[p_nIndex]);
		}

		protected void DoClose()
		{
			// In ToolBar mode closing does nothing, so the toolbar stays visible after
			// deactivation, Escape or a pick.
			if (Behaviour == Behaviours.Popup)
			{
				Hide();

				if (m_ImagePopupClosed != null)
					m_ImagePopupClosed(this, new EventArgs());
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			DoClose();
		}

		private void OnMouseEnterPanel(object sender, EventArgs e)
		{
			DrawPanel(sender, RenderHint.Hover);
		}

		private void OnMouseLeavePanel(object sender, EventArgs e)
		{
			DrawPanel(sender, RenderHint.Normal);
		}

		private void OnMouseDownPanel(object sender, MouseEventArgs e)
		{
			DrawPanel(sender, RenderHint.Pressed);
		}

		/// <summary>
		/// Redraws as hovered; then, if enabled, stores the new index, raises ImageClick with new
		/// and previous indices, sets DialogResult to OK and closes.
		/// </summary>
		private void OnMouseUpPanel(object sender, MouseEventArgs e)
		{
			Panel		oPanel = (Panel) sender;
			int			nPreviousIndex = m_nImageIndex;

			DrawPanel(sender, RenderHint.Hover);

			if (IsEnabled((Panel) sender))
			{
				m_nImageIndex = (int) oPanel.Tag;

				if (m_ImageClick != null)
					m_ImageClick(this, new ImagePopupEventArgs(m_nImageIndex, nPreviousIndex));

				DialogResult = DialogResult.OK;
				DoClose();
			}
		}

		/// <summary>
		/// Picks pens and background from mode and state, clears the panel, draws the centred
		/// image, then draws the border.
		/// </summary>
		protected virtual void DrawPanel(object sender, RenderHint p_State)
		{
			Panel			oPanel = (Panel) sender;
			Graphics		g = oPanel.CreateGraphics();
			bool			bEnabled = IsEnabled(oPanel);
			Pen				hiPen, loPen;
			Brush			oBrush = SystemBrushes.Control;
			System.Drawing.Rectangle		szPanel = oPanel.ClientRectangle;
			int				nIndex = (int) oPanel.Tag;

			// Toolbar: disabled or Normal panels get ControlDark pens; Hover and Pressed get
			// Highlight, and Pressed also darkens the background.
			if (Behaviour == Behaviours.ToolBar)
			{
				if(!bEnabled || p_State == RenderHint.Normal)
				{
					hiPen = new Pen(SystemColors.ControlDark);
					loPen = new Pen(SystemColors.ControlDark);
				}
				else
				{
					hiPen = new Pen(SystemColors.Highlight);
					loPen = new Pen(SystemColors.Highlight);
					if (p_State != RenderHint.Hover)
						oBrush = SystemBrushes.ControlDark;
				}
			}
			else
			{
				// Popup: Hover has a light top-left and dark bottom-right edge, Pressed reverses
				// them, and the selected index overrides both with HotTrack.
				if (p_State == RenderHint.Hover)
				{
					hiPen = new Pen(SystemColors.ControlLightLight);
					loPen = new Pen(SystemColors.ControlDarkDark);
				}
				else if (p_State == RenderHint.Pressed)
				{
					hiPen = new Pen(SystemColors.ControlDarkDark);
					loPen = new Pen(SystemColors.ControlLightLight);
				}
				else
				{
					hiPen = new Pen(SystemColors.ControlDark);
					loPen = new Pen(SystemColors.ControlDark);
				}

				if (nIndex == ImageIndex)
				{
					hiPen = new Pen(SystemColors.HotTrack);
					loPen = new Pen(SystemColors.HotTrack);
				}
			}

			Point			topLeft = new Point(szPanel.Left, szPanel.Top);
			Point			topRight = new Point(szPanel.Right - 1, szPanel.Top);
			Point			botLeft = new Point(szPanel.Left, szPanel.Bottom - 1);
			Point			botRight = new Point(szPanel.Right - 1, szPanel.Bottom - 1);

			// Covering the entire panel with the background brush clears
			// whatever was drawn there before
			g.FillRectangle(oBrush, szPanel);

			// draw the image. finding the image index to use is tricky: prefer
			// the hilight image when it's available but fall back on the main
			// image when necessary. also, use the main image for current image
			// index if possible.

			ImageList		oUseList = 
				(p_State == RenderHint.Hover) ? HilightImageList : ImageList;
			
			// The selected panel uses the highlight list in every state when that list holds its
			// index.
			if (nIndex == ImageIndex && HilightImageList != null && 
				ImageIndex >= 0 && ImageIndex < HilightImageList.Images.Count)
			{
				oUseList = HilightImageList;
			}

			// Hover with no highlight list falls back to the main list.
			if (oUseList == null)
				oUseList = ImageList;

			if (oUseList != null && nIndex >= 0 && nIndex < oUseList.Images.Count)
			{
				int			nx, ny;

				// Centres the image: a 24px panel with a 16px image gives x=(24-16)/2=4. In
				// toolbar mode Normal and Pressed shift it one pixel right and down.
				nx = (PanelSize.Width - oUseList.Images[nIndex].Width)/2;
				ny = (PanelSize.Height - oUseList.Images[nIndex].Height)/2;

				if (bEnabled && Behaviour == Behaviours.ToolBar)
				{
					if (p_State == RenderHint.Normal ||
						p_State == RenderHint.Pressed)
					{
						nx++;
						ny++;
					}
				}

				DrawPanelImage(g, p_State, oPanel, oUseList.Images[nIndex], nx, ny);
			}

			// Edges are drawn only for enabled panels, and in toolbar mode only when the state is
			// not Normal.
			if (bEnabled)
			{
				if (Behaviour != Behaviours.ToolBar ||
					(Behaviour == Behaviours.ToolBar && p_State != RenderHint.Normal))
				{
					g.DrawLine(hiPen, topLeft, topRight);    // draw top edge
					g.DrawLine(hiPen, topLeft, botLeft);    // draw left edge
					g.DrawLine(loPen, topRight, botRight);    // draw right edge
					g.DrawLine(loPen, botLeft, botRight);    // draw bottom edge
				}
			}

			// The Graphics came from CreateGraphics, so it is disposed here.
			g.Dispose();
			g = null;
		}

		protected void DrawPanelImage(Graphics p_oG, 
									  RenderHint p_State, 
									  Panel p_oPanel,
									  System.Drawing.Image p_oImage, 
									  int p_nX, 
									  int p_nY)
		{
			// A disabled panel's image is greyed by ControlPaint.DrawImageDisabled against the
			// Control colour.
			if (IsEnabled(p_oPanel))
				p_oG.DrawImage(p_oImage, p_nX, p_nY);
			else
				ControlPaint.DrawImageDisabled(p_oG, p_oImage, p_nX, p_nY, SystemColors.Control);
		}

		/// <summary>
		/// The base class treats every panel as enabled; an override can grey panels out and block
		/// their picks.
		/// </summary>
		protected virtual bool IsEnabled(Panel p_oPanel)
		{
			return true;
		}

		/// <summary>
		/// Every repaint draws the Normal state, replacing any hover or pressed look.
		/// </summary>
		private void OnPanelPaint(object sender, PaintEventArgs e)
		{
			DrawPanel(sender, RenderHint.Normal);
		}

		#endregion

        #region Designer code

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(102, 92);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImagePopup";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Resize += new System.EventHandler(this.ImagePopup_Resize);
			this.Deactivate += new System.EventHandler(this.ColorPaletteDialog_Deactivate);
		}
		#endregion

        #region Other Events

		/// <summary>
		/// When the form loses activation, DoClose hides it in Popup mode.
		/// </summary>
		private void ColorPaletteDialog_Deactivate(object sender, System.EventArgs e)
		{
			DoClose();
		}

		/// <summary>
		/// Toolbar only: a client width of 100 with border 5 leaves 90; with panels of 16 and
		/// spacing 2 that is 90/18=5 columns. One more is added when the leftover minus spacing
		/// exceeds a panel's width.
		/// </summary>
		private void ImagePopup_Resize(object sender, System.EventArgs e)
		{
			System.Drawing.Size		k = ClientSize;
			int nWidth = k.Width - 2 * Border;
			int		nNumColumns;

			if (Behaviour == Behaviours.ToolBar)
			{
				nNumColumns = nWidth / (PanelSize.Width + Spacing);

				if ((nWidth - nNumColumns * (PanelSize.Width + Spacing)) - Spacing > PanelSize.Width)
					nNumColumns++;
	
				NumberOfColumns = nNumColumns;
			}
		}

		#endregion
	}

	#endregion
}
