/*
 * Describes one graph axis as a line style plus axis settings: which parts to show, how ticks are
 * generated, label and title text styles, and reserved size. GetLayoutSize turns those settings
 * into the space the axis needs, checking ShouldDisplayElement for each part and measuring text
 * with the caller's Graphics. The title, label, grid and tick style objects are built on first
 * read, so setting one to null restores its default on the next access. GraphAxes is the abstract
 * contract for axes: ReserveArea takes space from a rectangle, and Draw renders a series using
 * scaling, data bounds and a coordinate transform.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AllaRia.Core.Controls.Graph
{
    #region GraphAxis class
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public class GraphAxis : LineStyle, IStyledWithPadding {
        #region Axis sub-types
        #region AxisElementType enumeration
        /// <summary>
        /// Flag values, so DisplayElements can hold any combination; Grid is the only member left
        /// out of the default set.
        /// </summary>
        [Flags, Description("Types of elements belonging to this axis"), Editor(typeof(AllaRia.Core.Controls.UIEditors.FlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public enum AxisElementType
        {
            /// <summary>
            /// Each element has its own bit, so elements can be shown or hidden independently.
            /// </summary>
            Ticks = 8,
            Labels = 1,
            Axis = 2,
            Grid = 16,
            Title = 4,            
        }
        #endregion

        #region OrientationType
        [Description("The direction of the axis")]
        public enum OrientationType {
            Vertical,
            Horizontal
        }
        #endregion

        #region TickMethodType enumeration
        [Description("Tick mark generation method")]
        public enum TickMethodType {
            Auto,
            Even,
            Manual            
        }
        #endregion
        #endregion

        /// <summary>
        /// Matches the initial value of _displayElements, which is every element except Grid.
        /// </summary>
        public const AxisElementType StandardElements = AxisElementType.Labels | AxisElementType.Axis | AxisElementType.Ticks | AxisElementType.Title;
        /// <summary>
        /// Chains to the orientation constructor, so a default axis is horizontal, with thickness 4
        /// and the GrayText color.
        /// </summary>
        public GraphAxis() : this(OrientationType.Horizontal) {}

        private string _title;
        [Description("Title of the axis"), Category("Axis")]
        public string Title {
            get {
                return _title;
            }
            set {
                _title = value;
            }
        }
                    
        /// <summary>
        /// Created on the first read of TitleStyle as a 7-point bold Arial text style; assigning
        /// null makes the next read build a fresh default.
        /// </summary>
        private TextStyle _titleFont = null;
        [Description("Style to use for rendering the title"), Category("Axis")]
        public TextStyle TitleStyle {
            get {
                if (_titleFont == null) {
                    _titleFont = new TextStyle();
                    _titleFont.Font = new SerializableFont("Arial", 7, FontStyle.Bold);
                }
                return _titleFont;
            }
            set {
                _titleFont = value;
            }
        }

        private OrientationType _orientation = OrientationType.Horizontal;
        [Description("Direction of this axis"), Category("Axis")]
        public OrientationType Orientation {
            get {
                return _orientation;
            }
            set {
                _orientation = value;
            }
        }

        private Padding _margin = Padding.Empty;
        [Description("Padding around the outer edges of the element"), Category("Axis")]
        public Padding Margin {
            get {
                return _margin;
            }
            set {
                _margin = value;
            }
        }
        
        /// <summary>
        /// Runs after the LineStyle and BaseStyle field initializers, so these values replace the
        /// base defaults of thickness 2 and the WindowText color.
        /// </summary>
        public GraphAxis(OrientationType orient) {
            this.Orientation = orient;
            this.Thickness = 4.0f;
            this.Color = (SerializableColor)SystemColors.GrayText;
        }
        private AxisElementType _displayElements = AxisElementType.Labels | AxisElementType.Axis | AxisElementType.Ticks | AxisElementType.Title;
        [Category("Axis"), Description("Elements to display")]
        public AxisElementType DisplayElements {
            get {
                return _displayElements;
            }
            set {
                _displayElements = value;
            }
        }
        
        /// <summary>
        /// Needs every bit of elem to be set.
        /// </summary>
        public bool ShouldDisplayElement(AxisElementType elem) {
            // Every bit of elem must be set: passing Labels | Title returns false if only Labels
            // is shown, and passing 0 always returns true.
            return (DisplayElements & elem) == elem;
        }

        /// <summary>
        /// Defaults to Auto, the first enum member.
        /// </summary>
        private TickMethodType _tickMethod;
        [Description("Method for generation of tick marks"), Category("Axis")]
        public TickMethodType TickMethod {
            get {
                return _tickMethod;
            }
            set {
                _tickMethod = value;
            }
        }

        private float _tickSpacing;
        [Description("Desired spacing between tick marks"), Category("Axis")]
        public float TickSpacing {
            get {
                return _tickSpacing;
            }
            set {
                _tickSpacing = value;
            }
        }

        /// <summary>
        /// GetLayoutSize adds this to the axis thickness when ticks are displayed.
        /// </summary>
        private float _tickSize = 6;
        [Category("Axis"), Description("Size of the tickmarks")]
        public float TickSize
        {
            get { return _tickSize; }
            set { _tickSize = value; }
        }
        
        /// <summary>
        /// Built on the first read of GridStyle as a dotted line of width 1 in a fixed RGB color.
        /// </summary>
        private LineStyle _gridStyle = null;
        [Description("Style used to render the major grid marks"), Category("Axis")]
        public LineStyle GridStyle {
            get {
                if (_gridStyle == null) {
                    _gridStyle = new LineStyle(System.Drawing.Color.FromArgb(168, 178, 191), 1, DashStyle.Dot);
                }
                return _gridStyle;
            }
            set {
                _gridStyle = value;
            }
        }

        /// <summary>
        /// Built on the first read with Color.Empty and thickness 1, keeping the default solid
        /// dash.
        /// </summary>
        private LineStyle _tickStyle = null;
        [Description("Style used to render the ticks"), Category("Axis")]
        public LineStyle TickStyle {
            get {
                if (_tickStyle == null) {
                    _tickStyle = new LineStyle(System.Drawing.Color.Empty, 1);
                }
                return _tickStyle;
            }
            set {
                _tickStyle = value;
            }
        }

        private TextStyle _labelFont = null;
        [Description("Style to use for rendering labels"), Category("Axis")]
        public TextStyle LabelStyle {
            get {
                if (_labelFont == null) {
                    _labelFont = new TextStyle();
                    _labelFont.Font = new SerializableFont("Arial", 7);
                }
                return _labelFont;
            }
            set {
                _labelFont = value;
            }
        }

        /// <summary>
        /// A composite format string with one placeholder for the value; the default prints the
        /// value unchanged.
        /// </summary>
        private string _labelFormat = "{0}";
        [Description(".Net format string used to format values on this axis"), Category("Axis")]
        public string LabelFormat {
            get {
                return _labelFormat;
            }
            set {
                _labelFormat = value;
            }
        }

        private int _size = 35;
        [Description("Reserved size in which to draw labels"), Category("Axis")]
        public int Size {
            get {
                return _size;
            }
            set {
                _size = value;
            }
        }
        
        /// <summary>
        /// Returns the space the axis needs: the size across the axis is the sum of each displayed
        /// part, and the size along the axis is copied from destArea.
        /// </summary>
        public SizeF GetLayoutSize(Graphics g, SizeF destArea) {
            // A hidden axis reserves nothing in either direction.
            if (!Visible) {
                return new SizeF(0.0f, 0.0f);
            }
            // The axis line adds its thickness and the ticks add their size; with the defaults of
            // 4 and 6 that is 10 before any text.
            float line = ShouldDisplayElement(AxisElementType.Axis) ? this.Thickness : 0.0f;
            line += ShouldDisplayElement(AxisElementType.Ticks) ? this.TickSize : 0.0f;

            // Labels are sized by measuring the fixed string "88888" rather than real values, so
            // the result does not depend on the plotted data.
            SizeF metrics = g.MeasureString("88888", (Font)LabelStyle.Font);
            SizeF titleMetrics = g.MeasureString(this.Title, (Font)this.TitleStyle.Font);

            // A vertical axis grows in width: labels add their measured width and the title its
            // measured height, each plus horizontal margins, while the height comes from destArea.
            if (Orientation == OrientationType.Vertical) {
                line += ShouldDisplayElement(AxisElementType.Title) ? titleMetrics.Height + this.TitleStyle.Margin.Horizontal : 0;
                line += ShouldDisplayElement(AxisElementType.Labels) ? metrics.Width + this.LabelStyle.Margin.Horizontal : 0;
                return new SizeF(line, destArea.Height);
            }
            // A horizontal axis grows in height by label height and title height plus vertical
            // margins; for example, the defaults with 11-pixel labels, no title and zero margins
            // give 4 + 6 + 11 = 21.
            line += ShouldDisplayElement(AxisElementType.Labels) ? metrics.Height + this.LabelStyle.Margin.Vertical : 0;
            line += ShouldDisplayElement(AxisElementType.Title) ? titleMetrics.Height + this.TitleStyle.Margin.Vertical : 0;
            return new SizeF(destArea.Width, line);
        }
    }
    #endregion

    /// <summary>
    /// Abstract, so callers work through a derived type that implements both layout and drawing.
    /// </summary>
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class GraphAxes
	{
        /// <summary>
        /// Compute the layout of an axis, reserving < b>actual </b>size for the element and return the <b> remainder </b>of the space available for rendering
        /// </summary>
        public abstract RectangleF ReserveArea(Graphics g, RectangleF rectArea);
        /// <summary>
        /// Implementations receive the series, the target rectangle, x and y scale factors, the
        /// data bounds from SparkLineRenderer and a coordinate transformer; this declaration does
        /// not fix how they are combined.
        /// </summary>
        public abstract void Draw(Graphics g, SparkLineSeries series, RectangleF rect, double scaleX, double scaleY,
                                  SparkLineRenderer.GraphDataBounds dataBounds, ICoordinateTransform transformer);
    }
}
