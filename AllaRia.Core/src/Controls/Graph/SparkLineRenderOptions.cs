/*
 * Holds the rendering settings for a spark line chart: colors, line and point styles, the elements
 * to draw, scaling and chart type. Static Default* fields seed each new instance. Most setters
 * raise OptionChanged so a listening control can redraw, but HitSensitivity and the scale and
 * chart-type setters change their value silently. The last, max and min point styles are created
 * lazily, red, on first read. GetPointStyle picks a style by point type, and ShouldRenderElement
 * tests the DisplayElements flag set. The ExpandableObjectConverter attribute lets a property grid
 * expand the object into its individual settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AllaRia.Core.Controls.Graph
{
    /// <summary>
    /// Defines the general rendering options for a spark line
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SparkLineRenderOptions: IStyledWithPadding
    {
        /// <summary>
        /// Invokes handlers synchronously with this instance as sender and does nothing when none
        /// are attached. An override that skips the base call suppresses the event for every
        /// setter.
        /// </summary>
        protected virtual void OnOptionChanged(EventArgs e)
        {
            if (OptionChanged != null) OptionChanged(this, e);
        }

        #region COLORS
        /// <summary>
        /// Default line color for lines in a graph
        /// </summary>
        public static SerializableColor DefaultLineColor = Color.FromArgb(0, 119, 204); 

        /// <summary>
        /// Seeds the BarOutlineStyle color. As with the other static defaults, reassigning it
        /// affects only instances constructed afterwards, because the instance fields copy it in
        /// their initializers.
        /// </summary>
        public static SerializableColor DefaultBarOutlineLineColor = Color.Black; 
               
        /// <summary>
        /// Default area under graph shade color
        /// </summary>
        public static SerializableColor DefaultShadeColor = Color.FromArgb(230, 242, 250);

        /// <summary>
        /// Default line width
        /// </summary>
        public static float DefaultLineWidth = 3f;

        /// <summary>
        /// Default Standard Dev color
        /// </summary>
        public static SerializableColor DefaultStdDevColor1 = Color.FromArgb(183, 183, 183);
        /// <summary>
        /// Default Standard Dev color
        /// </summary>
        public static SerializableColor DefaultStdDevColor2 = Color.FromArgb(233, 233, 233);
        #endregion

        /// <summary>
        /// Initial UnderShadeOpacity of each new instance.
        /// </summary>
        public static float DefaultFillOpacity = 1f;

        /// <summary>
        /// All nine flags are set (0x1FF), so by default every element kind is rendered.
        /// </summary>
        public static DisplayElement DefaultElements =
            DisplayElement.Lines | DisplayElement.Points | DisplayElement.Average | DisplayElement.StandardDeviation |
            DisplayElement.FinalValue | DisplayElement.PointBreaks | DisplayElement.UnderShade |
            DisplayElement.MaxValue | DisplayElement.MinValue;

        /// <summary>
        /// Static initializers run in textual order, so the two fonts below receive this same value
        /// when the type initializes; reassigning DefaultSmallFont later does not change them.
        /// </summary>
        public static SerializableFont DefaultSmallFont = new SerializableFont("Arial", 8);

        public static SerializableFont DefaultLastValueFont = DefaultSmallFont;

        public static SerializableFont DefaultPointFont = DefaultSmallFont;

        #region PROPERTIES
        /// <summary>
        /// Fired when an option value changes
        /// </summary>
        [Category("Display"),
        Description("Fired when an option value changes")]
        public event EventHandler OptionChanged;

        #region COLORS
        /// <summary>
        /// SystemColors values are read when the instance is constructed, so the default follows
        /// the system color scheme at that moment.
        /// </summary>
        SerializableColor _backColor = SystemColors.Control;
        [Category("Colors"),
        Description("Background color of the chart if using custom borders"),
        DeepCopy]
        public SerializableColor BackColor
        {
            get { return _backColor; }
            set 
            { 
                _backColor = value;
                // This and the other notifying setters raise OptionChanged even when the new value
                // equals the old one, so handlers can receive redundant notifications.
                OnOptionChanged(new EventArgs());
            }
        }

        SerializableColor _interiorColor = Color.FromArgb(207, 220, 238);
        [Category("Colors"),
        Description("Interior color of the chart"),
        DeepCopy]
        public SerializableColor InteriorColor
        {
            get { return _interiorColor; }
            set 
            { 
                _interiorColor = value;
                OnOptionChanged(new EventArgs());
            }
        }

        SerializableColor _interiorColor2 = Color.White;
        [Category("Colors"),
        Description("Interior color of the chart"),
        DeepCopy]
        public SerializableColor InteriorColor2
        {
            get { return _interiorColor2; }
            set
            {
                _interiorColor2 = value;
                OnOptionChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Copies DefaultShadeColor at construction; later reassignment of the static does not
        /// reach existing options.
        /// </summary>
        SerializableColor _underShadeColor = DefaultShadeColor;
        [Category("Colors"),
        Description("Color of shading underneath data line"),
        DeepCopy]
        public SerializableColor UnderShadeColor
        {
            get { return _underShadeColor; }
            set 
            { 
                _underShadeColor = value;
                OnOptionChanged(new EventArgs());
            }
        }

        SerializableColor _errBackColor = SystemColors.Window;
        [Category("Colors"),
        Description("Background color of the chart when an error occurs"),
        DeepCopy]
        public SerializableColor BackColorError
        {
            get { return _errBackColor; }
            set 
            { 
                _errBackColor = value;
                OnOptionChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Error drawing has its own line style, independent of LineStyle, so changing the normal
        /// line look leaves the error look untouched.
        /// </summary>
        LineStyle _errLineStyle = new LineStyle(Color.Maroon);
        [Category("Colors"),
        Description("Style of lines to draw when error occurrs"),
        DeepCopy]
        public LineStyle ErrorLineStyle
        {
            get { return _errLineStyle; }
            set
            {
                _errLineStyle = value;
                OnOptionChanged(new EventArgs());
            }
        }

        LineStyle _lineStyle = new LineStyle(DefaultLineColor);
        [Category("Colors"),
        Description("Style of lines to draw"),
        DeepCopy]
        public LineStyle LineStyle
        {
            get { return _lineStyle; }
            set 
            { 
                _lineStyle = value;
                OnOptionChanged(new EventArgs());
            }
        }

        LineStyle _barOutlineStyle = new LineStyle(DefaultBarOutlineLineColor, 1);
        [Category("Colors"),
        Description("Style of line used to outline bars on bar charts"),
        DeepCopy]
        public LineStyle BarOutlineStyle
        {
            get { return _barOutlineStyle; }
            set
            {
                _barOutlineStyle = value;
                OnOptionChanged(new EventArgs());
            }
        }

        LineStyle _avgLineStyle = new LineStyle(SystemColors.GrayText);
        [Category("Colors"),
        Description("Style of lines to draw for average markings"),
        DeepCopy]
        public LineStyle AverageLineStyle
        {
            get { return _avgLineStyle; }
            set 
            { 
                _avgLineStyle = value;
                OnOptionChanged(new EventArgs());
            }
        }

        private SerializableColor _stdDevColor1 = DefaultStdDevColor1;
        [Category("Colors"),
        Description("Color of the standard deviation value indicator"),
        DeepCopy]
        public SerializableColor StandardDevColor1
        {
            get { return _stdDevColor1; }
            set 
            {
                _stdDevColor1 = value;
                OnOptionChanged(new EventArgs());
            }
        }

        private SerializableColor _stdDevColor2 = DefaultStdDevColor2;
        [Category("Colors"),
        Description("Color of the standard deviation value indicator"),
        DeepCopy]
        public SerializableColor StandardDevColor2
        {
            get { return _stdDevColor2; }
            set
            {
                _stdDevColor2 = value;
                OnOptionChanged(new EventArgs());
            }
        }
        #endregion
        #region DISPLAY

        /// <summary>
        /// Padding.Empty is zero on every side.
        /// </summary>
        private Padding _margin = Padding.Empty;
        [Category("Display"),
        Description("Padding between the outer edges of the graph and the data")]
        public Padding Margin
        {
            get { return _margin; }
            set 
            {
                _margin = value;
                OnOptionChanged(new EventArgs());
            }
        }

        /// <summary>
        /// The DefaultValue attribute must match this initializer, because the property grid uses
        /// it to decide whether the value shows as changed and what Reset restores.
        /// </summary>
        SmoothingMode _smoothingMode = SmoothingMode.AntiAlias;
        [Category("Display"),
        Description("Rendering quality"),
        DefaultValue(SmoothingMode.AntiAlias)]
        public SmoothingMode SmoothingMode
        {
            get { return _smoothingMode; }
            set 
            { 
                _smoothingMode = value;
                OnOptionChanged(new EventArgs());
            }
        }

        PointStyle _pointStyle;
        [Category("Display"),
        Description("Style of all standard points"),
        DeepCopy]
        public PointStyle DefaultPointStyle
        {
            // The first read creates a default PointStyle without raising OptionChanged. Assigning
            // null is allowed, and the next read then creates a fresh one.
            get { if (_pointStyle == null) { _pointStyle = new PointStyle(); } return _pointStyle; }
            set 
            { 
                _pointStyle = value;
                OnOptionChanged(new EventArgs());
            }
        }

        PointStyle _lastPointStyle;
        [Category("Display"),
        Description("Style of last value points in the series"),
        DeepCopy]
        public PointStyle LastValuePointStyle
        {
            get
            {
                // The last, max and min styles are created red on first read; after that the
                // instance keeps whatever the caller changes on the returned object, without
                // notification.
                if (_lastPointStyle == null)
                {
                    _lastPointStyle = new PointStyle();
                    _lastPointStyle.Color = Color.Red;
                }
                return _lastPointStyle;
            }
            set 
            { 
                _lastPointStyle = value;
                OnOptionChanged(new EventArgs());
            }
        }

        float _hitSensitivity = 6;
        [Category("Display"),
        Description("Defines the size of the area around elements that is considered for hit test")]
        public float HitSensitivity
        {
            get { return _hitSensitivity; }
            // Unlike the drawing options, this setter raises no OptionChanged.
            set { _hitSensitivity = value; }
        }

        PointStyle _maxPointStyle;
        [Category("Display"),
        Description("Style of maximum value point in the series"),
        DeepCopy]
        public PointStyle MaxValuePointStyle
        {
            get
            {
                if (_maxPointStyle == null)
                {
                    _maxPointStyle = new PointStyle();
                    _maxPointStyle.Color = Color.Red;
                }
                return _maxPointStyle;
            }
            set 
            { 
                _maxPointStyle = value;
                OnOptionChanged(new EventArgs());
            }
        }

        PointStyle _minPointStyle;
        [Category("Display"),
        Description("Style of minimum value point in the series"),
        DeepCopy]
        public PointStyle MinValuePointStyle
        {
            get
            {
                if (_minPointStyle == null)
                {
                    _minPointStyle = new PointStyle();
                    _minPointStyle.Color = Color.Red;
                }
                return _minPointStyle;
            }
            set 
            { 
                _minPointStyle = value;
                OnOptionChanged(new EventArgs());
            }
        }

        /// <summary>
        /// ScaleYMethod, ScaleYCustom, ScaleXCustom and ChartType also set silently, so
        /// OptionChanged listeners are not told when they change.
        /// </summary>
        ScaleMethod _yScaleMethod = ScaleMethod.Automatic;
        [Category("Scale"),
        Description("Type of y-axis scaling to use on this series")]
        public ScaleMethod ScaleYMethod
        {
            get { return _yScaleMethod; }
            set { _yScaleMethod = value; }
        }

        /// <summary>
        /// Both custom scales start at 1.
        /// </summary>
        double _scaleCustomY = 1;
        [Category("Scale"),
        Description("A custom y-axis scale to use when rendering")]
        public double ScaleYCustom
        {
            get { return _scaleCustomY; }
            set { _scaleCustomY = value; }
        }

        double _scaleCustomX = 1;
        [Category("Scale"),
        Description("A custom x-axis scale to use when rendering")]
        public double ScaleXCustom
        {
            get { return _scaleCustomX; }
            set { _scaleCustomX = value; }
        }

        ChartMethodType _chartType = ChartMethodType.LineChart;
        [Category("Chart"),
        Description("Type of graph to render")]
        public ChartMethodType ChartType
        {
            get { return _chartType; }
            set { _chartType = value; }
        }

        /// <summary>
        /// Only points of type Last get a special style here; every other point, including the max
        /// and min, gets DefaultPointStyle. MaxValuePointStyle and MinValuePointStyle must be read
        /// directly.
        /// </summary>
        public PointStyle GetPointStyle(SparkLineDataPoint point)
        {
            if (point.IsOfType(SparkLineDataPoint.PointType.Last))
            {
                return GetPointStyle(SparkLineDataPoint.PointType.Last);
            }

            return DefaultPointStyle;
        }

        /// <summary>
        /// Applies the same rule by point type, so the two overloads always agree.
        /// </summary>
        public PointStyle GetPointStyle(SparkLineDataPoint.PointType t)
        {
            if (t == SparkLineDataPoint.PointType.Last)
            {
                return LastValuePointStyle;
            }
            return DefaultPointStyle;
        }

        float _underShadeOpacity = DefaultFillOpacity;
        [Category("Display"),
        Description("Opacity of the under shade")]
        public float UnderShadeOpacity
        {
            get { return _underShadeOpacity; }
            set { _underShadeOpacity = value; OnOptionChanged(new EventArgs()); }
        }

        /// <summary>
        /// A composite format with the value as argument 0; with this default, 3.14159 would show
        /// as "3.14".
        /// </summary>
        string _pointValueFormat = "{0:0.00}";
        [Category("Display"),
        Description("Format used to display point values")]
        public string PointValueFormat
        {
            get { return _pointValueFormat; }
            set { _pointValueFormat = value; OnOptionChanged(new EventArgs()); }
        }

        bool _smoothCurve = false;
        /// <summary>
        /// DefaultValue(false) matches the initializer, so the grid shows only true as a change.
        /// </summary>
        [Category("Display"),
        Description("Whether or not to smooth the data curve"),
        DefaultValue(false)]
        public bool SmoothCurve
        {
            get { return _smoothCurve; }
            set { _smoothCurve = value; OnOptionChanged(new EventArgs()); }
        }

        DisplayElement _elements = DefaultElements;
        [Category("Display"),
        Description("Which elements to render"),
        Editor(typeof(AllaRia.Core.Controls.UIEditors.FlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public DisplayElement DisplayElements
        {
            get { return _elements; }
            set { _elements = value; OnOptionChanged(new EventArgs()); }
        }

        public bool ShouldRenderElement(DisplayElement element)
        {
            // A combined mask is true only when all of its bits are set: with DisplayElements =
            // Lines | Points, asking for Lines | Average returns false. No enum member is zero,
            // but passing zero would return true.
            return (DisplayElements & element) == element;
        }

        #endregion
        #endregion

        #region ENUMERATIONS
        /// <summary>
        /// Defines the types of Y-Scale calculations that can be used
        /// </summary>
        [Description("Type of scaling to use on this series")]
        [Category("Scale")]
        public enum ScaleMethod
        {
            /// <summary>
            /// Uses the max and min Y values to perform auto-scale
            /// </summary>
            Automatic,

            /// <summary>
            /// Uses the max and min Y values and calculates the difference to perform auto-scale this is 
            /// similar to automatic however the Y-Scale will fit in the bounds of the graph regardless of
            /// the actual values
            /// </summary>
            ToFit,

            /// <summary>
            /// Uses a custom y-scale value
            /// </summary>
            Custom,

            /// <summary>
            /// Scales to the combined bounds of all the series of the list drawn together
            /// </summary>
            ToList
        }

        /// <summary>
        /// Render method type enumeration
        /// </summary>
        [Description("Type of graph to draw")]
        [Category("Chart")]
        public enum ChartMethodType
        {
            /// <summary>
            /// Renders a standard line chart
            /// </summary>
            LineChart,
            /// <summary>
            /// Renders a bar chart
            /// </summary>
            BarChart
        }

        /// <summary>
        /// Display elements enumaeration
        /// </summary>
        [Flags]
        [Description("Types of elements to display in the chart")]
        [Category("Display")]
        public enum DisplayElement: int
        {
            /// <summary>
            /// Render data lines between each point in the series
            /// </summary>
            Lines = 0x1,
            /// <summary>
            /// Render data points in the series at each data point
            /// </summary>
            Points = 0x2,
            /// <summary>
            /// Renders the line of average across the graph
            /// </summary>
            Average = 0x4,
            /// <summary>
            /// Renders a standard deviation region around the average line for the series
            /// </summary>
            StandardDeviation = 0x8,
            /// <summary>
            /// Renders a larger final data point and places the final value of the data set in a tooltip next to the last point
            /// </summary>
            FinalValue = 0x10,
            /// <summary>
            /// Renders a red data point if the preceding/following points are within a working day
            /// </summary>
            PointBreaks = 0x20,
            /// <summary>
            /// Sets the underneath region under the graph line
            /// </summary>
            UnderShade = 0x40,
            /// <summary>
            /// Renders a maximum value indicator
            /// </summary>
            MaxValue = 0x80,
            /// <summary>
            /// Renders a minimum value indicator
            /// </summary>
            MinValue = 0x100
        }
        #endregion

    }

}
