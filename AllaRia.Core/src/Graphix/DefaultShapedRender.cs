/*
 * Replaces DefaultRender's rectangular background, outline and cell drawing with path-based
 * shapes. Shaped buttons fill their Shape path and shaped controls stroke their Outline path.
 * Cells and CellDisplay outlines use a rounded rectangle of radius 3, and other controls fall back
 * to plain rectangles.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using AllaRia.Core.Controls;

namespace AllaRia.Core.Graphix
{
	public class DefaultShapedRender : DefaultRender
	{
		public override void Render(BackRenderContext context)
		{
			Brush brush = null;

			if (context.Control is ShapedButton)
			{
				ShapedButton button = context.Control as ShapedButton;
				// A missing or non-RenderHint hint becomes the enum's zero value. Pressed and
				// Hilight use the caller's solid brush; every other hint gets a gradient across
				// GetPaintRect.
				RenderHint hint = context.Hint is RenderHint ? (RenderHint)context.Hint : default(RenderHint);

				Rectangle area = button.GetPaintRect();
				if (hint == RenderHint.Pressed || hint == RenderHint.Hilight)
				{
					context.Graphics.FillPath(context.Brush, button.Shape);
				}
				else
				{
					brush = new LinearGradientBrush(area, button.GradientColor1, button.GradientColor2, button.Gradient);
					context.Graphics.FillPath(brush, button.Shape);
				}
			}
			else
			{
				base.Render (context);
			}
			// Only the gradient brush made here is disposed; context.Brush stays with the caller.
			if (brush != null) brush.Dispose();
		}

		public override void Render(OutlineRenderContext context)
		{
			if (context.Control is ShapedControl)
			{
				ShapedControl sc = context.Control as ShapedControl;
				// Zero thickness skips the outline even when a pen is given.
				if (sc.OutlineThickness == 0) return;

				if (context.Pen != null)
				{
					context.Graphics.DrawPath(context.Pen, sc.Outline);
				}
			}
			else if (context.Control is CellDisplay)
			{
				GraphicsPath path = GraphicOps.CalcRoundRect(context.Area, 3f);
				context.Graphics.DrawPath(context.Pen, path);
			}
			else
			{
				context.Graphics.DrawRectangle(context.Pen, context.Area);
			}
		}

		public override void Render(CellRenderContext context)
		{
			GraphicsPath path = GraphicOps.CalcRoundRect(context.Area, 3f);
			context.Graphics.FillPath(context.Brush, path);
			context.Graphics.DrawPath(context.Pen, path);

		}
	}
}
