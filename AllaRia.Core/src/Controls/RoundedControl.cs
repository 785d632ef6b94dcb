/*
 * Draws a control as a rectangle whose four corners each have their own radius. Changing any
 * radius or Seamless goes through ReCalcAll, which drops the cached outline and shape paths before
 * the base recalculation. CalcShape then rebuilds only the paths that are null, so that
 * null-means-stale rule links the setters to the geometry. The outline always follows the control
 * bounds, while the shape may be widened past a flat side when Seamless is on.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AllaRia.Core.Controls
{
    [Designer(typeof(RoundedControlDesigner))]
    public class RoundedControl : ShapedControl
    {
        /// <summary>
        /// Corner radii in pixels, 10 by default; a value below 1 counts as a square corner for the
        /// Seamless widening in CalcShape.
        /// </summary>
        private float _cutoutTopLeft = 10;
        private float _cutoutTopRight = 10;
        private float _cutoutBotLeft = 10;
        private float _cutoutBotRight = 10;
        protected bool _seamless = false;

        /// <summary>
        /// Pixels by which the shape is pushed past a flat side when Seamless is set.
        /// </summary>
        private int _seamWidth = 3;

        [Category("Shape"), Browsable(false), Description("Gets the shape of the control")]
        public override GraphicsPath Shape
        {
            get
            {
                return base.Shape;
            }
        }

        [Category("Extended"), Description("The top-left edge radius used for rounded corners in the cutout"), DefaultValue(10f)]
        public float RadiusTopLeft
        {
            get { return _cutoutTopLeft; }
            set { _cutoutTopLeft = value; ReCalcAll(); }
        }
        
        [Category("Extended"), Description("The top-right edge radius used for rounded corners in the cutout"), DefaultValue(10f)]
        public float RadiusTopRight
        {
            get { return _cutoutTopRight; }
            set { _cutoutTopRight = value; ReCalcAll(); }
        }
        
        [Category("Extended"), Description("The bottom-left edge radius used for rounded corners in the cutout"), DefaultValue(10f)]
        public float RadiusBottomLeft
        {
            get { return _cutoutBotLeft; }
            set { _cutoutBotLeft = value; ReCalcAll(); }
        }

        [Category("Extended"), Description("The bottom-right edge radius used for rounded corners in the cutout"), DefaultValue(10f)]
        public float RadiusBottomRight
        {
            get { return _cutoutBotRight; }
            set { _cutoutBotRight = value; ReCalcAll(); }
        }

        [Category("Extended"), Description("Renders any flat Left or Right edge non-smoothed. Allows buttons to be stacked end-to-end seamlessly (otherwise smoothing produces artifacts that display \"seams\" between buttons)"), DefaultValue(false)]
        public virtual bool Seamless
        {
            get { return _seamless; }
            set { _seamless= value; ReCalcAll(); }
        }

        public RoundedControl()
        {
            InitializeComponent();
        }
        
        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

		/// <summary>
		/// Clearing both cached paths first is what makes CalcShape rebuild them; without it a
		/// changed radius would keep the old geometry.
		/// </summary>
		protected override void ReCalcAll()
		{
            _shape = null;
            _outline = null;
			base.ReCalcAll();
		}

		protected override void CalcShape(Rectangle rect) 
		{			
            // Shrinking by one pixel keeps the path's right and bottom edges on the last pixel row
            // and column: a 100x30 rect becomes 99x29.
            rect.Width -= 1;
            rect.Height -= 1;

            if (_outline == null)
                _outline = GraphicOps.CalcRoundRect(rect, RadiusTopLeft, RadiusTopRight, RadiusBottomRight, RadiusBottomLeft);

            if (_shape == null)
            {
                // Extend any flat edge by the seam width, so smoothing doesn't leave a visible seam.
                if (Seamless)
                {
                    // Both right radii must be below 1, making the right side straight, before it
                    // is widened: a width of 99 with a seam of 3 becomes 102.
                    if (RadiusBottomRight < 1)
                        if (RadiusTopRight < 1)
                            rect = new Rectangle(rect.Left, rect.Top, rect.Width + _seamWidth, rect.Height);

                    // The left side grows by moving Left back by the seam width and adding it to
                    // the width, so with both sides flat a rect at 0 with width 102 ends at -3
                    // with width 105.
                    if (RadiusBottomLeft < 1)
                        if (RadiusTopLeft < 1)
                            rect = new Rectangle(rect.Left - _seamWidth, rect.Top, rect.Width + _seamWidth, rect.Height);
                }

                // The shape uses the possibly widened rect, while _outline above always uses the
                // unwidened one.
                _shape = GraphicOps.CalcRoundRect(rect, RadiusTopLeft, RadiusTopRight, RadiusBottomRight, RadiusBottomLeft);
            }
		}
    }
}
