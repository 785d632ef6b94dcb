/*
 * Bundles the arguments for the renderer's Render overloads. The base carries the target control,
 * the Graphics, the drawing area and an optional hint, and each subclass adds, as public fields,
 * the brushes, pens, text or styles that one element kind needs. Constructors that take no area
 * use the control's ClientRectangle, and the hint stays null unless one is passed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AllaRia.Core.Graphix
{
	public class RenderContext
	{
		public Control Control;
		public Graphics Graphics;
		public Rectangle Area;
		/// <summary>
		/// Opaque per-call state; DefaultShapedRender reads it as a RenderHint to choose the
		/// pressed or highlighted look and treats anything else as the enum's zero value.
		/// </summary>
		public object Hint;

		public RenderContext(Control control, Graphics g, Rectangle area)
		{
			Control = control;
			Graphics = g;
			Area = area;
			Hint = null;
		}
		public RenderContext(Control control, Graphics g, Rectangle area, object hint)
		{
			Control = control;
			Graphics = g;
			Area = area;
			Hint = hint;
		}
	}

	public class CellRenderContext : RenderContext
	{
		public int CellIndex;
		public Brush Brush;
		public Pen Pen;

		public CellRenderContext(Control control, Graphics g, Rectangle area) : base(control, g, area)
		{
		}
		public CellRenderContext(Control control, Graphics g, Rectangle area, object hint) : base(control, g, area, hint)
		{
		}

		/// <summary>
		/// Brush and Pen stay null until this runs, and the renderers pass them straight to
		/// Graphics calls, so call it before rendering a cell.
		/// </summary>
		public void SetParams(int cellIndex, Brush backBrush, Pen outlinePen)
		{
			CellIndex = cellIndex;
			Brush = backBrush;
			Pen = outlinePen;
		}
	}


	public class TextRenderContext : RenderContext
	{
		public string Text;
		public ContentAlignment Align;
		public Font Font;
		public Brush Brush;

		public TextRenderContext(Control control, Graphics g, Rectangle area) : base(control, g, area)
		{
		}
		public TextRenderContext(Control control, Graphics g, Rectangle area, object hint) : base(control, g, area, hint)
		{
		}

		/// <summary>
		/// Sets everything Render(TextRenderContext) reads besides the base fields; call it before
		/// rendering.
		/// </summary>
		public void SetParams(string text, ContentAlignment align, Font font, Brush brush)
		{
			Text = text;
			Align = align;
			Font = font;
			Brush = brush;
		}
	}


	public class ImageRenderContext : RenderContext
	{
		public Image Image;
		public ContentAlignment Align;

		public ImageRenderContext(Control control, Graphics g, Rectangle area) : base(control, g, area)
		{
		}
		public ImageRenderContext(Control control, Graphics g, Rectangle area, object hint) : base(control, g, area, hint)
		{
		}

		/// <summary>
		/// Image must be set before rendering; the renderer reads its Width and Height.
		/// </summary>
		public void SetParams(Image image, ContentAlignment align)
		{
			Image = image;
			Align = align;
		}
	}


	public class BackRenderContext : RenderContext
	{
		/// <summary>
		/// Has no SetParams, so assign Brush directly; DefaultShapedRender fills with it only for
		/// pressed or highlighted shaped buttons.
		/// </summary>
		public Brush Brush;

		public BackRenderContext(Control control, Graphics g, Rectangle area) : base(control, g, area)
		{
			Control = control;
		}
		public BackRenderContext(Control control, Graphics g, Rectangle area, object hint) : base(control, g, area, hint)
		{
			Control = control;
		}
		public BackRenderContext(Control control, Graphics g) : base(control, g, control.ClientRectangle)
		{
			Control = control;
		}
	}

	public class OutlineRenderContext : RenderContext
	{
		/// <summary>
		/// Assign directly; DefaultShapedRender skips the outline of a shaped control when Pen is
		/// null.
		/// </summary>
		public Pen Pen;

		public OutlineRenderContext(Control control, Graphics g, Rectangle area) : base(control, g, area)
		{
			Control = control;
		}
		public OutlineRenderContext(Control control, Graphics g, Rectangle area, object hint) : base(control, g, area, hint)
		{
			Control = control;
		}
		public OutlineRenderContext(Control control, Graphics g) : base(control, g, control.ClientRectangle)
		{
			Control = control;
		}
	}


	public class GrabHandleRenderContext : RenderContext
	{
		/// <summary>
		/// Top and Bottom give upright bars in DefaultRender; any other value, including None and
		/// Fill, gives lying bars.
		/// </summary>
		public DockStyle Dock;

		public GrabHandleRenderContext(Control control, Graphics g, Rectangle area, DockStyle dock) : base(control, g, area)
		{
			Control = control;
			Dock = dock;
		}
		public GrabHandleRenderContext(Control control, Graphics g, Rectangle area, DockStyle dock, object hint) : base(control, g, area, hint)
		{
			Control = control;
			Dock = dock;
		}
		public GrabHandleRenderContext(Control control, Graphics g, DockStyle dock) : base(control, g, control.ClientRectangle)
		{
			Control = control;
			Dock = dock;
		}
	}


	public class FrameTitleRenderContext : RenderContext
	{
		public string Caption;
		/// <summary>
		/// May be null, in which case the title bar shows only the caption.
		/// </summary>
		public Image Image;
		public Font Font;

		public FrameTitleRenderContext(Control control, Graphics g, Rectangle area, string caption, Image image, Font font) : base(control, g, area)
		{
			Control = control;
			Caption = caption;
			Image = image;
			Font = font;
		}
		public FrameTitleRenderContext(Control control, Graphics g, Rectangle area, string caption, Image image, Font font, object hint) : base(control, g, area, hint)
		{
			Control = control;
			Caption = caption;
			Image = image;
			Font = font;
		}
		public FrameTitleRenderContext(Control control, Graphics g, string caption, Image image, Font font) : base(control, g, control.ClientRectangle)
		{
			Control = control;
			Caption = caption;
			Image = image;
			Font = font;
		}
	}


	public class DockAreaRenderContext : RenderContext
	{
		/// <summary>
		/// The defaults give a thick frame in the control colour; DefaultRender draws it with
		/// ControlPaint, so Area must be in screen coordinates.
		/// </summary>
		public FrameStyle Style = FrameStyle.Thick;
		public Color Color = SystemColors.Control;

		public DockAreaRenderContext(Control control, Graphics g, Rectangle area) : base(control, g, area)
		{
			Control = control;
		}
		public DockAreaRenderContext(Control control, Graphics g, Rectangle area, object hint) : base(control, g, area, hint)
		{
			Control = control;
		}
		public DockAreaRenderContext(Control control, Graphics g) : base(control, g, control.ClientRectangle)
		{
			Control = control;
		}

		public void SetParams(FrameStyle style, Color color)
		{
			Style = style;
			Color = color;
		}
	}
}
