/*
 * Represents one plotted value: a Y value, an optional X qualifier of several numeric or time
 * types, flags for roles such as first, last, max or min, and the screen position where it was
 * last drawn. ValueX turns the X qualifier into a double. HitTest checks a mouse position against
 * a box around RenderedPoint, so it only gives useful results after a renderer has stored that
 * position. The implicit conversion lets a point be used wherever a double is expected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AllaRia.Core.Controls.Graph {
    /// <summary>
    /// A point of data suitable for rendering on a graph
    /// </summary>
    [Serializable]
    public class SparkLineDataPoint : BaseNamedObject {
        #region PointType enumeration
        /// <summary>
        /// Flag indicating the type point
        /// </summary>
        [Flags]
        [Description("Flag indicating the type of point")]
        public enum PointType {
            /// <summary>
            /// Normal is zero, so IsOfType(Normal) is true for every point; the other members are
            /// single bits and can be combined.
            /// </summary>
            Normal = 0,
            First = 1,
            Last = 2,
            Max = 4,
            Min = 8,
            Custom = 0x10,
        }
        #endregion
        
        private PointType _pointType = PointType.Normal;
        [Description("Type of point"), Category("Data")]
        public PointType TypeOfPoint {
            get {
                return _pointType;
            }
            set {
                _pointType = value;
            }
        }
        
        public bool IsOfType(PointType t) {
            // All bits of t must be set: a point flagged First | Max passes IsOfType(Max) but not
            // IsOfType(Max | Min).
            return (TypeOfPoint & t) == t;
        }

        private object _xobject;
        [Description("An object used to qualify this value on an X axis"), Category("Data")]
        public object XObject {
            get {
                return _xobject;
            }
            set {
                _xobject = value;
            }
        }
        
        [Description("Whether or not this point is qualified on an X axis)"), Category("Data")]
        public bool HasXValues {
            get {
                // Any non-null XObject counts, even one whose type ValueX cannot convert.
                return (_xobject != null);
            }
        }
        
        [Description("If qualified on X axis, this is the numeric value used"), Category("Data"), Browsable(false)]
        public virtual double ValueX {
            get {
                if (HasXValues) {
                    object o = XObject;
                    // Only float, int, long and double are read as plain numbers; decimal, short
                    // and other numeric types fall through to NegativeInfinity.
                    if (o is float || o is int || o is Int64 || o is double) {
                        return (double)Convert.ChangeType(o, typeof(double));
                    } else {
                        if (o is TimeSpan) {
                            TimeSpan t = (TimeSpan)o;
                            // Integer division by 1000 happens before widening to double, so
                            // 12,345,678 ticks yield 12345 and the remainder is dropped.
                            return t.Ticks/1000;
                        } else if (o is DateTime) {
                            // Only the time of day is used, so the same clock time on different
                            // dates gives the same X value.
                            return ((DateTime)(XObject)).TimeOfDay.Ticks/1000;
                        }
                    }
                }
                // Returned when the X qualifier is missing or of a type that cannot be converted.
                return double.NegativeInfinity;
            }
        }
        
        private double _valueY;
        [Description("The actual value of the data this point represents"), Category("Data")]
        public double ValueY {
            get {
                return _valueY;
            }
            set {
                _valueY = value;
            }
        }
        
        public static implicit operator double(SparkLineDataPoint dataPoint) {
            // A null point throws NullReferenceException here.
            return dataPoint.ValueY;
        }

        private PointF _point;
        [Description("The location of where the point was actually rendered on the graph"), Category("Data"), Browsable(false)]
        public PointF RenderedPoint {
            get {
                return _point;
            }
            set {
                _point = value;
            }
        }

        private DataPointTag _tag;
        [Description("A programmer supplied value"), Category("Data")]
        public DataPointTag Tag {
            get {
                return _tag;
            }
            set {
                _tag = value;
            }
        }

        public SparkLineDataPoint() : this(0D) {
        }

        public SparkLineDataPoint(double valueY) {
            ValueY = valueY;
        }

        public SparkLineDataPoint(double valueY, object valueX) {
            ValueY = valueY;
            XObject = valueX;
        }
        
        /// <summary>
        /// The name constructors leave XObject null, so such points have no X value.
        /// </summary>
        public SparkLineDataPoint(double value, string name) : base(name) {
            ValueY = value;
        }
        
        public SparkLineDataPoint(double value, string name, string description) : base(name, description) {
            ValueY = value;
        }
        
        /// <summary>
        /// The hit box is the point style size plus the sensitivity on each side, centred on
        /// the rendered point.
        /// </summary>
        public SparkGraphHitInfo HitTest(Point mousePoint, SparkLineRenderOptions options) {
            float sense = options.HitSensitivity;
            SizeF s = options.DefaultPointStyle.Size;
            // With RenderedPoint at (100, 50), a 6 by 6 point style and sensitivity 2, the box
            // spans x 95 to 105 and y 45 to 55.
            RectangleF rect = new RectangleF(RenderedPoint.X  - s.Width/2 - sense, RenderedPoint.Y - s.Height/2 - sense, s.Width + 2*sense, s.Height + 2*sense);
            // A miss returns a result of type None rather than null; DataPointIndex is left for
            // the list to fill in.
            SparkGraphHitInfo ret = new SparkGraphHitInfo(SparkGraphHitInfo.HitType.None);
            if (Utils.PointInRect(mousePoint, rect)) {
                ret.ItemType = SparkGraphHitInfo.HitType.Point;
                ret.DataPoint = this;
            }
            return ret;
        }
    }
}
