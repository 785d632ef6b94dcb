/*
 * A button whose outline and click shape are built from four corner radii that can each be set on
 * their own. Each radius setter and the Seamless setter store the new value and call ReCalcAll,
 * which clears the cached _shape and _outline before the base recalculation. CalcShape then
 * rebuilds whichever cached path is null from the control rectangle, using
 * GraphicOps.CalcRoundRect. The outline always keeps the control's bounds, while the shape may
 * reach past a flat side when Seamless is on.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;

using AllaRia.Core;

namespace AllaRia.Core.Controls
{
	/// <summary>
	/// The default shape is a rectangle with rounded corners. This button can be customized for each corner
	/// to look like a pill, or any combination of rectangle, rounded, and square corners.
	/// </summary>
	[Designer(typeof(RoundedButtonDesigner))]
	public class RoundedButton : ShapedButton
	{
		private float _cutoutTopLeft = 10;
		private float _cutoutTopRight = 10;
		private float _cutoutBotLeft = 10;
		private float _cutoutBotRight = 10;
		protected bool _seamless = false;
		/// <summary>
		/// Pixels the shape is extended past a flat left or right side when Seamless is set.
		/// </summary>
		private int _seamWidth = 3;

		#region interface

		#region Overrides

		[Description("Gets the shape of the control")]
		[Browsable(false)]
		[Category("Shape")]
		public override GraphicsPath Shape
		{
			get { return base.Shape; }
		}

		#endregion

		#region Additional

		[Description("The top-left edge radius used for rounded corners in the cutout")]
		[DefaultValue(10f)]
		[Category("Extended")]
		public float RadiusTopLeft
		{
			get { return _cutoutTopLeft; }
			set 
			{
				// Any radius change goes through ReCalcAll, so both cached paths are rebuilt with
				// the new corner.
				_cutoutTopLeft = value;
				ReCalcAll(); 
			}
		}

		[DefaultValue(10f)]
		[Category("Extended")]
		[Description("The top-right edge radius used for rounded corners in the cutout")]
		public float RadiusTopRight
		{
			get { return _cutoutTopRight; }
			set
			{
				_cutoutTopRight = value;
				ReCalcAll();
			}
		}

		[Category("Extended")]
		[DefaultValue(10f)]
		[Description("The bottom-left edge radius used for rounded corners in the cutout")]
		public float RadiusBottomLeft
		{
			get { return _cutoutBotLeft; }
			set
			{
				_cutoutBotLeft = value;
				ReCalcAll();
			}
		}

		[DefaultValue(10f)]
		[Description("The bottom-right edge radius used for rounded corners in the cutout")]
		[Category("Extended")]
		public float RadiusBottomRight
		{
			get { return _cutoutBotRight; }
			set
			{
				_cutoutBotRight = value;
				ReCalcAll();
			}
		}

		[DefaultValue(false)]
		[Category("Extended")]
		[Description("Renders any flat Left or Right edge non-smoothed. Allows buttons to be stacked end-to-end seamlessly (otherwise smoothing produces artifacts that display \"seams\" between buttons)")]
		public virtual bool Seamless
		{
			get { return _seamless; }
			set { _seamless = value; ReCalcAll(); }
		}

		#endregion

		#endregion

		public RoundedButton()
			: base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region private

		protected override void ReCalcAll()
		{
			// Clearing both caches is what makes CalcShape rebuild them; without this, changed
			// radii or Seamless would keep the old paths.
			_shape = null;
			_outline = null;
			
			base.ReCalcAll();
		}

		protected override void CalcShape(System.Drawing.Rectangle rect)
		{
			// Shrinking by one pixel keeps the right and bottom edges inside the control, since
			// Right equals Left plus Width.
			rect.Width -= 1;
			rect.Height -= 1;


			// calculate outline and full-button shape
			if (_outline == null)
				_outline = GraphicOps.CalcRoundRect(rect, RadiusTopLeft, RadiusTopRight, RadiusBottomRight, RadiusBottomLeft);

			if (_shape == null)
			{
				if (Seamless)
				{
					// A side counts as flat only when both of its radii are below 1. For example,
					// a control 100 wide gives a width of 99; with both right radii at 0 the shape
					// spans 0 to 102.
					if (RadiusBottomRight < 1f && RadiusTopRight < 1f)
						rect = new Rectangle(rect.Left, rect.Top, rect.Width + _seamWidth, rect.Height);
					// If both sides are flat, both widenings apply: the shape starts at -3 and is
					// 105 wide.
					if (RadiusBottomLeft < 1f && RadiusTopLeft < 1f)
						rect = new Rectangle(rect.Left - _seamWidth, rect.Top, rect.Width + _seamWidth, rect.Height);
				}

				_shape = GraphicOps.CalcRoundRect(rect, RadiusTopLeft, RadiusTopRight, RadiusBottomRight, RadiusBottomLeft);
			}
		}

		#endregion
	}

}
