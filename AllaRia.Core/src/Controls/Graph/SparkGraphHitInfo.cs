using System;
using System.Windows.Forms;

namespace AllaRia.Core.Controls.Graph
{
	/// <summary>
	/// What a point on a graph is over: a data point, the average line or nothing.
	/// </summary>
	public class SparkGraphHitInfo
	{
		public enum HitType
		{
			None,
			Point,
			AverageLine
		}

		private HitType _itemType;
		public SparkLineDataPoint DataPoint;
		public int DataPointIndex = -1;
		public SparkLineSeries Series;
		public int SeriesIndex = -1;

		public SparkGraphHitInfo(HitType itemType)
		{
			_itemType = itemType;
		}

		public HitType ItemType
		{
			get { return _itemType; }
			set { _itemType = value; }
		}

		public bool IsHit
		{
			get { return _itemType != HitType.None; }
		}
	}

	/// <summary>
	/// A click on a graph item, with the mouse state of the click.
	/// </summary>
	public class GraphItemClickedEventArgs : EventArgs
	{
		public SparkGraphHitInfo HitInfo;
		public MouseEventArgs MouseArgs;

		public GraphItemClickedEventArgs(SparkGraphHitInfo hitInfo, MouseEventArgs mouseArgs)
		{
			HitInfo = hitInfo;
			MouseArgs = mouseArgs;
		}
	}

	public delegate void GraphItemDoubleClickEventHandler(object sender, GraphItemClickedEventArgs e);
}
