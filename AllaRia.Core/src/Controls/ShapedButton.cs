using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AllaRia.Core.Graphix;

namespace AllaRia.Core.Controls {
  /// <summary>
  /// Shaped button with a gradient background that responds to mouse input.
  /// </summary>
  [Description("Shaped Button Control")]
  [DefaultProperty("Text")]
  [DefaultEvent("Click")]
  public class ShapedButton : ShapedControl {
    /// <summary>
    /// Member that tracks the linear gradient mode used for the button
    /// </summary>
    private LinearGradientMode _gradient = LinearGradientMode.Vertical;
    /// <summary>
    /// Member that tracks the first color used for a gradient
    /// </summary>
    private Color _gradientColor1 = SystemColors.ControlLightLight;
    /// <summary>
    /// Member that tracks the second color used for a gradient
    /// </summary>
    private Color _gradientColor2 = SystemColors.Control;
    /// <summary>
    /// Member that tracks color to use when button is pressed
    /// </summary>
    private Color _pressedColor = SystemColors.ControlDark;

    /// <summary>
    /// Whether or not control responds to mouse input
    /// </summary>
    [Description("Determines if the control is interactive or simply decoration")]
    [Category("Extended")]
    [DefaultValue(true)]
    [Browsable(true)]
    public override bool Interactive {
      // Overridden only to change designer attributes: visible in the property grid, with a
      // default of true.
      get { return base.Interactive; }
      set { base.Interactive = value; }
    }

    /// <summary>
    /// Linear Gradient mode for the button
    /// </summary>
    [Description("Determines the direction of the gradient used for the control.")]
    [DefaultValue(LinearGradientMode.Vertical)]
    [Category("Extended")]
    public LinearGradientMode Gradient {
      get { return _gradient; }
      set { 
        _gradient = value;

        // repaint for new gradient mode
        Invalidate();
      }
    }
    /// <summary>
    /// First color to use for a linear gradient
    /// </summary>
    [Description("The first color to use to create the gradient")]
    [Category("Extended")]
    public Color GradientColor1 {
      get { return _gradientColor1; }
      set { 
        _gradientColor1 = value;

        // recalc for new color information
        ReCalcAll();
      }
    }
    /// <summary>
    /// Second color to use for a linear gradient
    /// </summary>
    [Description("The second color to use to create the gradient")]
    [Category("Extended")]
    public Color GradientColor2 {
      get { return _gradientColor2; }
      set { 
        _gradientColor2 = value;

        // recalc for new color information
        ReCalcAll();
      }
    }
    /// <summary>
    /// Color to use when button is pressed
    /// </summary>
    [Description("The color to use for the background when button is pressed")]
    [Category("Extended")]
    public Color BackPressed {
      get { return _pressedColor; }
      set { 
        _pressedColor = value;

        // recalc for new information
        ReCalcAll();
      }
    }

    /// <summary>
    /// Initializes the button's default settings
    /// </summary>
    public ShapedButton() {
      // The InitializeComponent() call is required for Windows Forms designer support.
      InitializeComponent();
      
      // Buttons respond to mouse states by default, unlike the base control, which starts
      // non-interactive.
      Interactive = true;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if (disposing) {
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
      // ShapedButton
      //
      this.Name = "ShapedButton";
      this.Size = new System.Drawing.Size(75, 23);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ShapedButton_MouseUp);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ShapedButton_MouseDown);

    }
#endregion

    //////////////////////////////////////////////////////////////
    // Painting stuff
    //////////////////////////////////////////////////////////////
    /// <summary>
    /// Creates the brush to use for the shape
    /// </summary>
    protected override Brush CreateBrush(RenderHint style) {
      Brush back = null;

      // depending on painting style we actually setup the inner color
      // using a gradient
      switch (style) {
        case RenderHint.Hilight:
          back = new SolidBrush( BackHilight );
          break;
        case RenderHint.Pressed:
          // The pressed fill uses the BackPressed color.
          back = new SolidBrush( BackPressed );
          break;
        case RenderHint.Normal:
        default:
          Rectangle paintRect = GetPaintRect();
          // The gradient spans the paint rect inset by the outline. LinearGradientBrush throws on
          // a zero-width or zero-height rectangle, so a very small control or a thick outline can
          // make this fail.
          back = new LinearGradientBrush( paintRect, GradientColor1, GradientColor2, Gradient );
          break;
      }
      return back;
    }
    //////////////////////////////////////////////////////////////
    // Mouse interaction 
    //////////////////////////////////////////////////////////////
    /// <summary>
    /// Responds to mouse down on the control and repaints it
    /// </summary>
    private void ShapedButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      // This handler and the base class's private MouseDown handler are both subscribed, so both
      // run on the same press and set the same state.
      if (_shape == null)
        return;

      Graphics g =  this.CreateGraphics();

      // if they pressed down inside shape, repaint with pressed mode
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
      Invalidate();

      // call default onclick if mouse in region
      Graphics g = CreateGraphics();
      // base.OnClick here is ShapedControl.OnClick, which resets the state and repeats the shape
      // hit test before raising Click.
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
      // The base override runs its own hit test before raising DoubleClick.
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
        // Like the base handler that also runs on this event, a release inside the shape leaves
        // the button hilighted.
        _currentStyle = RenderHint.Hilight;
        Invalidate();
      }
      g = null;
    }
  }
}
