/*
 * Draws a GroupBox-derived area as a rounded "cutout" shape, with an optional image and text laid
 * out inside it. Property setters store their value and either just repaint or call ReCalcAll,
 * which drops the cached shape and back brush so the next paint rebuilds them. Each paint runs in
 * a fixed order: update brushes, build the shape if missing, get the text format, compute text and
 * image rectangles, let the CutoutRenderer draw the shape, optionally clip to the inner region,
 * then draw the image and text. Resize and system colour changes also go through ReCalcAll.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AllaRia.Core.Graphix;

namespace AllaRia.Core.Controls
{
	/// <summary>
	/// Summary description for CutoutArea.
	/// </summary>
	public class CutoutArea : System.Windows.Forms.GroupBox
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Cached StringFormat built by GetTextFormat; setting ImageAlign clears it so the next
		/// paint builds a new one.
		/// </summary>
		protected System.Drawing.StringFormat _formatText;
		protected System.Drawing.Brush	_backBrush;
		protected System.Drawing.Brush	_disabledTextBrush;
		/// <summary>
		/// Cached outline of the cutout, also handed to the renderer; null means it is rebuilt on
		/// the next paint from the current client rectangle.
		/// </summary>
		private System.Drawing.Drawing2D.GraphicsPath	_cutoutShape;
		private System.Drawing.Size _imageMargin = new Size(0, 0);
		private System.Drawing.Size _textMargin = new Size(0, 0);
		private float			_cutoutTopLeft = 30f;
		private float			_cutoutTopRight = 30f;
		private float			_cutoutBotLeft = 30f;
		private float			_cutoutBotRight = 30f;
		private System.Drawing.Drawing2D.SmoothingMode _smoothing = SmoothingMode.AntiAlias;
		private int				_cutoutDepth = 4;
		/// <summary>
		/// Inner padding used to place text and image; ReCalcAll resets it to CutoutDepth + 3, so
		/// the default depth of 4 gives this starting value of 7.
		/// </summary>
		private int				_margin = 7;
		private Image			_image;
		private ContentAlignment _imageAlign = ContentAlignment.MiddleCenter;
		private ContentAlignment _textAlign = ContentAlignment.MiddleCenter;
		private bool			 _drawClipped = true;

		/// <summary>
		/// Text alignment the cached _formatText was built for; GetTextFormat compares against it
		/// to decide whether to rebuild.
		/// </summary>
		protected ContentAlignment _lastAlignment = ContentAlignment.MiddleCenter;
		protected CutoutRenderer  _cutoutRender = new CutoutRenderer();

		#region Public Properties
		[Category("Extended"), Description("Determines the offset amount between images and button edges")]
		public Size ImageOffset
		{
			get { return _imageMargin; }
			set	{ _imageMargin = value; this.Invalidate(); }
		}
		[Category("Extended"), Description("Determines the offset amount between text and images")]
		public Size TextOffset
		{
			get { return _textMargin; }
			set	{ _textMargin = value; this.Invalidate(); }
		}

		[Category("Extended"), Description("The top-left edge radius used for rounded corners in the cutout"), DefaultValue(30f)]
		public float RadiusTopLeft
		{
			get	{ return _cutoutTopLeft; }
			// The corner radii, depth, smoothing, image, text and text alignment setters call
			// ReCalcAll because they change the shape or layout, while colour, offset and clipping
			// setters only invalidate.
			set {_cutoutTopLeft = value; ReCalcAll();}
		}

		[Category("Extended"), Description("The top-right edge radius used for rounded corners in the cutout"), DefaultValue(30f)]
		public float RadiusTopRight
		{
			get { return _cutoutTopRight; }
			set {_cutoutTopRight = value; ReCalcAll();}
		}

		[Category("Extended"), Description("The bottom-left edge radius used for rounded corners in the cutout"), DefaultValue(30f)]
		public float RadiusBottomLeft
		{
			get {return _cutoutBotLeft;}
			set {_cutoutBotLeft = value; ReCalcAll();}
		}

		[Category("Extended"), Description("The bottom-right edge radius used for rounded corners in the cutout"), DefaultValue(30f)]
		public float RadiusBottomRight
		{
			get { return _cutoutBotRight; }
			set {_cutoutBotRight = value; ReCalcAll();}
		}

		[Category("Extended"), Description("Smoothing mode used to draw the button"), DefaultValue(SmoothingMode.AntiAlias)]
		public System.Drawing.Drawing2D.SmoothingMode SmoothingMode
		{
			get { return _smoothing; }
			set {_smoothing = value; ReCalcAll();}
		}

		[Category("Extended"), Description("Depth of the cutout"), DefaultValue(4)]
		public int		 CutoutDepth
		{
			get { return _cutoutDepth; }
			set {_cutoutDepth = value; ReCalcAll();}
		}

		//  for the cutout: The color that will be on the top and bottom dark areas of the cutout
		[Category("Extended"), Description("The color used for dark hilights")]
		public Color HilightDark
		{
			get { return _cutoutRender.HilightDark; }
			set	{ _cutoutRender.HilightDark = value; Invalidate(); }
		}

		//  for the cutout: The color that will be on the top and bottom light areas of the cutout
		[Category("Extended"), Description("The color used for bright hilights")]
		public Color HilightBright
		{
			get { return _cutoutRender.HilightBright; }
			set	{ _cutoutRender.HilightBright = value; Invalidate(); }
		}

		[Category("Extended"), Description("Image to display")]
		public Image Image
		{
			get { return _image; }
			set	{ _image = value; ReCalcAll(); }
		}

		[Category("Extended"), Description("Alignment of the Image"), DefaultValue(ContentAlignment.MiddleCenter)]
		public ContentAlignment	ImageAlign
		{
			get { return _imageAlign; }
			set	{ _imageAlign = value; _formatText = null; ReCalcAll(); }
		}

		[Category("Extended"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Text to display")]
		public override string Text
		{
			get	{return base.Text;}
			set {
				base.Text = value;
				ReCalcAll();
			}
		}

		[Category("Extended"), Description("Alignment of the Text"), DefaultValue(ContentAlignment.MiddleCenter)]
		public ContentAlignment	TextAlign
		{
			get {return _textAlign;}
			set	{_textAlign = value; ReCalcAll();}
		}

		[Category("Extended"), Description("Whether or not the image and text are clipped by the defined edges"), DefaultValue(true)]
		public bool DrawClipped
		{
			get { return _drawClipped; }
			set	{ _drawClipped = value; Invalidate(); }
		}
		#endregion

		/// <summary>
		/// Creates a new CutoutArea with defaults values.
		/// </summary>
		public CutoutArea()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// UserPaint with AllPaintingInWmPaint and DoubleBuffer routes all drawing through
			// OnPaint, and ResizeRedraw repaints on every size change.
			// SupportsTransparentBackColor must be set before the transparent BackColor below,
			// which WinForms otherwise rejects.
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint |
				     ControlStyles.UserPaint | ControlStyles.DoubleBuffer |
					 ControlStyles.SupportsTransparentBackColor, true);

			BackColor = Color.Transparent;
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
		private void InitializeComponent()
		{
			this.SystemColorsChanged += new System.EventHandler(this.CutoutArea_SystemColorsChanged);
			this.Resize += new System.EventHandler(this.CutoutArea_Resize);

		}
		#endregion
		
		#region Base Paint / Resize methods
		/// <summary>
		/// Replaces the base GroupBox painting entirely, so no group box frame or caption is drawn.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			PaintCutout(e.Graphics);
		}

		#endregion
		
		#region General Drawing methods
		/// <summary>
		/// Converts the TextAlign member into a StringFormat object.  the _lastAlignment optimization is done
		/// to avoid unnecessary creation of string formats when they aren't needed.
		/// </summary>
		protected StringFormat GetTextFormat()
		{
			// The cached format is reused until TextAlign or ImageAlign changes. The null check covers the first
			// call, when the last alignment already equals the MiddleCenter default.
			if( TextAlign == _lastAlignment && _formatText != null)
				return _formatText;

			// Starts every rebuild from centre/centre, so MiddleCenter and any value not listed in
			// the switch keep both axes centred. Top maps to Near and Bottom to Far for
			// LineAlignment; Left maps to Near and Right to Far for Alignment.
			_lastAlignment = TextAlign;

			_formatText = new StringFormat();
			_formatText.Alignment = StringAlignment.Center;///default to center
			_formatText.LineAlignment = StringAlignment.Center;

			switch(TextAlign)
			{
				case ContentAlignment.BottomCenter:
					_formatText.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.BottomLeft:
					_formatText.Alignment	= StringAlignment.Near;
					_formatText.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.BottomRight:
					_formatText.Alignment =  StringAlignment.Far;
					_formatText.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.MiddleLeft:
					_formatText.Alignment = StringAlignment.Near;
					break;
				case ContentAlignment.MiddleRight:
					_formatText.Alignment =  StringAlignment.Far;
					break;
				case ContentAlignment.TopCenter:
					_formatText.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopLeft:
					_formatText.Alignment = StringAlignment.Near;
					_formatText.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopRight:
					_formatText.Alignment =  StringAlignment.Far;
					_formatText.LineAlignment = StringAlignment.Near;
					break;
			}
			
			return _formatText;
		}

		/// <summary>
		/// Calculates the image rectangle determined by the renderer's current size and the current image
		/// alignment / offset settings.
		/// </summary>
		/// <returns></returns>
		protected Rectangle CalcImageRect()
		{
			//  adjust by the image size to center it
			int nX = (this.Width-Image.Width - CutoutDepth)/2 + ImageOffset.Width;
			// The centred position is the starting point for every alignment. For example, with a
			// 100x60 control, a 16x16 image, depth 4 and zero offset, nX = (100-16-4)/2 = 40 and
			// nY = (60-16)/2 = 22. The switch then replaces one or both coordinates; for
			// MiddleLeft, nImageX becomes 0 + 7 = 7.
			int nY = (this.Height-Image.Height)/2 + ImageOffset.Height;

			int nImageX = nX;
			int nImageY = nY;

			// Reads Image.Width and Image.Height without a null check, so callers call this only
			// when Image is set. In the TopLeft case it also writes to _formatText, which
			// PaintCutout has already created through GetTextFormat.
			switch(ImageAlign)
			{
				case ContentAlignment.BottomCenter:
					nImageY = this.Height - Image.Height - ImageOffset.Height - _margin;
					break;
				case ContentAlignment.BottomLeft:
					nImageX = ImageOffset.Width;
					nImageY = this.Height - Image.Height - ImageOffset.Height - _margin;;
					break;
				case ContentAlignment.BottomRight:
					nImageX = this.Width - Image.Width - ImageOffset.Width;
					nImageY = this.Height - Image.Height - ImageOffset.Height - _margin;
					break;
				
				case ContentAlignment.MiddleLeft:
					nImageX = ImageOffset.Width + _margin;
					break;

				case ContentAlignment.MiddleRight:
					nImageX = this.Width - Image.Width - ImageOffset.Width - _margin;
					break;

				case ContentAlignment.TopCenter:
					nImageY = ImageOffset.Height + _margin;
					break;

				case ContentAlignment.TopLeft:
					nImageX = ImageOffset.Width + _margin;
					_formatText.Alignment = StringAlignment.Near;
					nImageY = ImageOffset.Height + _margin;
					break;
				case ContentAlignment.TopRight:
					nImageX = this.Width - Image.Width - ImageOffset.Width - _margin;
					nImageY = ImageOffset.Height + _margin;
					break;

				default:
					nImageX += ImageOffset.Width;
					nImageY += ImageOffset.Height;
					break;
			}
			
			return new Rectangle(nImageX, nImageY, Image.Width, Image.Height);
		}

		/// <summary>
		/// Calculates the rectangle within which the text may be drawn.  
		/// </summary>
		/// <returns></returns>
		protected Rectangle GetPaintRect()
		{
			return ClientRectangle;
		}
		protected Rectangle CalcTextRect()
		{
			Rectangle rectText = GetPaintRect();

			// Shrinks the paint area by the margin on every side. For example, a 100x60 client
			// area with margin 7 becomes (7, 7, 86, 46).
			rectText.Inflate(-_margin, -_margin);

			if(Image == null)
				return new Rectangle(rectText.Left + TextOffset.Width, rectText.Top + TextOffset.Height,
					rectText.Width - TextOffset.Width, rectText.Height - TextOffset.Height);

			// For left-aligned images, the text starts after the image's right edge plus
			// TextOffset. Continuing the example, an image at x 7 with width 16 ends at 23, giving
			// text x 23 and width 86 - 23 = 63. Centre alignments leave the inset rectangle
			// unchanged, so text and image can overlap.
			Rectangle rectImage = CalcImageRect();
			//  depending on the image alignment, we'll adjust the text rectangle
			switch(ImageAlign)
			{
				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:
					rectText = new Rectangle(rectImage.Right + TextOffset.Width, rectText.Top + TextOffset.Height, 
						rectText.Width - (rectImage.Right + TextOffset.Width), rectText.Height - TextOffset.Height);
					break;
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					rectText = new Rectangle(rectText.Left, rectText.Top + TextOffset.Height, rectImage.Left - rectText.Left - TextOffset.Width, 
						rectText.Height - TextOffset.Height);
					break;
			}
			
			return rectText;
		}
		#endregion
		
		#region Methods related to drawing the background / text / images
		protected virtual void UpdateBrushes()
		{
			
			// Brushes are created lazily. ReCalcAll nulls _backBrush so it picks up a new
			// BackColor, while _disabledTextBrush is built once and kept.
			if(_backBrush == null)
				_backBrush = new SolidBrush(BackColor);

			if(_disabledTextBrush == null)
				_disabledTextBrush = new SolidBrush(SystemColors.GrayText);
		}

		protected void ReCalcAll()
		{
			//  as good a guess as we can make..
			_margin = CutoutDepth + 3;

			// Clearing these fields is what makes the next PaintCutout rebuild the back brush and
			// the cutout shape at the current size.
			_backBrush = null;
			_cutoutShape = null;

			this.Invalidate();
		}

		private void CalcCutouts(Rectangle rect)
		{
			if(_cutoutShape == null)
			{
				// Removes the depth from the bottom before building the path, so the copy that
				// GetInternalClip shifts down by CutoutDepth still ends inside the client area.
				rect.Height -= CutoutDepth;

				_cutoutShape = GenerateCutoutShape(rect);
				_cutoutRender.Path = _cutoutShape;
			}
		}

		protected virtual GraphicsPath GenerateCutoutShape(Rectangle bounds)
		{
			return GraphicOps.CalcRoundRect(bounds, RadiusTopLeft, RadiusTopRight, RadiusBottomRight, RadiusBottomLeft);
		}

		private Region GetInternalClip()
		{
			// The clip is the overlap of the shape with itself moved down by CutoutDepth, which
			// trims the depth from the top edge of the inner area. The shifted copy is disposed
			// here, and the caller owns the returned region.
			Region r = new Region(_cutoutShape);
			r.Translate(0, CutoutDepth);
			Region reg = new Region(_cutoutShape);
			reg.Intersect(r);
			r.Dispose();
			return reg;
		}

		protected virtual void PaintCutout(Graphics g)
		{
			UpdateBrushes();

			g.SmoothingMode = _smoothing;
			Rectangle rectPaint = GetPaintRect();
			// Must run before GetTextFormat and CalcTextRect, and GetTextFormat must run before
			// CalcImageRect, because the image calculation can write to _formatText.
			CalcCutouts(rectPaint);

			//if we're zero size..bail..
			if(_cutoutShape == null)
				return;

			StringFormat strFmt = GetTextFormat();
			Rectangle    rectText = CalcTextRect();

			Brush textBrush = new SolidBrush(ForeColor);

			if(this.Enabled)
			{
				// The renderer draws before the clip is set, so only the image and text are
				// limited to the inner region.
				_cutoutRender.Draw(g);

				// The clip is set only when DrawClipped is true and stays on the Graphics for the
				// rest of this paint.
				if(DrawClipped)
					using(Region clip = GetInternalClip())
						g.Clip = clip;

				if(Image != null)
				{
					//  draw it!
					Rectangle rectImage = CalcImageRect();
					g.DrawImage(Image, rectImage, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel);
				}
    
				g.DrawString(Text, Font, textBrush, (RectangleF)rectText, strFmt);
			}
			else
			{
				// The disabled branch follows the same order but draws a greyed image and uses the
				// cached GrayText brush. The ForeColor brush is still created and disposed below.
				_cutoutRender.Draw(g);

				if(DrawClipped)
					using(Region clip = GetInternalClip())
						g.Clip = clip;
				
				//  draw the image disabled
				if(Image != null)
				{
					Rectangle rectImage = CalcImageRect();
					ControlPaint.DrawImageDisabled(g, Image, rectImage.Left, rectImage.Top, SystemColors.Control);
				}

				g.DrawString(Text, Font, _disabledTextBrush, (RectangleF)rectText, strFmt);
			}
			textBrush.Dispose();
		}
		#endregion
		
		protected void CutoutArea_Resize(object sender, System.EventArgs e)
		{
			ReCalcAll();
		}

		private void CutoutArea_SystemColorsChanged(object sender, System.EventArgs e)
		{
			ReCalcAll();
		}
	}
}
