/*
 * Draws each UI element kind with plain GDI+ calls, one virtual Render overload per context type,
 * so a subclass can replace single element kinds. Text is placed with a StringFormat mapped from
 * ContentAlignment, and images get a grayed look on disabled controls. Grab handles are two
 * embossed bars, frame titles are a dark bar with an optional icon and a caption, and dock areas
 * are reversible screen frames.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AllaRia.Core.Graphix
{
	public class DefaultRender : IRenderText, IRenderImage, IRenderBackground, IRenderOutline, IRenderCell, IRenderGrabHandle, IRenderFrameTitle, IRenderDockingArea
	{
		/// <summary>
		/// _handleInset is the margin from the origin to the first grab bar; _handleOffset + 1 is
		/// both the short stroke length of each bar and the shift from the first bar to the second.
		/// </summary>
		private const int _handleOffset = 3;
		private const int _handleInset = 3;

		/// <summary>
		/// Starts centred on both axes and overrides only the axes that differ, so MiddleCenter and
		/// any unlisted value stay centred; Alignment is horizontal and LineAlignment vertical,
		/// e.g. BottomLeft gives Near and Far.
		/// </summary>
		protected StringFormat GetTextFormat(ContentAlignment align)
		{
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			switch (align)
			{
				case ContentAlignment.BottomCenter :
					format.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.BottomLeft :
					format.Alignment = StringAlignment.Near;
					format.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.BottomRight :
					format.Alignment = StringAlignment.Far;
					format.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.MiddleLeft :
					format.Alignment = StringAlignment.Near;
					break;
				case ContentAlignment.MiddleRight :
					format.Alignment = StringAlignment.Far;
					break;
				case ContentAlignment.TopCenter :
					format.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopLeft :
					format.Alignment = StringAlignment.Near;
					format.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopRight :
					format.Alignment = StringAlignment.Far;
					format.LineAlignment = StringAlignment.Near;
					break;
			}
			return format;
		}
		public virtual void Render(TextRenderContext context)
		{
			context.Graphics.DrawString(context.Text, context.Font, context.Brush, context.Area, GetTextFormat(context.Align));
		}


		public virtual void Render(ImageRenderContext context)
		{
			// Enabled controls get the whole image stretched into Area; disabled ones get
			// ControlPaint's grayed copy at Area's top-left, unscaled, against the control's back
			// colour.
			if (context.Control.Enabled)
			{
				context.Graphics.DrawImage(context.Image, context.Area, 0, 0, context.Image.Width, context.Image.Height, GraphicsUnit.Pixel);
			}
			else
			{
				ControlPaint.DrawImageDisabled(context.Graphics, context.Image, context.Area.Left, context.Area.Top, context.Control.BackColor);
			}
		}

		public virtual void Render(BackRenderContext context)
		{
			context.Graphics.FillRectangle(context.Brush, context.Area);
		}

		public virtual void Render(OutlineRenderContext context)
		{
			context.Graphics.DrawRectangle(context.Pen, context.Area);
		}

		/// <summary>
		/// Fill first so the outline stays on top.
		/// </summary>
		public virtual void Render(CellRenderContext context)
		{
			context.Graphics.FillRectangle(context.Brush, context.Area);
			context.Graphics.DrawRectangle(context.Pen, context.Area);
		}

		/// <summary>
		/// Only Area's size is used; the points are measured from the Graphics origin. Each bar has
		/// a light top and left edge and a dark right and bottom edge, which gives it a raised
		/// look.
		/// </summary>
		public virtual void Render(GrabHandleRenderContext context)
		{
			Graphics g = context.Graphics;
			DockStyle dockStyle = context.Dock;
			Size s = context.Area.Size;

			Point[] lightLines = new Point[4];
			Point[] shadowLines = new Point[4];

			// Top or Bottom docking gives upright bars; with Height 20, bottomEdge is 16, the
			// light lines run (3,3)-(4,3) and (3,3)-(3,16), and the dark lines run (5,3)-(5,16)
			// and (5,16)-(4,16).
			if (dockStyle == DockStyle.Top || dockStyle == DockStyle.Bottom)
			{
				int bottomEdge = s.Height-_handleInset-1;
				int rightEdge = 5;

				lightLines[3].X = lightLines[2].X = lightLines[0].X = _handleInset;
				lightLines[2].Y = lightLines[1].Y = lightLines[0].Y = _handleInset;
				lightLines[1].X = _handleOffset+1;
				lightLines[3].Y = bottomEdge;

				shadowLines[2].X = shadowLines[1].X = shadowLines[0].X = rightEdge;
				shadowLines[3].Y = shadowLines[2].Y = shadowLines[1].Y = bottomEdge;
				shadowLines[0].Y = _handleInset;
				shadowLines[3].X = rightEdge-1;
			}
			else
			{
				// Every other dock style gives lying bars; bottomEdge comes from Width here, so
				// with Width 20 the bar spans x 3 to 16 and y 3 to 5.
				int rightEdge = 5;
				int bottomEdge = s.Width-_handleInset-1;

				lightLines[3].X = lightLines[2].X = lightLines[0].X = _handleInset;
				lightLines[2].Y = lightLines[1].Y = lightLines[0].Y = _handleInset;
				lightLines[1].X = bottomEdge;
				lightLines[3].Y = _handleOffset+1;

				shadowLines[2].X = shadowLines[1].X = shadowLines[0].X = bottomEdge;
				shadowLines[3].Y = shadowLines[2].Y = shadowLines[1].Y = rightEdge;
				shadowLines[0].Y = _handleInset;
				shadowLines[3].X = _handleInset;
			}

			Pen lightPen = new Pen(Color.FromKnownColor(KnownColor.ControlLightLight));
			Pen darkPen = new Pen(Color.FromKnownColor(KnownColor.ControlDark));

			g.DrawLine(lightPen, lightLines[0], lightLines[1]);
			g.DrawLine(lightPen, lightLines[2], lightLines[3]);

			g.DrawLine(darkPen, shadowLines[0], shadowLines[1]);
			g.DrawLine(darkPen, shadowLines[2], shadowLines[3]);

			// Shift the same points 4 pixels across the bars to draw the second bar.
			if (dockStyle == DockStyle.Top || dockStyle == DockStyle.Bottom)
			{
				for (int i = 0; i < 4; i++)
				{
					lightLines[i].X += _handleOffset+1;
					shadowLines[i].X += _handleOffset+1;
				}
			}
			else
			{
				for (int i = 0; i < 4; i++)
				{
					lightLines[i].Y += _handleOffset+1;
					shadowLines[i].Y += _handleOffset+1;
				}
			}

			g.DrawLine(lightPen, lightLines[0], lightLines[1]);
			g.DrawLine(lightPen, lightLines[2], lightLines[3]);

			g.DrawLine(darkPen, shadowLines[0], shadowLines[1]);
			g.DrawLine(darkPen, shadowLines[2], shadowLines[3]);

			lightPen.Dispose();
			darkPen.Dispose();
		}

		/// <summary>
		/// The caption is centred by its measured height plus one: Height 20 with text 13 high
		/// gives an offset of 1 + 3 = 4, because the half pixel is truncated.
		/// </summary>
		public virtual void Render(FrameTitleRenderContext context)
		{
			Graphics g = context.Graphics;
			Rectangle area = context.Area;

			// draw the entire bar first
			g.FillRectangle(SystemBrushes.ControlDarkDark, area);

			// draw the image if available
			if (context.Image != null)
			{
				// The image sits 2 pixels from the left, centred vertically, and the caption area
				// then starts 2 pixels past it.
				Rectangle rc = new Rectangle(2, area.Top + (area.Height - context.Image.Height)/2, context.Image.Width, context.Image.Height);
				g.DrawImage(context.Image, rc);
				area = new Rectangle(rc.Right + 2, area.Top, area.Width - rc.Right + 2, area.Height);
			}

			// figure out the area of the text
			SizeF size = g.MeasureString(context.Caption, context.Font, area.Width, StringFormat.GenericDefault);

			// offset the area to the offset of the text
			area.Offset(0, 1 + (int)((area.Height - size.Height)/2));

			// draw the text
			g.DrawString(context.Caption, context.Font, new SolidBrush(SystemColors.ControlLightLight), area, StringFormat.GenericDefault);
		}
		/// <summary>
		/// ControlPaint draws this frame on the screen, not through context.Graphics, so Area is in
		/// screen coordinates and drawing the same frame again erases it.
		/// </summary>
		public virtual void Render(DockAreaRenderContext context)
		{
			ControlPaint.DrawReversibleFrame(context.Area, context.Color, context.Style);
		}
	}
}
