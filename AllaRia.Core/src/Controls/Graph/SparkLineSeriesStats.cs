using System;

namespace AllaRia.Core.Controls.Graph
{
	/// <summary>
	/// Statistics of one series. Building them also marks the First, Last, Max and Min points of
	/// the data (TypeOfPoint), which the renderer and tooltips read. Without X values, X is the
	/// point index.
	/// </summary>
	[Serializable]
	public class SparkLineSeriesStats
	{
		private double _minY, _maxY, _minX, _maxX, _averageY, _stdDevY;
		private bool _hasXValues;
		private int _numberOfDataPoints;

		public SparkLineSeriesStats()
		{
		}

		public SparkLineSeriesStats(SparkLineRenderOptions options, SparkLineDataPointList data)
		{
			const SparkLineDataPoint.PointType marks = SparkLineDataPoint.PointType.First | SparkLineDataPoint.PointType.Last
				| SparkLineDataPoint.PointType.Max | SparkLineDataPoint.PointType.Min;
			int n = data == null ? 0 : data.Count;
			_numberOfDataPoints = n;
			// Null or empty data leaves every statistic at zero and marks no point.
			if (n == 0) return;

			int maxIndex = 0, minIndex = 0;
			double sum = 0;
			_hasXValues = true;
			for (int i = 0; i < n; i++)
			{
				SparkLineDataPoint dp = data[i];
				// Old marks are cleared first, so building stats again never leaves a stale First,
				// Last, Max or Min flag on a point.
				dp.TypeOfPoint &= ~marks;
				double y = dp.ValueY;
				sum += y;
				// Strict comparisons keep the first of equal values; e.g. Y values 3, 5, 5 give
				// maxIndex 1.
				if (y > data[maxIndex].ValueY) maxIndex = i;
				if (y < data[minIndex].ValueY) minIndex = i;
				// One point without X, or with X at negative infinity, makes the whole series use
				// indexes for X.
				if (!dp.HasXValues || double.IsNegativeInfinity(dp.ValueX)) _hasXValues = false;
			}
			_maxY = data[maxIndex].ValueY;
			_minY = data[minIndex].ValueY;
			_averageY = sum / n;

			double sq = 0;
			for (int i = 0; i < n; i++)
			{
				double d = data[i].ValueY - _averageY;
				sq += d * d;
			}
			// Divides by n, not n - 1: Y values 1 and 3 give average 2 and deviation 1.
			_stdDevY = Math.Sqrt(sq / n);

			if (_hasXValues)
			{
				_minX = double.MaxValue;
				_maxX = double.MinValue;
				for (int i = 0; i < n; i++)
				{
					_minX = Math.Min(_minX, data[i].ValueX);
					_maxX = Math.Max(_maxX, data[i].ValueX);
				}
			}
			else
			{
				_minX = 0;
				// With X as the index, n points span 0 to n - 1; e.g. 5 points give MaxX 4.
				_maxX = n - 1;
			}

			data[0].TypeOfPoint |= SparkLineDataPoint.PointType.First;
			data[n - 1].TypeOfPoint |= SparkLineDataPoint.PointType.Last;
			data[maxIndex].TypeOfPoint |= SparkLineDataPoint.PointType.Max;
			data[minIndex].TypeOfPoint |= SparkLineDataPoint.PointType.Min;
		}

		public double MinY { get { return _minY; } }
		public double MaxY { get { return _maxY; } }
		public double MinX { get { return _minX; } }
		public double MaxX { get { return _maxX; } }
		public double AverageY { get { return _averageY; } }
		public double StandardDeviationY { get { return _stdDevY; } }
		public bool HasXValues { get { return _hasXValues; } }
		public int NumberOfDataPoints { get { return _numberOfDataPoints; } }
	}
}
