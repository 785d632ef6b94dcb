/*
 * Adds line thickness and dash pattern to the base style; each constructor passes the color to
 * BaseStyle and then sets only the values it is given.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace AllaRia.Core.Controls.Graph
{
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter)), DeepCopy]
	public class LineStyle : BaseStyle {
		public LineStyle() : base() {}
	    public LineStyle(Color color) : base(color ) { }
	    public LineStyle(Color color, float thickness) : base(color) {
	        this.Thickness = thickness;
	    }
	    public LineStyle(Color color, float thickness, DashStyle style) : base(color) {
	        this.Thickness = thickness;
	        this.DashStyle = style;
	    }

	    /// <summary>
	    /// Defaults to thickness 2 and DashStyle's zero value, Solid, unless a constructor sets
	    /// them.
	    /// </summary>
	    private float _thickness = 2.0f;
	    private DashStyle _dashStyle;

        [Description("Thickness of the line"), Category("Line")]
		public float Thickness {
			get { return _thickness; }
			set { _thickness = value; }
		}

        [Description("Style of the line"), Category("Line")]
		public DashStyle DashStyle {
			get { return _dashStyle; }
			set { _dashStyle = value; }
		}
	}
}
