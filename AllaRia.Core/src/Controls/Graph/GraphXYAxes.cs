/*
 * Lays out and draws the left vertical axis and bottom horizontal axis of a spark-line graph.
 * ReserveArea shrinks the drawing rectangle by the room both axes need. Draw repeats the same
 * measurement to place the axis line, passes a rectangle covering the plot plus both tick lengths
 * to DrawTicks, and then draws the vertical Y title and the X title. DrawTicks maps screen
 * positions back to data values through the ICoordinateTransform to build labels. On the X axis it
 * places ticks either at tenths of the width or at rendered data points. Both axes are built
 * lazily with default styles.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace AllaRia.Core.Controls.Graph {
	/// <summary>
	/// Of Margin, only Right is read by the layout and drawing code here.
	/// </summary>
	[
	Serializable,
	TypeConverter(typeof(ExpandableObjectConverter))
	]
	public class GraphXYAxes : GraphAxes, IStyledWithPadding {
		#region Public properties
		[
		Category("Axis"),
		DeepCopy,
		Description("Y-Axis")
		]
		public GraphAxis YAxis {
			// A null field is replaced on each read, so assigning null restores a default vertical
			// axis whose labels keep a 2-pixel right gap and whose title is far-aligned.
			get {
				if(_yaxis == null) {
					_yaxis = new GraphAxis(GraphAxis.OrientationType.Vertical);

					_yaxis.LabelStyle.Margin = new Padding(0, 0, 2, 0);
					_yaxis.TitleStyle.Alignment = StringAlignment.Far;
				}
				return _yaxis;
			}
			set {
				_yaxis = value;
			}
		}

		[
		DeepCopy,
		Category("Axis"),
		Description("X-Axis")
		]
		public GraphAxis XAxis {
			// As with YAxis, a null value is rebuilt on the next read, here as a horizontal axis
			// with a centered title.
			get {
				if(_xaxis == null) {
					_xaxis = new GraphAxis(GraphAxis.OrientationType.Horizontal);

					// Center justify the title
					_xaxis.TitleStyle.Alignment = StringAlignment.Center;
				}
				return _xaxis;
			}
			set {
				_xaxis = value;
			}
		}

		[
		Category("Axis"),
		Description("Padding around the outer edges of the element")
		]
		public Padding Margin {
			get { return _margin; }
			set { _margin = value; }
		}
		Padding _margin = Padding.Empty;
		#endregion

		#region Private fields
		GraphAxis _yaxis;

		GraphAxis _xaxis;
		#endregion

		#region Construction and initialization

		/// <summary>
		/// Reserves 5 pixels to the right of the X axis.
		/// </summary>
		public GraphXYAxes() {
			Margin = new Padding(0, 0, 5, 0);
		}

		#endregion

		#region Internal logic

		/// <summary>
		/// Cuts the Y axis width plus its horizontal margins from the left, the X axis height plus
		/// its vertical margins from the bottom, and Margin.Right from the right, leaving the top
		/// unchanged. The X axis is measured against the already narrowed size. For example, area
		/// (0,0,200,100), Y width 30 with margins 2, X height 20 with no margins, and Margin.Right
		/// 5 give (32,0,163,80).
		/// </summary>
		public override RectangleF ReserveArea(Graphics g, RectangleF rectArea) {
			// Create a new rectangle large enough for drawing all the stuff we need to draw
			RectangleF newRect = rectArea;

			// Adjust for the y axis
			SizeF ySize = YAxis.GetLayoutSize(g, newRect.Size);
			
			// The total width taken up by the y axis, including outer margins
			float yWidth = ySize.Width + YAxis.Margin.Horizontal;

			// Adjust our rectangle
			newRect.Width -= yWidth;
			newRect.X += yWidth;

			// Adjust for the x axis
			SizeF xSize = XAxis.GetLayoutSize(g, newRect.Size);

			// The total height taken up by the x axis, including outer margins
			float xHeight = xSize.Height + XAxis.Margin.Vertical;
	
			// Adjust our rectangle again
			newRect.Height -= (xHeight);

			// Make sure we have adequate room on the right-hand side
			newRect.Width -= Margin.Right;

			return newRect;
		}

		/// <summary>
		/// Re-measures both axes the same way ReserveArea does, so the axis rectangles computed
		/// here border the plot area that ReserveArea returned.
		/// </summary>
		public override void Draw(
			Graphics g, SparkLineSeries series, RectangleF rect,
			double scaleX, double scaleY, 
			SparkLineRenderer.GraphDataBounds dataBounds, ICoordinateTransform transformer) {

			// Create a new rectangle large enough for drawing all the stuff we need to draw
			RectangleF newRect = rect;

			// Adjust for the y axis
			SizeF ySize = YAxis.GetLayoutSize(g, newRect.Size);
			
			float yWidth = ySize.Width + YAxis.Margin.Horizontal;

			// Adjust our rectangle
			newRect.Width -= yWidth;
			newRect.X += yWidth;

			// Adjust for the x axis
			SizeF xSize = XAxis.GetLayoutSize(g, newRect.Size);

			// Spans from the outer top-left corner down to where the X axis band starts, because
			// the X layout height is subtracted from the Y layout height.
			RectangleF yAxisRect = new RectangleF(
				rect.Left, rect.Top, ySize.Width, ySize.Height - xSize.Height);

			// Starts after the Y axis width and its margins, sits on the outer bottom edge, and is
			// shortened by Margin.Right.
			RectangleF xAxisRect = new RectangleF(
				newRect.Left,
				rect.Bottom - xSize.Height,
				xSize.Width - Margin.Right,
				xSize.Height);

			// Create a list of points for the axes and then draw the line
			List<PointF> points = new List<PointF>();
			
			// If we're supposed to show the y axis, add a point at the top right corner
			if(YAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Axis)) {
				points.Add(new PointF(yAxisRect.Right, yAxisRect.Top));
			}
			
			// Add a point where the axes meet
			points.Add(new PointF(yAxisRect.Right, xAxisRect.Top));
			
			// If we're supposed to show the x axis, add a point at the bottom right corner
			if(XAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Axis)) {
				points.Add(new PointF(xAxisRect.Right, xAxisRect.Top));
			}
			
			// One point means neither axis line is shown. Two points give a single segment, and
			// three points give an L shape. Both segments use the Y axis color and thickness.
			if(points.Count > 1) {
				using(Pen yAxisPen = new Pen(YAxis.Color, YAxis.Thickness)) {
					g.DrawLines(yAxisPen, points.ToArray());
				}
			}

			// Big rectangle used for drawing ticks
			RectangleF ticksRect = new RectangleF(
				yAxisRect.Right - YAxis.TickSize,
				yAxisRect.Top,
				((xAxisRect.Right - yAxisRect.Right) + YAxis.TickSize),
				((xAxisRect.Top - yAxisRect.Top) + XAxis.TickSize));

			// Defer to the ticks method
			DrawTicks(g, series, ticksRect, scaleX, scaleY, dataBounds, transformer);

			#region Draw the y axis title
			// The title needs both the Title element enabled and non-empty text.
			if(YAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Title) &&
				!String.IsNullOrEmpty(YAxis.Title)) {

				using(Brush titleBrush = new SolidBrush(YAxis.TitleStyle.Color)) {
					using(Font titleFont = new Font(
						YAxis.TitleStyle.Font.Name,
						YAxis.TitleStyle.Font.Size,
						YAxis.TitleStyle.Font.Style)) {
						
						#region Calculate sizes
						SizeF textSize = g.MeasureString(YAxis.Title, titleFont);

						float fontWidth = textSize.Width;
						#endregion

						#region Draw text

						// We need to rotate left so that the text will be rotated vertically
						RectangleF textRect = new RectangleF(
							yAxisRect.Left + YAxis.TitleStyle.Margin.Left, yAxisRect.Top,
							yAxisRect.Width, yAxisRect.Height);

						// DirectionVertical draws the text top to bottom inside the Y axis
						// rectangle, shifted right by the title's left margin.
						StringFormat format = new StringFormat();
						format.Alignment = YAxis.LabelStyle.Alignment;
						format.FormatFlags = StringFormatFlags.DirectionVertical;

						g.DrawString(YAxis.Title, titleFont, titleBrush, textRect, format);
						#endregion
					}
				}
			}
			#endregion

			#region Draw the x axis title
			if(XAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Title) &&
				!String.IsNullOrEmpty(XAxis.Title)) {

				using(Brush titleBrush = new SolidBrush(XAxis.TitleStyle.Color)) {

					using(Font titleFont = new Font(
						XAxis.TitleStyle.Font.Name,
						XAxis.TitleStyle.Font.Size,
						XAxis.TitleStyle.Font.Style)) {
						
						#region Calculate sizes
						SizeF textSize = g.MeasureString(XAxis.Title, titleFont);

						// The bottom margin is added so that the text rectangle ends at the bottom
						// of the X axis band and spans the full outer width.
						float fontHeight = textSize.Height + XAxis.TitleStyle.Margin.Bottom;
						#endregion

						#region Draw text

						RectangleF textRect = new RectangleF(
							rect.Left, xAxisRect.Bottom - fontHeight, 
							rect.Width, fontHeight);

						StringFormat format = new StringFormat();
						format.Alignment = XAxis.LabelStyle.Alignment;

						g.DrawString(XAxis.Title, titleFont, titleBrush, textRect, format);
						#endregion
					}
				}
			}
			#endregion
		}
		#endregion

		/// <summary>
		/// The rect reaches TickSize left of the Y axis line and TickSize below the X axis line.
		/// graphRect removes those strips to give the plot region between the axes.
		/// </summary>
		public void DrawTicks(Graphics g, SparkLineSeries series,
			RectangleF rect, double scaleX, double scaleY, 
			SparkLineRenderer.GraphDataBounds dataBounds, ICoordinateTransform transformer) 
		{

			SmoothingMode oldMode = g.SmoothingMode;
			// Anti-aliasing is turned off while thin tick and grid lines are drawn, and the old
			// mode is restored at the end.
			g.SmoothingMode = SmoothingMode.None;
			
			#region Figure out some coordinates

			RectangleF graphRect = new RectangleF(
				rect.Left + YAxis.TickSize,
				rect.Top,
				rect.Width - YAxis.TickSize,
				rect.Height - XAxis.TickSize);
			#endregion

			#region Check whether we need to show stuff on the y-axis
			bool yShowValues = 
				YAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Labels) &&
				!String.IsNullOrEmpty(YAxis.LabelFormat);

			// The label-style alignment is replaced with Far on the next statement, so each Y
			// label ends at its anchor to the left of the plot.
			StringFormat yFormat = new StringFormat();
			yFormat.Alignment = YAxis.LabelStyle.Alignment;

			// Right align the text
			yFormat.Alignment = StringAlignment.Far;

			#endregion

			#region Render the y Axis
			if(YAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Ticks) ||
				YAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Grid) ||
				YAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Labels)) {

				// When no tick color is set (Color.Empty), the tick pen falls back to the axis
				// color.
				using(Pen tickPen = new Pen(
					YAxis.TickStyle.Color != Color.Empty ? YAxis.TickStyle.Color : YAxis.Color,
					YAxis.TickStyle.Thickness)) {
	
					using(Pen gridPen = new Pen(YAxis.GridStyle.Color, YAxis.GridStyle.Thickness)) {
	
						using(Font valueFont = new Font(
							YAxis.LabelStyle.Font.Name,
							YAxis.LabelStyle.Font.Size,
							YAxis.LabelStyle.Font.Style)) {

							using(Brush valueBrush = new SolidBrush(YAxis.LabelStyle.Color)) {
						
								tickPen.DashStyle = YAxis.TickStyle.DashStyle;
								gridPen.DashStyle = YAxis.GridStyle.DashStyle;

								#region Draw the labels
								SizeF textSize = g.MeasureString("X", valueFont);

								// Screen Y grows downward, so the data maximum maps to the smaller
								// screen value.
								double minY = transformer.GetScreenValueY(dataBounds.MaxY);
								double maxY = transformer.GetScreenValueY(dataBounds.MinY);
								// The step is a tenth of the screen span, but never less than one
								// text line plus the label's vertical margins. For example, with a
								// 200-pixel span, text height 12 and margins 2, the step is
								// max(20, 14) = 20. The loop bound of maxY + 1 lets the bottom
								// line be reached despite rounding.
								double screenInterval = Math.Max(
									(maxY - minY) / 10.0,
									(float)textSize.Height + YAxis.LabelStyle.Margin.Vertical);

								// Go from top to bottom (which in screen coordinates is
								// low to high value)
								for(double y = minY; y <= maxY + 1.0; y += screenInterval) {
									
									// Draw the grid line
									if(YAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Grid)) {
										// The grid line starts past the tick and half the axis
										// thickness, so it does not paint over the axis line.
										g.DrawLine(gridPen, 
											rect.Left + YAxis.TickSize + YAxis.Thickness / 2.0F,
											(float)y,
											rect.Right, (float)y);
									}
					
									// Draw the tick
									if(YAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Ticks)) {
										g.DrawLine(tickPen, 
											rect.Left, (float)y,
											rect.Left + YAxis.TickSize, (float)y);
									}

									// Draw the text value
									if(yShowValues) {
										// The label shows the data value recovered from the screen
										// row, not a stored data point.
										double yvalue = transformer.GetDataValueY(y);
										string text = String.Format(YAxis.LabelFormat, yvalue);

										SizeF textSizeValue = g.MeasureString(text, valueFont);

										// With Far alignment the text ends at this x. It is
										// dropped by the top margin plus one pixel.
										PointF point = new PointF(
											graphRect.Left - YAxis.LabelStyle.Margin.Right,
											(float)y + YAxis.LabelStyle.Margin.Top + 1);

										g.DrawString(text, valueFont, valueBrush, point, yFormat);

									}
								}
								#endregion
							}
						}
					}
				}
			}
			#endregion

			#region Render the x axis
				
			#region Check whether we need to show values
			bool xShowValues = 
				XAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Labels) &&
				!String.IsNullOrEmpty(XAxis.LabelFormat);
			#endregion

			StringFormat xFormat = new StringFormat();
			xFormat.Alignment = XAxis.LabelStyle.Alignment;

			if(XAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Ticks) ||
				XAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Grid) ||
				XAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Labels)) {

				using(Pen tickPen = new Pen(
					XAxis.TickStyle.Color != Color.Empty ? XAxis.TickStyle.Color : XAxis.Color,
					XAxis.TickStyle.Thickness)) {

					using(Pen gridPen = new Pen(YAxis.GridStyle.Color, YAxis.GridStyle.Thickness)) {

						using(Font valueFont = new Font(
							YAxis.LabelStyle.Font.Name,
							YAxis.LabelStyle.Font.Size,
							YAxis.LabelStyle.Font.Style)) {

							using(Brush valueBrush = new SolidBrush(YAxis.LabelStyle.Color)) {

								tickPen.DashStyle = XAxis.TickStyle.DashStyle;
								gridPen.DashStyle = XAxis.GridStyle.DashStyle;

								#region Calculate data value sizing

								// Just use 10% of the space per value
								float intervalX = graphRect.Width / 10;

								// A value of -1 selects evenly spaced ticks. It becomes 1 only
								// when the plot has width, more than one data point and X values,
								// and then one tick is tried per data point.
								float displayInterval = -1;

								if(graphRect.Width > 0 && series.Data.Count > 1 && dataBounds.HasXAxisValues) {
									
									#region Calculate min and max x value sizes
									double xvalue = transformer.GetDataValueX(
										series.Data[0].ValueX);
									string text = String.Format(XAxis.LabelFormat, xvalue);
									SizeF textStartSize = g.MeasureString(text, valueFont);

									xvalue = transformer.GetDataValueX(
										series.Data[series.Data.Count - 1].ValueX);
									text = String.Format(XAxis.LabelFormat, xvalue);
									SizeF textEndSize = g.MeasureString(text, valueFont);

									float maxValueSize = Math.Max(
										textStartSize.Width, textEndSize.Width) + XAxis.LabelStyle.Margin.Horizontal;
									#endregion
									
									displayInterval = 1;
								}
								#endregion

								if(displayInterval <= 0) {

									#region Draw points by unit

									// Ticks start one interval in, so none falls on the Y axis.
									// For example, a width of 300 gives ticks at Left+30 through
									// Left+300. The intervalX > 0 test ends the loop at once when
									// the width is zero or negative.
									for(float valueSum = graphRect.Left + intervalX; 
										intervalX > 0 && valueSum <= graphRect.Right; valueSum += intervalX) {

				
										// Draw the grid line
										if(XAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Grid)) {
											// The grid line stops above the tick and the axis
											// thickness.
											g.DrawLine(gridPen, 
												valueSum, rect.Top, 
												valueSum, (rect.Bottom - XAxis.TickSize) - XAxis.Thickness);
										}

										// Draw the tick at the bottom
										if(XAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Ticks)) {
											g.DrawLine(tickPen, 
												valueSum, rect.Bottom, 
												valueSum, rect.Bottom - XAxis.TickSize);
										}

										if(xShowValues) {
											double xvalue = transformer.GetDataValueX(valueSum);
											string text = String.Format(XAxis.LabelFormat, xvalue);

											SizeF textSizeValue = g.MeasureString(text, valueFont);

											// The label is anchored at the tick and placed below
											// it by the tick length, the top margin and one pixel.
											PointF point = new PointF(
												valueSum,
												graphRect.Bottom + XAxis.LabelStyle.Margin.Top + XAxis.TickSize + 1);

											g.DrawString(text, valueFont, valueBrush, point, xFormat);
										}
									}
									#endregion

								} else {

									#region Draw results by result

									// lastValue is the x of the last tick drawn, and
									// lastRightValue is the right edge of the last label drawn.
									// Both start at negative infinity, which marks the first
									// point.
									float lastRightValue = Single.NegativeInfinity;
									float lastValue = Single.NegativeInfinity;

									for(int i = 0; i < series.Data.Count; i += (int)displayInterval) {

										float rx = series.Data[i].RenderedPoint.X;

										// Points within 5 pixels of the previous tick are skipped.
										// For example, rendered x values 100, 103 and 110 give
										// ticks at 100 and 110.
										if(lastValue == Single.NegativeInfinity || 
											(rx - lastValue) > 5) {

											lastValue = rx;
				
											// Draw the grid line
											if(XAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Grid)) {
												g.DrawLine(gridPen, 
													rx, rect.Top, 
													rx, (rect.Bottom - XAxis.TickSize) - XAxis.Thickness);
											}

											// Draw the tick at the bottom
											if(XAxis.ShouldDisplayElement(GraphAxis.AxisElementType.Ticks)) {
												g.DrawLine(tickPen, 
													rx, rect.Bottom, 
													rx, rect.Bottom - XAxis.TickSize);
											}

											if(xShowValues) {
												// The label value is taken from the rendered screen
												// x, mapped back through the transformer.
												double xvalue = transformer.GetDataValueX(rx);
												string text = String.Format(XAxis.LabelFormat, xvalue);

												SizeF textSizeValue = g.MeasureString(text, valueFont);
												
												PointF point2 = new PointF(
													rx,
													graphRect.Bottom + XAxis.LabelStyle.Margin.Top + XAxis.TickSize + 1);

												// The label is drawn only if its left half-width
												// edge clears the previous label's right edge. For
												// example, a 40-wide label at 100 ends at 120, so a
												// label at 110 (left edge 90) is skipped.
												if(
													// Draw the first point
													lastRightValue == Single.NegativeInfinity ||
													// Center on the axis point and determine if we're overlapping
													(point2.X - textSizeValue.Width / 2.0) > lastRightValue
													) {
													g.DrawString(text, valueFont, valueBrush, point2, xFormat);

													lastRightValue = point2.X + textSizeValue.Width / 2.0F;
												}
											}
										}
									}
									#endregion

								} // if displayInterval <= 0
							}
						}
					}
				}
			}
			#endregion

			g.SmoothingMode = oldMode;
		} // DrawTicks()
	} // Class
} // Namespace
