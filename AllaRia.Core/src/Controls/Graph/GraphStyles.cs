using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AllaRia.Core.Controls.Graph
{
	/// <summary>
	/// A style that keeps a margin around its element.
	/// </summary>
	public interface IStyledWithPadding
	{
		Padding Margin { get; set; }
	}

	/// <summary>
	/// Converts between data values and screen positions inside a graph.
	/// </summary>
	public interface ICoordinateTransform
	{
		double GetDataValueX(double screenXValue);
		double GetDataValueY(double screenYValue);
		double GetScreenValueX(double dataXValue);
		double GetScreenValueY(double dataYValue);
	}

	/// <summary>
	/// Style of a data point: a filled ellipse of Size, drawn over an outline disc OutlineWidth
	/// wider on every side.
	/// </summary>
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public class PointStyle : BaseStyle
	{
		private SerializableColor _outlineColor = System.Drawing.Color.White;
		private float _outlineWidth = 1f;
		private SizeF _size = new SizeF(6f, 6f);

		public PointStyle() : base() {}
		public PointStyle(Color color) : base(color) {}

		[Description("Color of the outline drawn around the point"), Category("Point"), DeepCopy]
		public SerializableColor OutlineColor
		{
			get { return _outlineColor; }
			set { _outlineColor = value; }
		}

		[Description("Width of the outline drawn around the point"), Category("Point")]
		public float OutlineWidth
		{
			get { return _outlineWidth; }
			set { _outlineWidth = value; }
		}

		[Description("Size of the point"), Category("Point")]
		public SizeF Size
		{
			get { return _size; }
			set { _size = value; }
		}
	}

	/// <summary>
	/// The outline drawn around a graph, with rounded corners.
	/// </summary>
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter)), DeepCopy]
	public class BorderStyle : LineStyle
	{
		private Roundness _roundness = new Roundness();

		public BorderStyle() : base() {}
		public BorderStyle(Color color, float thickness) : base(color, thickness) {}

		[Description("Radius of each corner of the border"), Category("Border"), DeepCopy]
		public Roundness Roundness
		{
			get { return _roundness; }
			set { _roundness = value; }
		}

		/// <summary>
		/// The area left inside the border: the rectangle shrunk by Thickness on every side.
		/// </summary>
		public RectangleF Deflate(RectangleF rect)
		{
			RectangleF r = rect;
			r.Inflate(-Thickness, -Thickness);
			return r;
		}
	}
}
