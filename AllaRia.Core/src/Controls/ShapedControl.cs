using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AllaRia.Core.Graphix;

namespace AllaRia.Core.Controls {
  /// <summary>
  /// Class that implements shapes for WinForms controls
  /// </summary>
  [Description("Control that supports custom shape")]
  [DefaultProperty("Text")]
  [DefaultEvent("Click")]
  public class ShapedControl : UserControl {
    /// <summary>
    /// Member that tracks the shape of the control
    /// </summary>
    protected GraphicsPath _shape = null;
    /// <summary>
    /// Member that tracks the outline of the control
    /// </summary>
    protected GraphicsPath _outline = null;
    /// <summary>
    /// Member that tracks renderer
    /// </summary>
    protected object _renderer = GraphicOps.DefaultShapedRender;
    /// <summary>
    /// Member that tracks if the control changes appearance on mouseover
    /// </summary>
    private bool _hilightOnEnter = true;
    /// <summary>
    /// Member that tracks the color to use when mouse over
    /// </summary>
    private Color _hilightColor = SystemColors.ControlLight;
    /// <summary>
    /// Member that tracks the color to use for outline
    /// </summary>
    private Color _outlineColor = SystemColors.ControlDarkDark;
    /// <summary>
    /// Member that tracks the thickness of the outline
    /// </summary>
    private int _outlineThick = 1;
    /// <summary>
    /// Member that stores outline color to use during hilight
    /// </summary>
    private Color _outlineHColor = SystemColors.ControlDarkDark;
    /// <summary>
    /// Member that tracks if control is interactive
    /// </summary>
    private bool _isInteractive = false;
    /// <summary>
    /// Member that tracks image
    /// </summary>
    private Image _image = null;
    /// <summary>
    /// Member tha tracks image offset
    /// </summary>
    private Size _imageMargin = new Size(0,0);
    /// <summary>
    /// Member that tracks image alignment
    /// </summary>
    private ContentAlignment _imageAlign = ContentAlignment.MiddleCenter;
    /// <summary>
    /// Member that tracks text alignment
    /// </summary>
    private ContentAlignment _textAlign = ContentAlignment.MiddleCenter;
    /// <summary>
    /// Member that tracks text offset
    /// </summary>
    private Size _textMargin = new Size(0,0);
    /// <summary>
    /// Member that tracks smoothing mode
    /// </summary>
    private SmoothingMode _smoothing = SmoothingMode.AntiAlias;
    /// <summary>
    /// Member that tracks if the image and text are clipped by the shape
    /// </summary>
    private bool _drawClipped = true;
    /// <summary>
    /// Member that tracks the render hint used in the last render;
    /// </summary>
    protected ContentAlignment _lastAlignment = ContentAlignment.MiddleCenter;
    /// <summary>
    /// Member that tracks the render hint that should be used for painting
    /// </summary>
    protected RenderHint _currentStyle = RenderHint.Normal;
    /// <summary>
    /// Shape of the control
    /// </summary>
    [Description("Shape of the control")]
    [Browsable(false)]
    [Category("Shape")]
    public virtual GraphicsPath Shape {
      get { return _shape; }
      set {
        _shape = value;

        // recalc stuff based on new shape
        ReCalcAll();
      }
    }

    /// <summary>
    /// Outline of the control
    /// </summary>
    [Description("Outline of the control")]
    [Browsable(false)]
    [Category("Shape")]
    public virtual GraphicsPath Outline {
      // Outline falls back to Shape, so callers and the paint code always get a path whenever
      // Shape is set.
      get {
        if (_outline == null)
          return _shape;
        else
          return _outline;
      }
    }

    /// <summary>
    /// Object that knows how to render graphics to the control
    /// </summary>
    [Description("Renderer used to draw the object elements")]
    [Browsable(false)]
    [Category("Shape")]
    public virtual object Renderer {
      // Held as object because PaintControl probes it with "as" for IRenderText, IRenderImage,
      // IRenderOutline and IRenderBackground. A renderer may implement any subset, and missing
      // parts are simply not drawn.
      get { return _renderer; }
      set { 
        _renderer = value;

        // recalc stuff for new renderer
        ReCalcAll();
      }
    }
    /// <summary>
    /// Whether or not the button should hilight on mouse over
    /// </summary>
    [Description("Determines if the control will hilight during a mouseover.")]
    [Category("Behavior")]
    [DefaultValue(true)]
    public bool HilightOnEnter {
      get { return _hilightOnEnter; }
      set { _hilightOnEnter = value; }
    }
    /// <summary>
    /// Color to use for control hilight on mouse over
    /// </summary>
    [Description("The color to use for the background when hilighted")]
    [Category("Extended")]
    public Color BackHilight {
      get { return _hilightColor; }
      set { 
        _hilightColor = value;
        
        // recalc for new information
        ReCalcAll();
      }
    }
    /// <summary>
    /// Color of the control outline
    /// </summary>
    [Description("The color used to outline the control")]
    [Category("Extended")]
    public Color OutlineColor {
      get { return _outlineColor; }
      set { 
        _outlineColor = value;

        // repaint with new outline color
        Invalidate();
      }
    }
    /// <summary>
    /// Thickness of the control's outline
    /// </summary>
    [Description("The thickness of the outlines")]
    [DefaultValue(1)]
    [Category("Extended")]
    public int OutlineThickness {
      get { return _outlineThick; }
      set { 
        // Negative thicknesses clamp to 0. Every rectangle calculation halves this value with
        // integer division, so 1 and 0 give the same inset.
        _outlineThick = Math.Max(0, value);

        // recalc to account for outline change
        ReCalcAll();
      }
    }
    /// <summary>
    /// Color of the control outline when hilighted
    /// </summary>
    [Description("The color used to outline the control when hilighted")]
    [Category("Extended")]
    public Color OutlineHilightColor {
      get { return _outlineHColor; }
      set { 
        _outlineHColor = value;
        
        // repaint to account for the new outline color
        Invalidate();
      }
    }


    /// <summary>
    /// Whether or not the control responds to mouse input
    /// </summary>
    [Description("Determines if the control is interactive or simply decoration")]
    [Category("Extended")]
    [DefaultValue(false)]
    [Browsable(false)]
    public virtual bool Interactive {
      get { return _isInteractive; }
      set { _isInteractive = value; }
    }
    /// <summary>
    /// Offset for the control's image
    /// </summary>
    [Description("Determines the offset amount between images and control edges")]
    [Category("Extended")]
    public virtual Size ImageOffset {
      get { return _imageMargin; }
      set { 
        _imageMargin = value;

        // repaint by new information
        Invalidate();
      }
    }
    /// <summary>
    /// Image to display on control
    /// </summary>
    [Description("Image to display")]
    [Category("Extended")]
    public virtual Image Image {
      get { return _image; }
      set { 
        _image = value;

        // recalc for new image showing
        ReCalcAll();
      }
    }
    /// <summary>
    /// Alignment of the image to display on control
    /// </summary>
    [Description("Alignment of the Image")]
    [Category("Extended")]
    [DefaultValue(ContentAlignment.MiddleCenter)]
    public virtual ContentAlignment ImageAlign {
      get { return _imageAlign; }
      set { 
        _imageAlign = value;

        // recalc for new image position
        ReCalcAll();
      }
    }
    /// <summary>
    /// Text to display on control
    /// </summary>
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Description("Text to display")]
    [Category("Extended")]
    public override string Text {
      get { return base.Text; }
      set { 
        base.Text = value;

        // re-paint to handle new text
        ReCalcAll();
      }
    }
    /// <summary>
    /// Alignment of the text to display
    /// </summary>
    [Description("Alignment of the Text")]
    [Category("Extended")]
    [DefaultValue(ContentAlignment.MiddleCenter)]
    public virtual ContentAlignment TextAlign {
      get { return _textAlign; }
      set { 
        _textAlign = value;

        // recalc to show new text align
        ReCalcAll();
      }
    }
    /// <summary>
    /// Offset for the control's text
    /// </summary>
    [Description("Determines the offset amount between text and images")]
    [Category("Extended")]
    public virtual Size TextOffset {
      get { return _textMargin; }
      set {
        _textMargin = value;

        // repaint to handle new offset
        Invalidate();
      }
    }
    /// <summary>
    /// Smoothing mode used to draw the control
    /// </summary>
    [Description("Smoothing mode used to draw the control")]
    [Category("Extended")]
    [DefaultValue(SmoothingMode.AntiAlias)]
    public SmoothingMode SmoothingMode {
      get { return _smoothing; }
      set {
        _smoothing = value;

        // recalc for new smoothing mode
        ReCalcAll();
      }
    }
    /// <summary>
    /// Whether or not the control will draw the items clipped.
    /// </summary>
    [Description("Whether or not the image and text are clipped by the edges of the control")]
    [Category("Extended")]
    [DefaultValue(true)]
    public bool DrawClipped {
      get { return _drawClipped; }
      set { 
        _drawClipped = value;

        // repaint with new information
        Invalidate();
      }
    }

    /// <summary>
    /// Constructor that initializes the control
    /// </summary>
    public ShapedControl() {
      // The InitializeComponent() call is required for Windows Forms designer support.
      InitializeComponent();
      
      // Style flags must be set before BackColor is assigned. SupportsTransparentBackColor in
      // particular has to be on before Color.Transparent is accepted as BackColor, or Windows
      // Forms throws.
      SetStyle( ControlStyles.ResizeRedraw, true );
      SetStyle( ControlStyles.AllPaintingInWmPaint, true );
      SetStyle( ControlStyles.UserPaint, true );
      // Double buffering and all-painting-in-WM_PAINT keep the frequent Invalidate calls from
      // mouse moves from flickering.
      SetStyle( ControlStyles.DoubleBuffer, true );
      SetStyle( ControlStyles.SupportsTransparentBackColor, true );

      // Transparent by default so only the shape, not the rectangular bounds, appears to be the
      // control.
      BackColor = Color.Transparent;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if(components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
#region Windows Generated Code
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      //
      // ShapedControl
      //
      this.Name = "ShapedControl";
      this.Size = new System.Drawing.Size(75, 23);
      this.ForeColorChanged += new System.EventHandler(this.ShapedButton_ForeColorChanged);
      this.SystemColorsChanged += new System.EventHandler(this.ShapedButton_SystemColorsChanged);
      this.EnabledChanged += new System.EventHandler(this.ShapedButton_EnabledChanged);
      this.Resize += new System.EventHandler(this.ShapedButton_Resize);
      this.FontChanged += new System.EventHandler(this.ShapedButton_FontChanged);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ShapedButton_MouseUp);
      this.MouseEnter += new System.EventHandler(this.ShapedButton_MouseEnter);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ShapedButton_MouseMove);
      this.MouseLeave += new System.EventHandler(this.ShapedButton_MouseLeave);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ShapedButton_MouseDown);

    }
#endregion
    
    
    /// <summary>
    /// Paints the shaped button
    /// </summary>
    /// <param name="e">EventArgs generated by the paint event</param>
    protected override void OnPaint(PaintEventArgs e) {
      // The style is the hover, pressed or normal state left by the mouse handlers.
      PaintControl(e.Graphics, _currentStyle);
    }

    /// <summary>
    /// Determines the rectangle used to render the image to the control
    /// </summary>
    /// <returns>Rectangle in which to draw the image</returns>
    protected Rectangle CalcImageRect() {
      Rectangle rect = GetPaintRect();
      // Centred origin inside the paint rect plus the offset. With paint width 71 and an image 16
      // wide, (71-16)/2 = 27, then ImageOffset.Width is added.
      int offsetx = (((rect.Width - Image.Width) / 2) + ImageOffset.Width);
      int offsety =  (((rect.Height - Image.Height) / 2) + ImageOffset.Height);

      int x = offsetx, y = offsety;
      // Image must be non-null here because Width and Height are read unguarded. Callers check
      // Image != null first.
      switch( ImageAlign ) {
        case ContentAlignment.BottomCenter:
          x = offsetx + (OutlineThickness / 2);
          y = (rect.Height - Image.Height) - ImageOffset.Height;
          break;
        case ContentAlignment.BottomLeft:
          x = rect.Left + ImageOffset.Width + (OutlineThickness / 2);
          y = (rect.Height - Image.Height) - ImageOffset.Height;
          break;
        case ContentAlignment.BottomRight:
          x = (rect.Width - Image.Width) - ImageOffset.Width;
          y = (rect.Height - Image.Height) - ImageOffset.Height;
          break;
        case ContentAlignment.MiddleLeft:
          x = rect.Left + (OutlineThickness / 2) + ImageOffset.Width;
          y = offsety + (OutlineThickness / 2);
          break;
        case ContentAlignment.MiddleRight:
          x = (rect.Width - Image.Width) - ImageOffset.Width;
          y = offsety + (OutlineThickness / 2);
          break;
        case ContentAlignment.TopCenter:
          x = offsetx + (OutlineThickness / 2);
          y = rect.Top + ImageOffset.Height + (OutlineThickness / 2);
          break;
        case ContentAlignment.TopLeft:
          x = rect.Left + ImageOffset.Width + (OutlineThickness / 2);
          y = rect.Top + ImageOffset.Height;
          break;
        case ContentAlignment.TopRight:
          x = (rect.Width - Image.Width) - ImageOffset.Width;
          y = rect.Top + ImageOffset.Height;
          break;
        default:
          x += rect.Left;
          y += rect.Top;
          break;
      }
      return new Rectangle( x, y, Image.Width, Image.Height );
    }

    /// <summary>
    /// Returns the rectangle in which painting should occur
    /// </summary>
    public Rectangle GetPaintRect() {
      // Shrinks the client area by half the outline thickness so a pen centred on the shape edge
      // stays inside the control. With a 75x23 client area and a thickness of 4, the result is
      // (2,2,71,19). Thickness 1 divides to 0, so nothing shrinks.
      Rectangle paintRect = this.ClientRectangle;

      // adjust paint rect by the outline thickness
      paintRect.Inflate( -(OutlineThickness / 2), -(OutlineThickness / 2) );

      return paintRect;
    }

    /// <summary>
    /// Determines the rectangle used for the control's text
    /// </summary>
    /// <returns>Rectangle in which to draw the text</returns>
    protected Rectangle CalcTextRect() {
      Rectangle rect = GetPaintRect();
  
      // if there is no image, the text can span the entire control
      if (Image == null)
        return new Rectangle( rect.Left + TextOffset.Width + (OutlineThickness / 2), rect.Top + TextOffset.Height + (OutlineThickness / 2),
          rect.Width - TextOffset.Width - OutlineThickness, rect.Height - TextOffset.Height - OutlineThickness );

      // the text will not span the entire width because the image is consuming 
      // space, so we need to bound the text rect based on the alignmnets of
      // the text and image
      Rectangle imageRect = CalcImageRect();

      // Only left and right image alignments narrow the text area. Top, middle and bottom centre
      // alignments leave the text rect equal to the paint rect.
      switch( ImageAlign ) {
        case ContentAlignment.TopLeft:
        case ContentAlignment.MiddleLeft:
        case ContentAlignment.BottomLeft:
          // Text starts at the image's right edge plus the text offset and takes the remaining
          // width. For an image ending at x=20 with offset 4 in a paint rect 71 wide and thickness
          // 2, the text is 71-(20+4+1) = 46 wide.
          rect = new Rectangle(imageRect.Right + TextOffset.Width, rect.Top + TextOffset.Height + (OutlineThickness / 2), 
            rect.Width - (imageRect.Right + TextOffset.Width + (OutlineThickness / 2)), 
            rect.Height - TextOffset.Height - OutlineThickness);
          break;
        case ContentAlignment.TopRight:
        case ContentAlignment.MiddleRight:
        case ContentAlignment.BottomRight:
          // Text ends at the image's left edge, so its width is the gap between the paint rect's
          // left and the image.
          rect = new Rectangle(rect.Left + TextOffset.Width + (OutlineThickness / 2), rect.Top + TextOffset.Height + (OutlineThickness / 2), 
            imageRect.Left - rect.Left - TextOffset.Width - (OutlineThickness / 2), rect.Height - TextOffset.Height - OutlineThickness);
          break;
      }
      return rect;
    }

    /// <summary>
    /// Recalculates values needed to properly draw the control with current settings
    /// </summary>
    protected virtual void ReCalcAll() {
      // repaint on changes.
      Invalidate();
    }

    /// <summary>
    /// Calculate the shape of the control based on the limiting params
    /// </summary>
    /// <param name="rect">Rectangle bounding the shape (control bounds)</param>
    protected virtual void CalcShape(Rectangle rect) {
      // doesn't do anything by default, but overriden controls calc their shape here
    }

    /// <summary>
    /// Responsible for drawing the control
    /// </summary>
    /// <param name="g">Graphics class used to draw the control</param>
    protected virtual void PaintControl(Graphics g, RenderHint style) {
      // the actual paint rect is in the control space modified by the offset
      Rectangle paintrc = GetPaintRect();

      // setup aliasing and such
      g.SmoothingMode = _smoothing;

      // calculate the shape base on the above rectangle
      CalcShape(paintrc);

      // don't paint if shape hasn't been initialized
      if (_shape == null)
        return;

      // determine if we can render the text and such
      IRenderText textR = Renderer as IRenderText;
      // Either cast may yield null. Image and text are then skipped, but background and outline
      // are still attempted.
      IRenderImage imageR = Renderer as IRenderImage;

      // determine the paint area for the text
      Rectangle textrc = CalcTextRect();

      // save off the previous clipping rect
      System.Drawing.Region oldClip = g.Clip;

      // set the clip region based on if the shape should clip the image and text
      if (DrawClipped)
        g.Clip = new System.Drawing.Region(_shape);

      // now that things have updated (hopefully) we can paint the control
      if (Enabled) {
        // enabled and not interactive nothing changes
        if (!Interactive)
          DrawBackground( g, RenderHint.Normal, _shape );
        else
          DrawBackground( g, style, _shape );

        // perform the cool rendering if we can
        if (Image != null && imageR != null) {
          // get the rectangle for the image and perform the cool rendering
          Rectangle imagerc = CalcImageRect();
          // A new context is built per paint, carrying the current style so the image renderer can
          // vary with state.
          ImageRenderContext imageRC = new ImageRenderContext( this, g, imagerc, style );
          imageRC.SetParams( Image, ImageAlign );
          imageR.Render( imageRC );
        }

        // also basic rendering for the text
        Brush foreBrush = null;
        // Pressed text is lightened only for interactive controls. Non-interactive ones keep
        // ForeColor regardless of state.
        if (Interactive && style == RenderHint.Pressed) {
          // if the control is pressed use a LightLight brush
          foreBrush = new SolidBrush( ControlPaint.LightLight(ForeColor) );
        } else {
          // otherwise use the fore color brush
          foreBrush = new SolidBrush( ForeColor );
        }
    
        // render things using the graphics object
        if (textR != null) {
          TextRenderContext textRC = new TextRenderContext( this, g, textrc, style );
          textRC.SetParams( Text, TextAlign, Font, foreBrush );
          textR.Render( textRC );
        }
        // The brush belongs to this method and is disposed after the text renderer returns, so a
        // renderer must not keep it.
        foreBrush.Dispose();
        // DrawInternal runs while the shape clip is still active, so its drawing is confined to
        // the shape when DrawClipped is set.
        DrawInternal( g, Interactive == true ? style : RenderHint.Normal, _outline == null ? _shape : _outline );

        // restore the clipping region
        g.Clip = oldClip;

        // draw the border
        DrawOutline( g, Interactive == true ? style : RenderHint.Normal, _outline == null ? _shape : _outline );
      } else {
        // disabled
        DrawBackground( g, RenderHint.Normal, _shape );
    
        // Disabled controls still draw the image through the same renderer. Only the text colour
        // changes to GrayText.
        if (Image != null && imageR != null) {
          // get the rectangle for the image and perform the cool rendering
          Rectangle imagerc = CalcImageRect();
          ImageRenderContext imageRC = new ImageRenderContext( this, g, imagerc, style );
          imageRC.SetParams( Image, ImageAlign );
          imageR.Render( imageRC );
        }

        // draw the text
        Brush foreBrush = new SolidBrush(SystemColors.GrayText);
      
        if (textR != null) {
          // use the GrayText from SystemColors
          TextRenderContext textRC = new TextRenderContext( this, g, textrc, style );
          textRC.SetParams( Text, TextAlign, Font, foreBrush );
          textR.Render( textRC );
        }
        foreBrush.Dispose();

        // In the disabled branch the style is passed unchanged, unlike the enabled branch, which
        // forces Normal for non-interactive controls.
        DrawInternal( g, style, _outline == null ? _shape : _outline );

        // restore the clipping region
        g.Clip = oldClip;

        // draw the border
        DrawOutline( g, style, _outline == null ? _shape : _outline );
      }
    }

    /// <summary>
    /// Draws the internal elements of the control based on style
    /// </summary>
    protected virtual void DrawInternal(Graphics g,  RenderHint style, GraphicsPath outline) {
      // nothing by default
    }

    /// <summary>
    /// Draws the outline of the control based on style
    /// </summary>
    protected virtual void DrawOutline(Graphics g, RenderHint style, GraphicsPath outline) {
      IRenderOutline outliner = Renderer as IRenderOutline;

      if (outliner == null)
        return;

      // The outline renderer gets an empty rectangle, so it must take its geometry from the
      // control rather than the context bounds.
      OutlineRenderContext rc = new OutlineRenderContext( this, g, Rectangle.Empty, style );

      // create the pen
      rc.Pen = CreatePen( style );
      outliner.Render( rc );
      // The pen is disposed right after rendering, so the renderer must not hold on to it.
      rc.Pen.Dispose();
    }

    /// <summary>
    /// Draws the background of the control based on the style
    /// </summary>
    protected virtual void DrawBackground(Graphics g, RenderHint style, GraphicsPath shape) {
      IRenderBackground background = Renderer as IRenderBackground;

      if (background == null)
        return;

      // The background context gets the full client rectangle, not the paint rect inset by the
      // outline.
      BackRenderContext rc = new BackRenderContext( this, g, ClientRectangle, style );

      // create the brush
      rc.Brush = CreateBrush( style );
      background.Render( rc );
      // The brush from CreateBrush is owned and disposed here. Overrides must return a fresh brush
      // each call.
      rc.Brush.Dispose();
    }

    /// <summary>
    /// Creates the brush to use for the background
    /// </summary>
    protected virtual Brush CreateBrush( RenderHint style ) {
      // Hover has no brush of its own and falls through to BackColor like Normal.
      Brush back = null;

      // create back brush based on style.
      switch( style ) {
        case RenderHint.Hilight:
          // othrwise use a lighter color
          back = new SolidBrush( BackHilight );
          break;
        case RenderHint.Pressed:
          // use a light color for the background
          back = new SolidBrush( ControlPaint.Light( ForeColor ) );
          break;
        case RenderHint.Hover:
        default:
          // default, normal style is backcolor
          back = new SolidBrush( BackColor );
          break;
      }

      return back;
    }

    /// <summary>
    /// Creates the pen to use for the shape
    /// </summary>
    protected virtual Pen CreatePen( RenderHint style ) {
      Color outcolor = Color.Empty;

      // painting style determines the type of pen we use
      switch( style ) {
        case RenderHint.Hilight:
        case RenderHint.Pressed:
          outcolor = OutlineHilightColor;
          break;
        case RenderHint.Hover:
        default:
          outcolor = OutlineColor;
          break;
      }

      // A thickness of 0 yields a GDI+ pen of width 0, which still draws a one-pixel line.
      return new Pen( outcolor, OutlineThickness );
    }
    
    /// <summary>
    /// Responsible for redrawing the control on mouse enter
    /// </summary>
    private void ShapedButton_MouseEnter(object sender, System.EventArgs e) {
    }

    /// <summary>
    /// Responsible for redrawing the control
    /// </summary>
    private void ShapedButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
      // No hit testing is possible without a shape, so mouse states never change until one is set.
      if (_shape == null)
        return;

      // only redraw if the mouse is inside of the control area
      if (HilightOnEnter) {
        Graphics g = this.CreateGraphics();
        // The hit test uses the shape path in client coordinates, so hilighting follows the shape
        // rather than the rectangular bounds.
        bool bRedraw = _shape.IsVisible( e.X, e.Y, g );
        // Any non-hilight state, including Pressed, switches to Hilight when the mouse moves
        // inside the shape. Moving outside resets only a Hilight state back to Normal.
        if (_currentStyle != RenderHint.Hilight && bRedraw != false) {
          // the mouse is inside the shape so hilight the control
          _currentStyle = RenderHint.Hilight;
          Invalidate();
        } else if (_currentStyle == RenderHint.Hilight && bRedraw == false) {
          // the mouse left the shape so redraw the control normally
          _currentStyle = RenderHint.Normal;
          Invalidate();
        }
        g.Dispose();
      }
    }

    /// <summary>
    /// Responds to mouse down on the control and repaints it
    /// </summary>
    private void ShapedButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      if (_shape == null)
        return;

      // A press outside the shape but inside the bounds leaves the state unchanged.
      Graphics g =  this.CreateGraphics();

      // if(they pressed down inside shape, repaint with pressed mode
      if (_shape.IsVisible( e.X, e.Y, g )) {
        _currentStyle = RenderHint.Pressed;
        Invalidate();
      }
      g = null;
    }

    /// <summary>
    /// Responds to click on the control and repaints it
    /// </summary>
    protected override void OnClick(EventArgs args) {
      // no button
      if (_shape == null)
        return;

      // change the state to be normal again and redraw
      _currentStyle = RenderHint.Normal;
      // The state is reset before the hit test so the pressed look clears even when the click
      // falls outside the shape.
      Invalidate();

      // call default onclick if mouse in region
      Graphics g = CreateGraphics();
      // EventArgs carries no position, so the current cursor position is converted to client
      // coordinates. Click is raised only when it lies inside the shape.
      if (_shape.IsVisible( this.PointToClient( Control.MousePosition ), g ))
        base.OnClick(args);
      g = null;
    }

    /// <summary>
    /// Responds to doubleclick by performing the same actions as a single click
    /// </summary>
    protected override void OnDoubleClick(EventArgs args) {
      // no button
      if (_shape == null)
        return;

      Graphics g = CreateGraphics();
      // Double clicks outside the shape are swallowed the same way as single clicks.
      if (_shape.IsVisible( this.PointToClient( Control.MousePosition ), g ))
        base.OnDoubleClick(args);
      g = null;
    }

    /// <summary>
    /// Responds to the mouse up event by returning the mouse state to normal
    /// </summary>
    private void ShapedButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
      if (_shape == null)
        return;

      Graphics g = this.CreateGraphics();
      // return the state to normal if still in shape
      if (_shape.IsVisible( this.PointToClient( Control.MousePosition ), g )) {
        // Releasing inside the shape goes to Hilight, not Normal, because the cursor is still over
        // the control.
        _currentStyle = RenderHint.Hilight;
        Invalidate();
      }
      g = null;
    }

    /// <summary>
    /// Responds to a mouseout by redrawing as normal
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ShapedButton_MouseLeave(object sender, System.EventArgs e) {
      // The state is always reset on leave, but it is repainted only for interactive controls,
      // since others paint Normal anyway.
      if (_currentStyle != RenderHint.Normal) {
        _currentStyle = RenderHint.Normal;
        if (Interactive)
          Invalidate();
      }
    }

    /// <summary>
    /// Responds to the resizing of the control
    /// </summary>
    private void ShapedButton_Resize(object sender, System.EventArgs e) {
      // Resize, enable, font and colour changes all go through ReCalcAll so subclasses overriding
      // it see every geometry or appearance change.
      ReCalcAll();
    }

    /// <summary>
    /// Responds to the control being enabled or disabled
    /// </summary>
    private void ShapedButton_EnabledChanged(object sender, System.EventArgs e) {
      ReCalcAll();
    }

    /// <summary>
    /// Responds to the control's font changing
    /// </summary>
    private void ShapedButton_FontChanged(object sender, System.EventArgs e) {
      ReCalcAll();
    }

    /// <summary>
    /// Responds to the control's forecolor changing
    /// </summary>
    private void ShapedButton_ForeColorChanged(object sender, EventArgs e) {
      ReCalcAll();
    }

    /// <summary>
    /// Responds to the control's system colors changing
    /// </summary>
    private void ShapedButton_SystemColorsChanged(object sender, EventArgs e) {
      ReCalcAll();
    }
  }
}
