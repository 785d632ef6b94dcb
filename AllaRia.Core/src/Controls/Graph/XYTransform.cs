using System;
using System.Drawing;
using System.Drawing.Design;

using AllaRia.Core.Controls.Graph;

namespace AllaRia.Core.Controls.Graph
{
	public class XYTransform : ICoordinateTransform
	{
		/// <summary>
		/// Contains the boundaries of the entire series as determined by the minimum and 
		/// maximum X and Y values across all of the series within the graph.  All values are
		/// inclusive, the beginning is the minimum value, and the end is the maximum value.
		/// This determines what scale is required to render all of the data within the
		/// visible area.
		/// </summary>
		public SparkLineRenderer.GraphDataBounds DataBounds;

		/// <summary>
		/// Contains the largest number of sample points found in a given series.  This value
		/// is used to determine the Y axis scaling of each series segment.
		/// </summary>
		public double NumberOfPoints;

		/// <summary>
		/// ScreenDataArea
		/// </summary>
		public RectangleF ScreenDataArea = RectangleF.Empty;

		/// <summary>
		/// ScaleY
		/// </summary>
		public double ScaleY = 1.0;

		/// <summary>
		/// ScaleX
		/// </summary>
		public double ScaleX = 1.0;

		/// <summary>
		/// XYTransform
		/// </summary>
		/// <param name="screenDataArea"></param>
		/// <param name="dataBounds"></param>
		/// <param name="scaleY"></param>
		/// <param name="scaleX"></param>
		/// <param name="numberOfPoints"></param>
		public XYTransform(RectangleF screenDataArea, SparkLineRenderer.GraphDataBounds dataBounds, 
			double scaleY, double scaleX, double numberOfPoints)
		{
			this.ScreenDataArea = screenDataArea;
			this.DataBounds = dataBounds;
			this.ScaleY = scaleY;
			this.ScaleX = scaleX; 
			this.NumberOfPoints = numberOfPoints;
		}

		#region ICoordinateTransform Members

		/// <summary>
		/// GetDataValueY
		/// </summary>
		/// <param name="screenYValue"></param>
		/// <returns></returns>
		public double GetDataValueY(double screenYValue)
		{
			// This inverts GetScreenValueY for results at or above MinY. With Bottom 100, ScaleY 2
			// and MinY 10: screen 60 gives (100-60)/2 + 10 = 30.
			double dataY = 
				(this.ScreenDataArea.Bottom - screenYValue) / this.ScaleY + this.DataBounds.MinY;
			return dataY;
		}

		/// <summary>
		/// GetScreenValueY
		/// </summary>
		/// <param name="dataYValue"></param>
		/// <returns></returns>
		public double GetScreenValueY(double dataYValue)
		{			
			// Screen Y grows downward, so larger data values sit higher. With Bottom 100, ScaleY 2
			// and MinY 10, data 30 maps to 100 - 20*2 = 60.
			double screenY = this.ScreenDataArea.Bottom - 
				 Math.Abs(dataYValue - this.DataBounds.MinY) * this.ScaleY;
			return screenY;
		}

		/// <summary>
		/// GetDataValueX
		/// </summary>
		/// <param name="screenXValue"></param>
		/// <returns></returns>
		public double GetDataValueX(double screenXValue)
		{			
			// With N points there are N-1 gaps. Since this is double division, a single point
			// divides by zero and gives an infinite interval rather than throwing.
			double numberOfGridXSegments = this.NumberOfPoints - 1;
			double xInterval = this.ScreenDataArea.Width / (double)numberOfGridXSegments;

			if (!this.DataBounds.HasXAxisValues)
			{
				// Without X values, the data X is a point index: Width 200 and 5 points give an
				// interval of 50, so screen Left+100 is index 2.
				return (screenXValue - this.ScreenDataArea.Left) / xInterval;
			}
			else
			{
				// With X values, the scale comes from ScaleX and MinX, and the even interval
				// computed above is not used.
				double dataX	= (screenXValue - this.ScreenDataArea.Left) / 
					this.ScaleX + this.DataBounds.MinX;		
				return dataX;
			}
		}

		/// <summary>
		/// GetScreenValueX
		/// </summary>
		/// <param name="dataXValue"></param>
		/// <returns></returns>
		public double GetScreenValueX(double dataXValue)
		{
			double numberOfGridXSegments = this.NumberOfPoints - 1;
			double xInterval = this.ScreenDataArea.Width / (double)numberOfGridXSegments;
			
			if (!this.DataBounds.HasXAxisValues)
			{
				// The inverse of the index mapping: with an interval of 50, index 2 lands at
				// Left+100.
				return this.ScreenDataArea.Left + dataXValue * xInterval;
			
			}
			else
			{
				double screenX	= this.ScreenDataArea.Left + 
					Math.Abs(dataXValue - this.DataBounds.MinX) * this.ScaleX;
				return screenX;
			}
		}

		#endregion
	}
}
