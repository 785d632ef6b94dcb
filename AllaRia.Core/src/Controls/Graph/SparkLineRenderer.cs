/*
 * Draws one or more sparkline series onto a GDI+ Graphics or onto a new Bitmap. Each render first
 * computes series statistics. CalcLayout then splits the target rectangle into title, axis and
 * graph areas. The per-series Render maps data values to pixels through GeneratePoints, then
 * paints in this order: background, axes, deviation band, under-shade, average line, lines or
 * bars, point markers and title text. Series using the ToList scale method share merged bounds so
 * they line up. Marker brushes live in a RenderBrushes instance that exists for a single
 * per-series render, and the layout used last is kept in LastLayout.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AllaRia.Core.Properties;
using AllaRia.Core.AppServices;

namespace AllaRia.Core.Controls.Graph
	{
		public class SparkLineRenderer
		{
			/// <summary>
			/// Layout of the most recent render; both public Render paths overwrite it after
			/// drawing.
			/// </summary>
			private LayoutRects _lastLayout;
			/// <summary>
			/// Created lazily inside the per-series Render and released and reset to null in its
			/// finally block, so it never outlives one series.
			/// </summary>
			private RenderBrushes _renderBrushes;

			/// <summary>
			/// Null until the first render has completed.
			/// </summary>
			public LayoutRects LastLayout
				{
				get { return _lastLayout; }
				}

			/// <summary>
			/// A ten-colour palette exposed as a public static array, so callers can read or
			/// replace its entries.
			/// </summary>
			public static Color[] StandardColors =
			{
			Color.Blue,
			Color.Maroon,
			Color.Orange,
			Color.Olive,
			Color.Chartreuse,
			Color.ForestGreen,
			Color.Turquoise,
			Color.SteelBlue,
			Color.BlueViolet,
			Color.DeepPink
			};

			#region [--- Rendering ---]

			/// <summary>
			/// Renders the whole series list into a new bitmap the size of the target; the Graphics
			/// is disposed here but the returned bitmap belongs to the caller.
			/// </summary>
			public Bitmap RenderToBitmap(int width, int height, SparkLineSeriesList list, GraphTitle title, BorderStyle borderStyle, GraphAxes axes)
				{
				Bitmap bmp = new Bitmap(width, height);
				using (Graphics gfx = Graphics.FromImage(bmp))
					Render(gfx, new Rectangle(0, 0, width, height), list, title, borderStyle, axes);
				return bmp;
				}

			/// <summary>
			/// Single-series variant; it always passes true for the background, so the back colour
			/// and border are painted.
			/// </summary>
			public Bitmap RenderToBitmap(int width, int height, SparkLineSeries series, GraphTitle title, BorderStyle borderStyle, GraphAxes axes)
				{
				Bitmap bmp = new Bitmap(width, height);
				using (Graphics gfx = Graphics.FromImage(bmp))
					Render(gfx, new Rectangle(0, 0, width, height), series, title, borderStyle, axes, true);
				return bmp;
				}

			/// <summary>
			/// Draws several series into one chart. The first loop computes each series' statistics
			/// and merges the ranges of every series whose ScaleYMethod is ToList; Y ranges 0..10
			/// and 5..20 give minY 0, maxY 20, spreadY 20. HasXValues comes only from the first
			/// contributing series met, which is the last in the list because the loop runs
			/// backwards. If no series uses ToList the bounds stay at zero, but then they are never
			/// passed on.
			/// </summary>
			public void Render(Graphics g, Rectangle rect, SparkLineSeriesList list, GraphTitle title, BorderStyle borderStyle, GraphAxes axes)
				{
				// do stats
				double maxY = 0d, minY = 0d, maxX = 0d, minX = 0d;
				bool hasXValues = false;
				bool first = true;
				for (int i = list.Count - 1; i >= 0; i--)
					{
					list[i].CalcStats();
					SparkLineSeries series = list[i];
					if (series.Options.ScaleYMethod == SparkLineRenderOptions.ScaleMethod.ToList)
						{
						if (first)
							{
							minY = series.Stats.MinY;
							maxY = series.Stats.MaxY;
							minX = series.Stats.MinX;
							maxX = series.Stats.MaxX;
							if (!hasXValues)
								hasXValues = series.Stats.HasXValues;
							first = false;
							}
						else
							{
							maxY = Math.Max(maxY, series.Stats.MaxY);
							minY = Math.Min(minY, series.Stats.MinY);
							maxX = Math.Max(maxX, series.Stats.MaxX);
							minX = Math.Min(minX, series.Stats.MinX);
							}
						}
					}
				double spreadY = Math.Abs(maxY - minY);
				double spreadX = Math.Abs(maxX - minX);
				// These merged bounds go only to ToList series below; every other series scales
				// from its own statistics.
				GraphDataBounds bounds = new GraphDataBounds(spreadY, minY, maxY, spreadX, minX, maxX, hasXValues);

				// One layout, built from the options of list[0], is shared by every series so they
				// overlay exactly.
				LayoutRects graphLayout = CalcLayout(g, rect, list != null && list.Count > 0 ? list[0].Options : null, title, borderStyle, axes);

				// Series are drawn from the end of the list to the start, so list[0] ends up on
				// top. Only the first series drawn gets the title, border, axes and background.
				// The rest are painted over it with those set to null.
				for (int i = list.Count - 1; i >= 0; i--)
					{
					Render(g,
						graphLayout,
						list[i],
						(i == list.Count-1) ? title : null,
						(i == list.Count-1) ? borderStyle : null,
						(i == list.Count-1) ? axes : null,
						i == list.Count - 1,
						list[i].Options.ScaleYMethod == SparkLineRenderOptions.ScaleMethod.ToList ? bounds : null);
					}
				// Stored after every series is drawn, so LastLayout matches the finished chart.
				_lastLayout = graphLayout;
				}

			/// <summary>
			/// Draws one series with its own layout; null precomputed bounds make it scale from its
			/// own statistics.
			/// </summary>
			protected void Render(Graphics g, Rectangle rect, SparkLineSeries series, GraphTitle title, BorderStyle borderStyle, GraphAxes axes, bool renderBackGround)
				{
				series.CalcStats();
				LayoutRects graphLayout = CalcLayout(g, rect, series.Options, title, borderStyle, axes);
				Render(g, graphLayout, series, title, borderStyle, axes, renderBackGround, null);
				_lastLayout = graphLayout;
				}

			/// <summary>
			/// Core drawing routine for one series on a prepared layout. Any exception thrown while
			/// drawing is caught and shown as the error frame from RenderError. The finally block
			/// always releases the marker brushes and restores the caller's smoothing mode.
			/// </summary>
			protected void Render(Graphics g, LayoutRects graphLayout, SparkLineSeries series, GraphTitle title, BorderStyle borderStyle, GraphAxes axes, bool renderBackGround, GraphDataBounds preCalcedDataBounds)
				{
				SparkLineRenderOptions options = series.Options;

				// set smoothing (for clipping & delay shading)
				SmoothingMode old = g.SmoothingMode;
				g.SmoothingMode = options.SmoothingMode;

				try
					{
					SparkLineSeriesStats stats = series.Stats;
					RectangleF graphRect = graphLayout.GraphRect;

					// Without shared bounds, the series' own minimum, maximum and spread become
					// the bounds.
					GraphDataBounds dataBounds = preCalcedDataBounds;
					if (dataBounds == null)
						{
						dataBounds = new GraphDataBounds();
						dataBounds.MinY = stats.MinY;
						dataBounds.MaxY = stats.MaxY;
						dataBounds.SpreadY = Math.Abs(stats.MaxY - stats.MinY);
						dataBounds.MinX = stats.MinX;
						dataBounds.MaxX = stats.MaxX;
						dataBounds.SpreadX = Math.Abs(stats.MaxX - stats.MinX);
						dataBounds.HasXAxisValues = stats.HasXValues;
						}

					//with regards to the axes - we ALWAYS fit the data to the outlining rectangle
					double scaleY = double.NegativeInfinity;
					double scaleX = double.NegativeInfinity;


					// ToFit stretches the series' own range over the graph rectangle, Custom takes
					// fixed pixels-per-unit from the options, and ToList uses the bounds. Example:
					// a graph height of 100 with Y from 10 to 60 gives scaleY = 100 / 50 = 2.
					switch (series.Options.ScaleYMethod)
						{
						case SparkLineRenderOptions.ScaleMethod.ToFit:
							scaleY = graphRect.Height / Math.Abs(stats.MaxY - stats.MinY);
							scaleX = graphRect.Width / Math.Abs(stats.MaxX - stats.MinX);
							break;
						case SparkLineRenderOptions.ScaleMethod.Custom:
							scaleY = series.Options.ScaleYCustom;
							scaleX = series.Options.ScaleXCustom;
							break;
						default:
							scaleY = graphRect.Height / dataBounds.SpreadY;
							scaleX = graphRect.Width / dataBounds.SpreadX;
							break;
						}
					// A zero Y spread makes the division infinite. One pixel per unit is used
					// instead, so equal values all sit on the bottom edge.
					if (double.IsInfinity(scaleY))
						scaleY = 1d;
					// The fallback matters only when X positions come from values, since index
					// spacing in GeneratePoints ignores scaleX.
					if (double.IsInfinity(scaleX))
						scaleX = graphRect.Width / dataBounds.SpreadX;

					// Stores a pixel position in each data point's RenderedPoint; the markers
					// drawn later read those positions.
					GeneratePoints(series, graphRect, scaleX, scaleY, dataBounds);

					// Render points & lines
					PointF[] points = series.Data.GetRenderPoints();

					if (_renderBrushes == null)
						_renderBrushes = new RenderBrushes(options);

					// render the background color OR NOT!
					if (renderBackGround && options.BackColor != Color.Transparent)
						{
						// Reached only when a background is requested and the back colour is not
						// Transparent, so overlaid series never paint over earlier ones; the
						// border is drawn inside this branch too.
						using (SolidBrush brush = new SolidBrush(options.BackColor))
							g.FillRectangle(brush, graphLayout.ClientRect);

						// render the outline
						if (borderStyle.Visible)
							GraphicOps.DrawRoundedArea(g,
								graphLayout.ClientRect,
								borderStyle.Roundness,
								borderStyle.Color,
								borderStyle.Thickness,
								options.InteriorColor,
								options.InteriorColor2);
						}

					// stop if the graph is too small to render
					if (graphRect.Width < 1 || graphRect.Height <= 1)
						{
						// With a width under 1 or a height of 1 or less there is no room for data,
						// so a loading icon sized to the client area is drawn instead; the finally
						// block still runs on this return.
						RenderIcon(g, graphLayout);
						return;
						}


					// preserve clipping region
					Region oldClip = g.Clip;

					XYTransform transform;

					// render the axes, and setup clipping for points and lines!
					if (axes != null)
						{
						// The transform uses scales taken from the bounds' spreads rather than the
						// scaleX and scaleY chosen above, while axes.Draw receives both. Axis
						// drawing is clipped to the axis area.
						transform = new XYTransform(graphRect, dataBounds, graphRect.Height / dataBounds.SpreadY, graphRect.Width / dataBounds.SpreadX, series.Stats.NumberOfDataPoints);

						g.SetClip(graphLayout.AxisAreaRect);
						axes.Draw(g, series, graphLayout.AxisAreaRect, scaleX, scaleY, dataBounds, transform);
						}
					

					// Data is then clipped to the graph rectangle grown by one pixel each way,
					// leaving a small allowance for strokes on the boundary.
					RectangleF outerGraphRect = graphRect;
					outerGraphRect.Inflate(1, 1);
					g.SetClip(outerGraphRect);

					// render the average line
					double avgLineY = (graphRect.Top + graphRect.Height) 
						- (Math.Abs(stats.AverageY - (options.ScaleYMethod == SparkLineRenderOptions.ScaleMethod.ToFit ? stats.MinY : dataBounds.MinY)) * scaleY);

					// render the standard dev
					if (options.ShouldRenderElement(SparkLineRenderOptions.DisplayElement.StandardDeviation))
						{
						// The band is stddev times scaleY tall and centred on the average line.
						// That line's Y is the bottom minus the average's offset from the minimum
						// times scaleY. ToFit measures from the series minimum and other methods
						// from the bounds. Example: top 0, height 100, average 30, minimum 10 and
						// scaleY 2 give 100 - 40 = 60.
						RectangleF devRect = new RectangleF();
						devRect.Width = graphRect.Width;
						devRect.Height = (float)(stats.StandardDeviationY * scaleY);
						devRect.X = graphRect.Left;
						devRect.Y = (float)(avgLineY - devRect.Height / 2);
						using (LinearGradientBrush brush = new LinearGradientBrush(devRect,
							options.StandardDevColor2,
							options.StandardDevColor1,
							LinearGradientMode.Vertical))
							{
							// A bell shape peaking at the middle puts StandardDevColor1 along the
							// average line and fades to StandardDevColor2 at both band edges.
							brush.SetSigmaBellShape(0.5F, 1.0F);
							g.FillRectangle(brush, devRect);
							}
						}

					// render under shade if applicable
					if (options.ShouldRenderElement(SparkLineRenderOptions.DisplayElement.UnderShade)
						&& (options.ChartType == SparkLineRenderOptions.ChartMethodType.LineChart))
						{
						// The path drops from the bottom edge up to the first point, follows the
						// line, and returns to the bottom under the last point, enclosing the area
						// under the curve; it is used only for line charts.
						GraphicsPath shadePath = new GraphicsPath();
						shadePath.AddLine(new PointF(points[0].X, graphRect.Bottom), points[0]);
						shadePath.AddLines(points);
						shadePath.AddLine(points[points.Length - 1], new PointF(points[points.Length - 1].X, graphRect.Bottom));

						Region areaUnderCurve = new Region(shadePath);

						// Opacity is a fraction scaled to alpha, so 0.5 gives alpha 127.
						using (Brush shadeBrush = new SolidBrush(Color.FromArgb((int)(options.UnderShadeOpacity * 255), options.UnderShadeColor)))
							g.FillRegion(shadeBrush, areaUnderCurve);
						}

					// render average line
					if (options.ShouldRenderElement(SparkLineRenderOptions.DisplayElement.Average))
						{
						using (Pen pAvg = new Pen(options.AverageLineStyle.Color,
							options.AverageLineStyle.Thickness))
							{
							pAvg.DashStyle = options.AverageLineStyle.DashStyle;
							g.DrawLine(pAvg, graphRect.Left, (float)avgLineY, graphRect.Right, (float)avgLineY);
							}
						// The recorded bounds are a strip as tall as the pen, centred on the
						// average line, and stay on the series after the call.
						float thickness = options.AverageLineStyle.Thickness / 2;
						series.AverageLineBounds = new RectangleF(graphRect.Left, (float)avgLineY - thickness, graphRect.Width, options.AverageLineStyle.Thickness);
						}

					// render the line
					if (options.ShouldRenderElement(SparkLineRenderOptions.DisplayElement.Lines))
						{
						if (options.ChartType == SparkLineRenderOptions.ChartMethodType.LineChart)
							{
							using (Pen pLine = new Pen(options.LineStyle.Color,
								options.LineStyle.Thickness))
								{
								pLine.DashStyle = options.LineStyle.DashStyle;
								// SmoothCurve draws Bezier segments through the points instead of
								// straight segments.
								if (options.SmoothCurve)
									g.DrawBeziers(pLine, points);
								else
									g.DrawLines(pLine, points);
								}
							}
						else
							{
							// Bar chart: the bar width is the spacing of the first two points less
							// a 5 px gap. Points 12 px apart give 7 px bars. Points 4 px apart
							// drop the gap and give 4 px bars. With two or fewer points, the line
							// thickness is the width.
							float gap = 5;
							float barBounds = options.LineStyle.Thickness;
							if (points.Length > 2)
								{
								float dist = points[1].X - points[0].X;
								if (dist <= gap)
									gap = 0; //if gap between bars is <= 5 pixels, don't try to use a gap
								barBounds = Math.Max(1, dist - gap);
								}
							using (Pen flatPen = new Pen(options.BarOutlineStyle.Color, options.BarOutlineStyle.Thickness))
								{
								flatPen.DashStyle = options.BarOutlineStyle.DashStyle;
								// draw bars

								for (int i = 0; i < points.Length; i++)
									{
									PointF pt = points[i];
									// Bars one pixel tall or shorter are skipped; each bar is
									// centred on its point and runs down to the bottom edge.
									if (graphRect.Bottom - pt.Y > 1)
										{
										RectangleF barRect = new RectangleF(pt.X - barBounds/2, pt.Y, barBounds, graphRect.Bottom - pt.Y);
										using (LinearGradientBrush gradient = new LinearGradientBrush(barRect,
											options.LineStyle.Color,
											ControlPaint.LightLight(options.LineStyle.Color),
											LinearGradientMode.Horizontal))
											{
											// Puts the lightened colour a quarter of the way
											// across the bar, fading back to the line colour at
											// both sides.
											gradient.SetSigmaBellShape(0.25f, 1.0f);
											g.FillRectangle(gradient, barRect);
											// The outline is skipped unless the bar is wider than
											// two outline thicknesses, so narrow bars are not
											// swallowed by their outline.
											if (barBounds > options.BarOutlineStyle.Thickness * 2)
												g.DrawRectangle(flatPen, barRect.Left, barRect.Top, barRect.Width, barRect.Height);
											}
										}
									}
								}
							}
						}

					// clear clip back to whole band
					g.Clip = oldClip;

					// draw points
					if (options.ShouldRenderElement(SparkLineRenderOptions.DisplayElement.Points))
						foreach (SparkLineDataPoint dataPoint in series.Data)
							DrawPoint(g, dataPoint, options, _renderBrushes);

					// draw last value
					if (options.ShouldRenderElement(SparkLineRenderOptions.DisplayElement.FinalValue))
						{
						// The last point is drawn again after all the others, so its marker sits
						// on top; this requires at least one data point.
						SparkLineDataPoint dataPoint = series.Data[series.Data.Count - 1];
						DrawPoint(g, dataPoint, options, _renderBrushes);
						}

					// draw the title & overlay text
					if (graphLayout.TitleRect != RectangleF.Empty && title != null)
						{
						// title
						if (graphLayout.TitleTextRect != RectangleF.Empty)
							{
							// Title and subtitle are drawn only into rectangles CalcLayout
							// reserved, each with its own alignment, font and colour.
							using (StringFormat format = new StringFormat())
								{
								format.Alignment = title.TextStyle.Alignment;
								using (Brush brush = new SolidBrush(title.TextStyle.Color))
									g.DrawString(title.Text, title.TextStyle.Font, brush, graphLayout.TitleTextRect, format);
								}
							}

						// sub title
						if (graphLayout.TitleSubTextRect != RectangleF.Empty)
							{
							using (StringFormat format = new StringFormat())
								{
								format.Alignment = title.SubTextStyle.Alignment;
								using (Brush brush = new SolidBrush(title.SubTextStyle.Color))
									g.DrawString(title.SubText, title.SubTextStyle.Font, brush, graphLayout.TitleSubTextRect, format);
								}
							}
						}

					// draw overlay text
					if (graphLayout.GraphRect != RectangleF.Empty
						&& title != null
						&& !string.IsNullOrEmpty(title.OverlayText))
						{
						// Overlay text spans the whole graph rectangle and is drawn on top of the
						// data.
						using (StringFormat format = new StringFormat())
							{
							format.Alignment = title.OverlayTextStyle.Alignment;
							using (Brush brush = new SolidBrush(title.OverlayTextStyle.Color))
								g.DrawString(title.OverlayText, title.OverlayTextStyle.Font, brush, graphLayout.GraphRect, format);
							}
						}
					}
				catch (Exception ex)
					{
					// The error frame covers the client area; smoothing and brushes are still
					// restored in finally.
					RenderError(g, options, ex, graphLayout.ClientRect, series, title, borderStyle);
					}
				finally
					{
					// Releasing here makes the next series, which may have different options,
					// build fresh brushes.
					if (_renderBrushes != null)
						{
						_renderBrushes.Release();
						_renderBrushes = null;
						}
					g.SmoothingMode = old;
					}
				}

			/// <summary>
			/// Holds the brushes for one render call. A style colour of Transparent leaves its
			/// brush null, and that fill is then skipped when drawing points.
			/// </summary>
			protected class RenderBrushes
				{
				/// <summary>
				/// Each pair holds the fill and outline brushes for one marker kind: ordinary,
				/// last, maximum and minimum.
				/// </summary>
				public Brush PointOutlineBrush;
				public Brush PointBrush;
				public Brush FinalValueBrush;
				public Brush FinalOutlineBrush;
				public Brush MaxPointOutlineBrush;
				public Brush MaxPointBrush;
				public Brush MinPointOutlineBrush;
				public Brush MinPointBrush;

				public RenderBrushes(SparkLineRenderOptions options)
					{
					if (options.DefaultPointStyle.Color != Color.Transparent)
						PointBrush = new SolidBrush(options.DefaultPointStyle.Color);
					if (options.DefaultPointStyle.OutlineColor != Color.Transparent)
						PointOutlineBrush = new SolidBrush(options.DefaultPointStyle.OutlineColor);

					if (options.LastValuePointStyle.Color != Color.Transparent)
						FinalValueBrush = new SolidBrush(options.LastValuePointStyle.Color);
					if (options.LastValuePointStyle.OutlineColor != Color.Transparent)
						FinalOutlineBrush = new SolidBrush(options.LastValuePointStyle.OutlineColor);

					if (options.MaxValuePointStyle.Color != Color.Transparent)
						MaxPointBrush = new SolidBrush(options.MaxValuePointStyle.Color);
					if (options.MaxValuePointStyle.OutlineColor != Color.Transparent)
						MaxPointOutlineBrush = new SolidBrush(options.MaxValuePointStyle.OutlineColor);

					if (options.MinValuePointStyle.Color != Color.Transparent)
						MinPointBrush = new SolidBrush(options.MinValuePointStyle.Color);
					if (options.MinValuePointStyle.OutlineColor != Color.Transparent)
						MinPointOutlineBrush = new SolidBrush(options.MinValuePointStyle.OutlineColor);
					}

				/// <summary>
				/// Disposes each brush that exists and nulls it, so a second call does nothing.
				/// </summary>
				public void Release()
					{
					if (PointBrush != null)
						{
						PointBrush.Dispose();
						PointBrush = null;
						}
					if (PointOutlineBrush != null)
						{
						PointOutlineBrush.Dispose();
						PointOutlineBrush = null;
						}

					if (FinalOutlineBrush != null)
						{
						FinalOutlineBrush.Dispose();
						FinalOutlineBrush = null;
						}
					if (FinalValueBrush != null)
						{
						FinalValueBrush.Dispose();
						FinalValueBrush = null;
						}

					if (MaxPointBrush != null)
						{
						MaxPointBrush.Dispose();
						MaxPointBrush = null;
						}
					if (MaxPointOutlineBrush != null)
						{
						MaxPointOutlineBrush.Dispose();
						MaxPointOutlineBrush = null;
						}

					if (MinPointBrush != null)
						{
						MinPointBrush.Dispose();
						MinPointBrush = null;
						}
					if (MinPointOutlineBrush != null)
						{
						MinPointOutlineBrush.Dispose();
						MinPointOutlineBrush = null;
						}
					}

				/// <summary>
				/// A point of several kinds gets the first match in the order last, maximum,
				/// minimum, so the last value's style wins over an extreme. The result may be null
				/// when that style's colour is Transparent.
				/// </summary>
				public Brush GetBrush(SparkLineDataPoint dp)
					{
					if (dp.IsOfType(SparkLineDataPoint.PointType.Last))
						return FinalValueBrush;
					if (dp.IsOfType(SparkLineDataPoint.PointType.Max))
						return MaxPointBrush;
					if (dp.IsOfType(SparkLineDataPoint.PointType.Min))
						return MinPointBrush;
					return PointBrush;
					}

				/// <summary>
				/// Uses the same precedence as GetBrush for the outline brush.
				/// </summary>
				public Brush GetOutlineBrush(SparkLineDataPoint dp)
					{
					if (dp.IsOfType(SparkLineDataPoint.PointType.Last))
						return FinalOutlineBrush;
					if (dp.IsOfType(SparkLineDataPoint.PointType.Max))
						return MaxPointOutlineBrush;
					if (dp.IsOfType(SparkLineDataPoint.PointType.Min))
						return MinPointOutlineBrush;
					return PointOutlineBrush;
					}
				}


			/// <summary>
			/// Draws one marker centred on its stored pixel point. When outlines apply, an ellipse
			/// enlarged by OutlineWidth on each side is filled first and the dot is drawn over it,
			/// leaving a ring: size 6 with width 1 gives an 8 px outline under a 6 px dot. The
			/// outline needs a nonzero width, the PointBreaks element and a non-null brush. A null
			/// fill brush draws no dot.
			/// </summary>
			protected virtual void DrawPoint(Graphics g, SparkLineDataPoint dataPoint, SparkLineRenderOptions options, RenderBrushes renderBrushes)
				{
				PointF pt = dataPoint.RenderedPoint;
				PointStyle pStyle = options.GetPointStyle(dataPoint);

				SizeF sz = pStyle.Size;

				Brush brush = renderBrushes.GetBrush(dataPoint);
				Brush outlineBrush = renderBrushes.GetOutlineBrush(dataPoint);

				if (pStyle.OutlineWidth != 0 && options.ShouldRenderElement(SparkLineRenderOptions.DisplayElement.PointBreaks) && outlineBrush != null)
					{
					SizeF olSize = new SizeF(
						sz.Width + 2 * pStyle.OutlineWidth,
						sz.Height + 2 * pStyle.OutlineWidth);
					float hws = olSize.Width / 2;
					float hhs = olSize.Height / 2;
					g.FillEllipse(outlineBrush, pt.X - hws, pt.Y - hhs, olSize.Width, olSize.Height);
					}
				float hw = (sz.Width) / 2;
				float hh = (sz.Height) / 2;
				if (brush != null)
					g.FillEllipse(brush, pt.X - hw, pt.Y - hh, sz.Width, sz.Height);
				}

			/// <summary>
			/// Maps each data value to pixels. When both the bounds and the series carry X values,
			/// X is the value's offset from the minimum times scaleX. Otherwise points are spaced
			/// evenly by index: width 90 with 10 points gives steps of 10 px, so index 3 sits at
			/// Left + 30. Y is measured up from the bottom. ToFit measures from the series' own
			/// minimum; Custom and ToList measure from the given bounds.
			/// </summary>
			protected virtual void GeneratePoints(SparkLineSeries series, RectangleF rect, double scaleX, double scaleY, GraphDataBounds dataBounds)
				{
				double barWidth = (double)rect.Width / (double)(series.Stats.NumberOfDataPoints - 1);

				int i = 0;
				bool useScaling = series.Options.ScaleYMethod == SparkLineRenderOptions.ScaleMethod.ToFit;
				foreach (SparkLineDataPoint dp in series.Data)
					{
					// calc render point
					PointF renderPoint = new PointF();
					if (dataBounds.HasXAxisValues && series.Stats.HasXValues)
						renderPoint.X = (float)(rect.Left + Math.Abs(dp.ValueX - (useScaling ? series.Stats.MinX : dataBounds.MinX)) * scaleX);
					else
						renderPoint.X = (float)(rect.Left + (i * barWidth));
					renderPoint.Y = (float)(rect.Bottom - Math.Abs(dp.ValueY - (useScaling ? series.Stats.MinY : dataBounds.MinY)) * scaleY);

					dp.RenderedPoint = renderPoint;
					i++;
					}
				}

			/// <summary>
			/// Picks the largest loading image whose threshold (32, 24 or 16 px) the client area
			/// meets in both dimensions, then centres it; below 16 px nothing is drawn. A 40 by 20
			/// area meets only the 16 px threshold.
			/// </summary>
			public void RenderIcon(Graphics g, LayoutRects layout)
				{
				Point center = new Point(layout.ClientRect.Left + layout.ClientRect.Width / 2,
					layout.ClientRect.Top + layout.ClientRect.Height / 2);

				// get the icon
				Image image = null;
				if (layout.ClientRect.Width >= 32 &&
					layout.ClientRect.Height >= 32)
					image = Resources.loading32;
				else if (layout.ClientRect.Width >= 24 &&
					layout.ClientRect.Height >= 24)
					image = Resources.loading4;
				else if (layout.ClientRect.Width >= 16 &&
					layout.ClientRect.Height >= 16)
					image = Resources.loading16;

				// draw it
				if (image != null)
					g.DrawImage(image, center.X - image.Width / 2, center.Y - image.Height / 2);
				}

			/// <summary>
			/// Logs the exception, repaints the area with the back colour, and draws the border in
			/// the error line colour. It then centres a stop icon chosen by width alone: 20 or less
			/// gets none, under 32 gets Stop16, under 48 gets Stop24, and anything wider gets
			/// Stop32. Any failure in here is swallowed, so an error during error display does not
			/// escape the paint.
			/// </summary>
			public void RenderError(Graphics g, SparkLineRenderOptions options, Exception ex, Rectangle rect, SparkLineSeries series, GraphTitle title, BorderStyle borderStyle)
				{
				LogService.Instance.Write(ex);
				// if there is a fatal error rendering, still show the rounded area + border, to indicate the error, with an "Stop" icon

				try
					{
					// background shade
					using (SolidBrush brush = new SolidBrush(options.BackColor))
						g.FillRectangle(brush, rect);
					// border without title info
					if (borderStyle != null && borderStyle.Visible)
						GraphicOps.DrawRoundedArea(g, rect, borderStyle.Roundness, options.ErrorLineStyle.Color, borderStyle.Thickness, options.InteriorColor);

					// show stop icon
					Single size = rect.Width;
					Image img = Resources.Stop32;
					if (size <= 20)
						img = null;
					else if (size < 32)
						img = Resources.Stop16;
					else if (size < 48)
						img = Resources.Stop24;
					if (img != null)
						{
						Point center = new Point(rect.Left + (rect.Width - img.Width) / 2,
							rect.Top + (rect.Height - img.Height) / 2);
						g.DrawImage(img, center);
						}
					}
				catch (Exception)
					{
					//if you have an error while trying to show a fatal error, just continue
					}
				}

			#endregion

			#region [--- Layout ---]
			/// <summary>
			/// If there is any text, it will be allocated space.
			/// Border is the same as the client rect.
			/// Client rect contains the points & graph area shape (roundedness, and outline).
			/// Data area is the space in the Client rect that will not be clipped, except for the axes.
			/// Always, Data area is contained within the grap area which is within the clientRect, unless no client is rendered.
			/// </summary>
			public class LayoutRects
				{
				/// <summary>
				/// ClientRect is the full target. The other rectangles are carved from it by
				/// CalcLayout and stay Empty when their area is not reserved, which the title
				/// drawing tests for.
				/// </summary>
				public Rectangle ClientRect = Rectangle.Empty;
				public RectangleF GraphRect = Rectangle.Empty;
				public RectangleF TitleRect = Rectangle.Empty;
				// title of the curve
				public RectangleF TitleTextRect = Rectangle.Empty;
				// sub title shows the range
				public RectangleF TitleSubTextRect = Rectangle.Empty;
				public RectangleF AxisAreaRect = Rectangle.Empty;
				public double BarWidth;
				}

			/// <summary>
			/// Carves the client rectangle in a fixed order. The border is deflated, a title strip
			/// is cut from the top or bottom, and the axes reserve their share. The options margin
			/// is removed and the rest is inset by half the point size. borderStyle must be
			/// non-null because Visible is read unconditionally; options and title may be null.
			/// </summary>
			public LayoutRects CalcLayout(Graphics g, Rectangle clientRect, SparkLineRenderOptions options, GraphTitle title, BorderStyle borderStyle, GraphAxes axes)
				{
				// The insets keep edge markers inside the graph: point width 6 and line thickness
				// 2 give hm = (int)(1 + 6 / 2) = 4.
				int hm = options == null ? 0 : (int)(1f + Math.Max(options.DefaultPointStyle.Size.Width, options.LineStyle.Thickness) / 2);
				int vm = options == null ? 0 : (int)(1f + options.DefaultPointStyle.Size.Height / 2);

				LayoutRects layout = new LayoutRects();
				// return the border rect as the client rect - throws off size calcs, but that's really not our concern
				layout.ClientRect = clientRect;

				Padding innerMargin = options == null ? new Padding() : options.Margin;

				RectangleF outLay = clientRect;
				if (borderStyle.Visible)
					outLay = borderStyle.Deflate(outLay);

				// calculate the title
				if (title != null && title.Position != GraphTitle.TitlePosition.None)
					{
					// first sum the size of all
					bool hasTitle = !string.IsNullOrEmpty(title.Text);
					bool hasSubTitle = !string.IsNullOrEmpty(title.SubText);

					SizeF titleSize = SizeF.Empty;
					if (hasTitle)
						titleSize = g.MeasureString(title.Text, title.TextStyle.Font);

					SizeF subTitleSize = SizeF.Empty;
					if (hasSubTitle)
						subTitleSize = g.MeasureString(title.SubText, title.SubTextStyle.Font);

					SizeF totalSize = SizeF.Empty;
					if (hasTitle) totalSize += titleSize;
					if (hasSubTitle) totalSize += subTitleSize;

					// The strip height adds the text heights and their margins. Text of 14 and 12
					// px, a title margin of 4 vertical and 2 per text style give 34 px.
					totalSize.Width += title.Margin.Horizontal + title.TextStyle.Margin.Horizontal;
					totalSize.Height += title.Margin.Vertical +
						(hasTitle ? title.TextStyle.Margin.Vertical : 0)
						+ (hasSubTitle ? title.SubTextStyle.Margin.Vertical : 0);

					// Top shifts the remaining area down, and every other position takes the strip
					// from the bottom. The title rectangle is placed from the client rectangle,
					// not from the border-deflated area.
					switch (title.Position)
						{
						case GraphTitle.TitlePosition.Top:
							outLay.Location = new PointF(outLay.Left, outLay.Top + totalSize.Height);
							outLay.Height -= totalSize.Height;
							layout.TitleRect = new RectangleF(clientRect.Left + title.Margin.Left, clientRect.Top + title.Margin.Top, clientRect.Width - title.Margin.Horizontal, (totalSize.Height));
							break;
						default:
							outLay.Height -= totalSize.Height;
							layout.TitleRect = new RectangleF(clientRect.Left + title.Margin.Left, clientRect.Bottom - (totalSize.Height), clientRect.Width - title.Margin.Horizontal, (totalSize.Height));
							break;
						}

					if (hasTitle)
						layout.TitleTextRect = new RectangleF(
							layout.TitleRect.Left + title.Margin.Left + title.TextStyle.Margin.Left,
							layout.TitleRect.Top + title.Margin.Top + title.TextStyle.Margin.Top,
							layout.TitleRect.Width - title.Margin.Horizontal - title.TextStyle.Margin.Horizontal,
							titleSize.Height);
					// The subtitle sits under the title text and shares its left edge and width.
					if (hasSubTitle)
						layout.TitleSubTextRect = new RectangleF(
							layout.TitleTextRect.Left,
							layout.TitleTextRect.Bottom + title.TextStyle.Margin.Bottom + title.SubTextStyle.Margin.Top,
							layout.TitleTextRect.Width,
							subTitleSize.Height);
					}

				// the axes area rect is simply the original area unused
				if (axes != null)
					{
					// The axis area is what remains after the border and title; the axes draw into
					// it, while data goes into the smaller rectangle that ReserveArea returns.
					layout.AxisAreaRect = outLay;
					outLay = axes.ReserveArea(g, outLay);
					}

				// the graph rect is the inner-most area
				layout.GraphRect = outLay;
				// The margin shrinks the graph area on each side, then the marker inset is applied
				// on top.
				layout.GraphRect.Location = new PointF(outLay.Left + innerMargin.Left, outLay.Top + innerMargin.Top);
				layout.GraphRect.Size = new SizeF(outLay.Width - innerMargin.Horizontal, outLay.Height - innerMargin.Vertical);

				// inset the graph rect so the edge points have no chance of overlapping the outline
				layout.GraphRect.Inflate(-hm, -vm);

				return layout;
				}

			#endregion


			#region --- Data Bound Classes ---

			/// <summary>
			/// Value ranges that one series, or a whole ToList group, is scaled against. The
			/// parameterless constructor leaves everything zero and false for the caller to fill.
			/// </summary>
			public class GraphDataBounds
				{
				public double SpreadY, MaxY, MinY, SpreadX, MinX, MaxX;
				public bool HasXAxisValues;

				public GraphDataBounds() { }
					
				public GraphDataBounds(double spreadY, double minY, double maxY, double spreadX, double minX, double maxX, bool hasXAxisValues)
					{
					this.SpreadY = spreadY;
					this.MinY = minY;
					this.MaxY = maxY;
					this.SpreadX = spreadX;
					this.MinX = minX;
					this.MaxX = maxX;
					this.HasXAxisValues = hasXAxisValues;
					}
				}

			#endregion
			}
		}
