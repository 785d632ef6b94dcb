/*
 * A named list of data points that can be filled from any array, returns rendered positions for
 * drawing, and finds which point lies under the mouse.
 */
using System;
using System.Collections;
using System.Drawing;

namespace AllaRia.Core.Controls.Graph {
    public class SparkLineDataPointList : NamedObjectList<SparkLineDataPoint> {
        public void AddRange(Array valueArray) {
            IEnumerator iter = valueArray.GetEnumerator();
            while(iter.MoveNext()) {
                if (iter.Current is SparkLineDataPoint) {
                    this.Add((SparkLineDataPoint)iter.Current);
                } else {
                    // Elements that are not points become Y-only points through
                    // Convert.ChangeType; an element that cannot be converted throws, and the
                    // elements before it stay added.
                    SparkLineDataPoint pt = new SparkLineDataPoint((double)Convert.ChangeType(iter.Current, typeof(double)));
                    this.Add(pt);
                }
            }
        }

        public PointF[] GetRenderPoints() {
            // One entry per point, in list order; a point that has not been rendered yet
            // contributes the default PointF (0, 0).
            PointF[] ret = new PointF[Count];

            int i = 0;
            foreach (SparkLineDataPoint pt in this ) {
                ret[i++] = pt.RenderedPoint;
            }
            return ret;
        }
        
        public SparkGraphHitInfo HitTest(Point mousePoint, SparkLineRenderOptions options) {
            // Points are tested in index order and the first hit wins, so when boxes overlap the
            // lower index is reported.
            for (int i = 0; i < Count; i++) {
                SparkLineDataPoint pt = this[i];
                SparkGraphHitInfo hit = pt.HitTest(mousePoint, options);
                if (hit.IsHit) {
                    hit.DataPointIndex = i;
                    return hit;
                }
            }
            return new SparkGraphHitInfo(SparkGraphHitInfo.HitType.None);
        }
    }
}
