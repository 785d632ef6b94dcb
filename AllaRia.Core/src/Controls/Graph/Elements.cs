using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AllaRia.Core.Controls.Graph
{
    #region TextStyle
    // =========================================================================================
    /// <summary>Base style class for objects that contain text</summary>
    // =========================================================================================
    [Serializable, TypeConverter( typeof( ExpandableObjectConverter ) )]
    public class TextStyle : BaseStyle, IStyledWithPadding
    {
        // -----------------
        #region Private Data
        // ------------------
        SerializableFont _font;
        /// <summary>
        /// An empty margin and centered alignment are the defaults until the style is set
        /// otherwise.
        /// </summary>
        Padding _margin = Padding.Empty;
        StringAlignment _alignment = StringAlignment.Center;
        // -----------------
        #endregion
        // ------------------

        // ------------
        #region Ctrs
        // -----------
        /// <summary>Default Ctr</summary>
        public TextStyle()
        { }

        /// <summary>Initialization Ctr</summary>
        public TextStyle( SerializableFont font, Color color )
        {
            Font = font;
            // The plain Color is converted so that the style stays serializable along with the
            // font.
            Color = (SerializableColor)color;
        }
        // -----------------
        #endregion
        // ------------------

        // --------------
        #region Properties
        // --------------
        /// <summary>The font to use for this text style</summary>
        [
        Category( "Text" ),
        Description( "Font used to render the text" ),
        DeepCopy
        ]
        public SerializableFont Font
        {
            get { return _font; }
            set { _font = value; }
        }

        /// <summary>The margin to use for this text style</summary>
        [Description( "Padding around the outer edges of the element" ), Category( "Text" )]
        public Padding Margin
        {
            get { return _margin; }
            set { _margin = value; }
        }

        /// <summary>String alignment for the text</summary>
        [Description( "Alignment of the text" ), Category( "Text" )]
        public StringAlignment Alignment
        {
            get { return _alignment; }
            set { _alignment = value; }
        }
        // --------------
        #endregion
        // --------------
    }
    #endregion

    #region SparkLineSeries
    // ==============================================================================
    /// <summary>A series of data points and how they are displayed</summary>
    // ==============================================================================
    [Serializable]
    [Description( "A series of data points and how they are displayed" )]
    public class SparkLineSeries : BaseNamedObject
    {
        // ---------------
        #region Member Data
        // ---------------
        string _shortName;
        SparkLineDataPointList _dataPoints;
        SparkLineRenderOptions _options;
        SparkLineSeriesStats _stats;
        GraphXYAxes _axes;
        RectangleF _averageLineBounds = RectangleF.Empty;
        // ---------------
        #endregion
        // ---------------

        // --------------
        #region Properties
        // -------------
        /// <summary>Short name used for display when there is not enough space for the normal name</summary>
        [
        Description( "Short name used for compact display purposes" ),
        Category( "Series" )
        ]
        public string ShortName
        {
            get { return _shortName; }
            set { _shortName = value; }
        }

        /// <summary>Data associated with the axes</summary>
        [
        Description( "Data points used to make up this series" ),
        Category( "Series" )
        ]
        public SparkLineDataPointList Data
        {
            get
            {
                // Data, Options and Stats are created lazily, so their getters never return null;
                // the null check in HitTest can never succeed.
                if ( _dataPoints == null )
                    _dataPoints = new SparkLineDataPointList();
                return _dataPoints;
            }
            set { _dataPoints = value; }
        }

        /// <summary>Options used to determine how to display the series</summary>
        [Category( "Series"), Description("Display style of how the data is rendered")]
        public SparkLineRenderOptions Options
        {
            get
            {
                if ( _options == null )
                    _options = new SparkLineRenderOptions();
                return _options;
            }
            set { _options = value; }
        }

        /// <summary>Statistics we have for the material we are rendering</summary>
        [Category( "Series"), Description("Statistics that are generated on the series"), Browsable(false)]
        public SparkLineSeriesStats Stats
        {
            get
            {
                if ( _stats == null )
                    _stats = new SparkLineSeriesStats();
                return _stats;
            }
            set { _stats = value; }
        }

        /// <summary>Any specialized x/y axes information for display</summary>
        [Category( "Series" ), Description( "Axes used to display the coordinate system" )]
        public GraphXYAxes Axes
        {
            get { return _axes; }
            set { _axes = value; }
        }

        /// <summary>The drawing area of the average line, if any</summary>
        [Category( "Series" ), Description( "Calculated bounds of the average line, if displayed" ), Browsable( false )]
        public RectangleF AverageLineBounds
        {
            get { return _averageLineBounds; }
            set { _averageLineBounds = value; }
        }
        #endregion

        #region Public Methods
        // ===================================
        /// <summary>Calculate the statistics</summary>
        /// <returns>The generated stats</returns>
        // ==================================
        public SparkLineSeriesStats CalcStats()
        {
            // A new stats object is built from the current Options and Data each time it is
            // called, replacing any earlier one.
            Stats = new SparkLineSeriesStats( Options, Data );
            return Stats;
        }

        // ==========================
        /// <summary>Find out what an x/y offset is over</summary>
        /// <param name="clientRect">Client rectangle being used for the control</param>
        /// <param name="renderer">Renderer being used for the control</param>
        /// <param name="mousePoint">Location of the mouse when hit test was done</param>
        /// <returns>Hit test information</returns>
        // ==========================
        public SparkGraphHitInfo HitTest( Rectangle clientRect, SparkLineRenderer renderer, MouseEventArgs mousePoint )
        {
            if ( Data == null )
                return new SparkGraphHitInfo( SparkGraphHitInfo.HitType.None );

            // Points are tested first, so a point that lies on the average line is reported as a
            // point hit.
            SparkGraphHitInfo hitInfo = Data.HitTest( mousePoint.Location, Options );

            // if we still haven't hit it... test the average line
            if ( !hitInfo.IsHit && Options.ShouldRenderElement( SparkLineRenderOptions.DisplayElement.Average ) )
            {
                RectangleF avgRect = AverageLineBounds;
                // give us a little insulation for clicking on the line
                avgRect = new RectangleF( avgRect.Left, AverageLineBounds.Top - Options.HitSensitivity, AverageLineBounds.Width, AverageLineBounds.Height + Options.HitSensitivity );

                // see if we hit the rectangle
                if ( Utils.PointInRect( mousePoint.Location, avgRect ) )
                    hitInfo.ItemType = SparkGraphHitInfo.HitType.AverageLine;
            }

            if ( hitInfo.IsHit )
                hitInfo.Series = this;

            return hitInfo;
        }
        #endregion
    }
    #endregion

    #region SparkLineSeriesList
    // ========================================================================
    /// <summary>A list of SparkLineSeries</summary>
    // ========================================================================
    [Serializable]
    public class SparkLineSeriesList : NamedObjectList<SparkLineSeries>
    {
        #region Public Methods
        // ==========================
        /// <summary>Find out what an x/y offset is over</summary>
        /// <param name="clientRect">Client rectangle being used for the control</param>
        /// <param name="renderer">Renderer being used for the control</param>
        /// <param name="mousePoint">Location of the mouse when hit test was done</param>
        /// <returns>Hit test information</returns>
        // =========================
        public SparkGraphHitInfo HitTest( Rectangle clientRect, SparkLineRenderer renderer, MouseEventArgs mousePoint )
        {
            // Series are tested in list order and the first hit wins, so where series overlap the
            // earlier one takes priority.
            for ( int i = 0; i < Count; i++ )
            {
                SparkLineSeries s = this[ i ];

                // perform a hit test
                SparkGraphHitInfo info = s.HitTest( clientRect, renderer, mousePoint );

                // if we hit it... set the index of the series and break out
                if ( info.IsHit )
                {
                    // The index is the position in this list, set here because a series does not
                    // know its own index.
                    info.SeriesIndex = i;
                    return info;
                }
            }

            // A new no-hit result is returned when the list is empty or nothing was hit, never
            // null.
            return new SparkGraphHitInfo( SparkGraphHitInfo.HitType.None );
        }
        #endregion
    }
    #endregion
}
