/*
 * Hosts one or more spark-line data series in a WinForms control and draws them through a lazily
 * created SparkLineRenderer, together with the title, border style and axes, whenever the control
 * paints, prints or renders to a bitmap. Mouse moves and double clicks are hit-tested against the
 * series. A hit raises ItemHit or ItemDoubleClicked, and mouse moves also drive tooltips and a
 * hand cursor, with state remembered between moves so each item raises its event once per visit.
 * The container methods append series and read or replace per-series options and axes by index.
 * Printing uses one landscape PageSettings shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using AllaRia.Core.Viewers.External;

namespace AllaRia.Core.Controls.Graph
{
    public class SparkLineGraph : UserControl, ILineGraphContainer, IDocTypePrintable
    {
        #region Component Content - do not modify or move

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip ttTips;
        private Boolean _enableToolTips = true;

        /// <summary>
        /// Disposing the components container also disposes the tooltip, which was created with
        /// that container as its owner.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ttTips = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // ttTips
            // 
            this.ttTips.AutoPopDelay = 5000;
            this.ttTips.InitialDelay = 100;
            this.ttTips.ReshowDelay = 500;
            // 
            // SparkLineGraph
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.DoubleBuffered = true;
            this.Name = "SparkLineGraph";
            this.Size = new System.Drawing.Size(152, 69);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SparkLineGraph_MouseMove);
            this.Resize += new System.EventHandler(this.SparkLineGraph_Resize);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SparkLineGraph_Paint);
            this.MouseLeave += new System.EventHandler(this.SparkLineGraph_MouseLeave);
            this.ResumeLayout(false);
        } 
        #endregion

        /// <summary>
        /// Pixel offset added to a hit point's rendered position so the tooltip appears just below
        /// and right of the point instead of under the cursor.
        /// </summary>
        private System.Drawing.Point tipOffset = new Point(3, 3);

        public delegate void ItemHitEventHandler(object sender, ItemHitArgs e);
        /// <summary>
        /// Passed to ItemHit handlers; a handler that sets Handled to true stops the control from
        /// showing its own tooltip for that hit.
        /// </summary>
        public class ItemHitArgs : EventArgs
        {
            public SparkLineGraph Graph;
            public SparkGraphHitInfo HitInfo;
            public MouseEventArgs MouseArgs;
            public SparkLineDataPoint LastPoint;
            public SparkLineRenderOptions Options;
            public bool Handled;

            public ItemHitArgs(SparkLineGraph graph, SparkGraphHitInfo hitinfo,
               MouseEventArgs args, SparkLineDataPoint lastPoint, 
                SparkLineRenderOptions options)
            {
                Graph = graph;
                HitInfo = hitinfo;
                MouseArgs = args;
                Options = options;
                LastPoint = lastPoint;
            }
        }

        [System.ComponentModel.Category("Graph")]
        [System.ComponentModel.Description("Fired when a graph item is hit")]
        public event ItemHitEventHandler ItemHit;
        /// <summary>
        /// Raises ItemHit only when at least one handler is attached.
        /// </summary>
        protected virtual void OnItemHit(ItemHitArgs e)
        {
            if (ItemHit != null)
                ItemHit(this, e);


        }

        [System.ComponentModel.Category("Graph")]
        [System.ComponentModel.Description("Fired when an item on the graph is double clicked")]
        public event GraphItemDoubleClickEventHandler ItemDoubleClicked;
        protected virtual void OnItemDoubleClicked(GraphItemClickedEventArgs e)
        {
            if (ItemDoubleClicked != null)
                ItemDoubleClicked(this, e);
        }

        [System.ComponentModel.Category("Graph")]
        [System.ComponentModel.Description("Whether or not to display tooltips for graph items when they are hit")]
        public Boolean EnableToolTips
        {
            get { return _enableToolTips; }
            set { _enableToolTips = value; }
        }

        private GraphAxes _axes;
        [System.ComponentModel.Category("Graph")]
        [System.ComponentModel.Description("Axes used to display the graph coordinates")]
        public GraphAxes Axes
        {
            get { return _axes; }
            set { _axes = value; }
        }

        private GraphTitle _title;
        [System.ComponentModel.Category("Graph")]
        [System.ComponentModel.Description("Title to display on the graph")]
        public AllaRia.Core.Controls.Graph.GraphTitle Title
        {
            // Created on first read with TitlePosition.None, so the renderer always receives a
            // title object even if none was assigned.
            get
            {
                if (_title == null)
                    _title = new GraphTitle(GraphTitle.TitlePosition.None);
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        private AllaRia.Core.Controls.Graph.BorderStyle _borderStyle;
        [System.ComponentModel.Category("Graph")]
        [System.ComponentModel.Description("The style of the border surrounding the graph")]
        public AllaRia.Core.Controls.Graph.BorderStyle GraphBorderStyle
        {
            // Lazily created on first read in the same way as Title, so rendering never receives a
            // null border style from this getter.
            get
            {
                if (_borderStyle == null)
                    _borderStyle = new AllaRia.Core.Controls.Graph.BorderStyle();
                return _borderStyle;
            }
            set
            {
                _borderStyle = value;
            }
        }

        private SparkLineSeriesList _seriesList;
        [System.ComponentModel.Category("Graph")]
        [System.ComponentModel.Description("Series of data to display in the graph")]
        public SparkLineSeriesList DataSeries
        {
            // Created empty on first access, so adding series works without assigning a list
            // first.
            get
            {
                if (_seriesList == null)
                {
                    _seriesList = new SparkLineSeriesList();
                }
                    
                return _seriesList;
            }
            set
            {
                _seriesList = value;
            }
        }

        /// <summary>
        /// Protected so derived controls can supply their own renderer before the getter creates
        /// the default one on first use.
        /// </summary>
        protected SparkLineRenderer _renderer;
        public SparkLineRenderer Renderer
        {
            get
            {
                if (_renderer == null)
                {
                    _renderer = new SparkLineRenderer();
                }
                return _renderer;
            }
        }

        public SparkLineGraph()
        {
            InitializeComponent();

            // The context menu is given this graph so its commands can act on it.
            ContextMenuStrip = new GraphContextMenu(this);

            MouseDoubleClick += new MouseEventHandler(SparkLineGraph_MouseDoubleClick);

        }

        /// <summary>
        /// Repaints only inside the designer.
        /// </summary>
        private void _options_OptionChanged(object sender, EventArgs e)
        {
            if (DesignMode)
                Invalidate();
        }

        private void SparkLineGraph_Paint(object sender, PaintEventArgs e)
        {
            // Shrinks the area by one pixel in each direction so edges drawn at the rectangle's
            // right and bottom stay inside the visible client pixels; the default 152x69 control
            // renders into a 151x68 area.
            Rectangle r = ClientRectangle;
            r.Width -= 1;
            r.Height -= 1;
            Render(e.Graphics, r);
        }

        private void SparkLineGraph_Resize(object sender, EventArgs e)
        {
            // The whole control is invalidated because the renderer lays out everything from the
            // area size.
            Invalidate();
        }

        private void Render(Graphics g, Rectangle area)
        {
            // With no series there is nothing to draw, so only the background is cleared; note it
            // fills ClientRectangle, not the passed area.
            if (DataSeries == null || DataSeries.Count == 0)
            {
                using (Brush b = new SolidBrush(BackColor))
                    g.FillRectangle(b, ClientRectangle);
            }
            else
                Renderer.Render(g, area, DataSeries, Title, GraphBorderStyle, Axes);
        }

        /// <summary>
        /// Tooltips and ItemHit are both switched off by EnableToolTips, since the method returns
        /// before any hit test.
        /// </summary>
        private void SparkLineGraph_MouseMove(object sender, MouseEventArgs e)
        {
            if (!EnableToolTips)
                return;
            SparkGraphHitInfo hit = (SparkGraphHitInfo)
                DataSeries.HitTest(ClientRectangle, Renderer, e);
            if (hit.IsHit)
            {
                bool changeCursor = false;
                SparkLineRenderOptions options = hit.Series.Options;
                if (hit.ItemType == SparkGraphHitInfo.HitType.Point &&
                    hit.DataPoint != null)
                {
                    // Fires only when the mouse reaches a different point than last time, so
                    // moving within one point's hit zone does not re-raise ItemHit or re-show the
                    // tip; clearing _lastAverageValue lets the average line fire again afterwards.
                    if (_lastPoint == null || _lastPoint != hit.DataPoint)
                    {
                        _lastPoint = hit.DataPoint;
                        _lastAverageValue = 0.0;
                        // Set before the event, so the hand cursor appears even when a handler
                        // marks the hit as handled.
                        changeCursor = true;
                        ItemHitArgs args = new ItemHitArgs(this, hit, e, _lastPoint, options);
                        OnItemHit(args);
                        if (args.Handled)
                            goto FUNC_END;
                        //does user want a different tip position
                        Point pos = GetTipPosition(hit, e, options);

                        // generate standard default tip
                        string tip = GenerateAutoToolTip(hit, options);
                        if (String.IsNullOrEmpty(tip))
                            goto FUNC_END;

                        ttTips.Show(tip, this, pos);
                    }
                }
                else if (hit.ItemType == SparkGraphHitInfo.HitType.AverageLine)
                {
                    

                    // The average value itself serves as the identity of the line last hit, with
                    // 0.0 meaning none remembered; a match means the line was already reported.
                    if (_lastAverageValue == 0.0 || _lastAverageValue != hit.Series.Stats.AverageY)
                    {
                        _lastAverageValue = hit.Series.Stats.AverageY;
                        // Clearing the remembered point lets returning to a point after the
                        // average line raise ItemHit again; the args therefore carry a null
                        // LastPoint here.
                        _lastPoint = null;
                        ItemHitArgs args = new ItemHitArgs(this, hit, e, _lastPoint, options);
                        OnItemHit(args);
                        if (args.Handled)
                            goto FUNC_END;
                        // generate standard default tip
                        string tip = GenerateAutoToolTip(hit, options);
                        if (String.IsNullOrEmpty(tip))
                            goto FUNC_END;

                        ttTips.Show(tip, this,  e.Location);
                    }
                }
                // Only point hits set changeCursor, so the average line shows a tip but keeps the
                // current cursor.
                FUNC_END:

                if (changeCursor)
                {
                    // The original cursor is saved only once, so later hits do not overwrite it
                    // with the hand cursor already in place.
                    if (_lastCursor == null)
                        _lastCursor = Cursor;
                    Cursor = Cursors.Hand;
                }
            }
            else
            {
                // Moving off all items restores the saved cursor but keeps _lastPoint, so
                // returning to the same point without leaving the control raises no new ItemHit.
                if (_lastCursor != null)
                {
                    Cursor = _lastCursor;
                    _lastCursor = null;
                }
            }
        }

        // the cursor we changed when over a graph point/hit
        private System.Windows.Forms.Cursor _lastCursor = null;

        /// <summary>
        /// Virtual so a derived graph can place tips elsewhere; the default truncates the rendered
        /// point and adds tipOffset, e.g. (40.7, 12.2) becomes (43, 15).
        /// </summary>
        public virtual Point GetTipPosition(SparkGraphHitInfo info, MouseEventArgs args,
            SparkLineRenderOptions options)
        {
            PointF pos = info.DataPoint.RenderedPoint;

            
            return new Point((int)pos.X + tipOffset.X, (int)info.DataPoint.RenderedPoint.Y + tipOffset.Y);
        }

        /// <summary>
        /// Builds an optional name line, the value formatted with the series' PointValueFormat, and
        /// a min/max note. For a point named "Q3" with value 42, format "{0}", that is both max and
        /// min, the result is "Q3", "42" and " series maximum\minimum" on three lines. Other hit
        /// types yield an empty string, which the caller treats as no tip.
        /// </summary>
        public virtual String GenerateAutoToolTip(SparkGraphHitInfo info, SparkLineRenderOptions options)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (info.ItemType == SparkGraphHitInfo.HitType.Point)
            {
                //add name (if available
                if (!String.IsNullOrEmpty(info.DataPoint.Name))
                    sb.Append(info.DataPoint.Name + "\r\n");
                // add Y value

                sb.Append(String.Format(options.PointValueFormat, info.DataPoint.ValueY));

                //is it a min or max, add that info to tip
                System.Text.StringBuilder sb2 = new System.Text.StringBuilder();
                if (info.DataPoint.IsOfType(SparkLineDataPoint.PointType.Max))
                    sb2.Append("maximum");
                if (info.DataPoint.IsOfType(SparkLineDataPoint.PointType.Min))
                {
                    // A point can be both maximum and minimum, e.g. in a series whose values are
                    // all equal; the two words are then joined by a single backslash.
                    if (sb2.Length > 0)
                        sb2.Append("\\");
                    sb2.Append("minimum");
                }

                if (sb2.Length > 0)
                    sb.Append("\r\n series " + sb2.ToString());

            }
            else if (info.ItemType == SparkGraphHitInfo.HitType.AverageLine)
            {
                sb.Append(String.Format(options.PointValueFormat, info.Series.Stats.AverageY));
                sb.Append("\r\nseries average value");
            }


            return sb.ToString();
        }

        /// <summary>
        /// Both fields hold the last item reported by MouseMove; MouseLeave resets them so
        /// re-entering the control reports the same item again.
        /// </summary>
        private double _lastAverageValue;
        private SparkLineDataPoint _lastPoint;
        private void SparkLineGraph_MouseLeave(object sender, EventArgs e)
        {
            _lastPoint = null;
            _lastAverageValue = 0.0;
            ttTips.Hide(this);
        }

        /// <summary>
        /// Any kind of hit, point or average line, raises ItemDoubleClicked; misses are ignored.
        /// </summary>
        private void SparkLineGraph_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SparkGraphHitInfo hit = (SparkGraphHitInfo)
                DataSeries.HitTest(ClientRectangle, Renderer, e);
            if (!hit.IsHit)
                return;
                OnItemDoubleClicked(new GraphItemClickedEventArgs(hit, e));
        }


        #region ILineGraphContainer Members

        public void BeginUpdate()
        {
                // currently do nothing here - but keep exposed so to comply with the interface
        }

        /// <summary>
        /// Does nothing; series changes show on the next paint.
        /// </summary>
        public void Update(int graphIndex, int seriesIndex)
        {
        }

        public void EndUpdate()
        {
            // currently do nothing here - but keep exposed so to comply with the interface
        }

            /// <summary>
            /// graphIndex is ignored because this control holds a single graph; an out-of-range
            /// seriesIndex is silently ignored, and the getters below return null for it.
            /// </summary>
            public void SetOptions(int graphIndex, int seriesIndex, AllaRia.Core.Controls.Graph.SparkLineRenderOptions options)
        {
            if (DataSeries == null || seriesIndex < 0 || seriesIndex >= DataSeries.Count)
                return;
            SparkLineSeries series = DataSeries[seriesIndex];
            series.Options = options;
        }

        public AllaRia.Core.Controls.Graph.SparkLineRenderOptions GetOptions(int graphIndex, int seriesIndex)
        {
            if (DataSeries == null || seriesIndex < 0 || seriesIndex >= DataSeries.Count)
                return null;
            SparkLineSeries series = DataSeries[seriesIndex];
            return series.Options;
        }

        public void SetAxes(int graphIndex, int seriesIndex, AllaRia.Core.Controls.Graph.GraphXYAxes axes)
        {
            if (DataSeries == null || seriesIndex < 0 || seriesIndex >= DataSeries.Count)
                return;
            SparkLineSeries series = DataSeries[seriesIndex];
            // The control-wide Axes is what Render passes to the renderer, so the series set last
            // decides the axes drawn for all series.
            series.Axes = axes;
            Axes = axes;
        }

        public AllaRia.Core.Controls.Graph.GraphXYAxes GetAxes(int graphIndex, int seriesIndex)
        {
            if (DataSeries == null || seriesIndex < 0 || seriesIndex >= DataSeries.Count)
                return null;
            SparkLineSeries series = DataSeries[seriesIndex];
            return series.Axes;
        }

        public void SetValueFormat(int graphIndex, int seriesIndex, string format)
        {
            if (DataSeries == null || seriesIndex < 0 || seriesIndex >= DataSeries.Count)
                return;
            SparkLineSeries series = DataSeries[seriesIndex];
            // Changes the series' existing options object in place rather than replacing it.
            series.Options.PointValueFormat = format;
        }

        /// <summary>
        /// Uses the renderer's default line color for the new series.
        /// </summary>
        public int AddSeries(string name, string shortName, string description, Array values)
        {
            return AddSeries(name, shortName, description, values, SparkLineRenderOptions.DefaultLineColor);
        }
        public int AddSeries(string name, string shortName, string description,  Array values, Color color) 
        {
            SparkLineSeries s = new SparkLineSeries();
            s.Name = name; s.ShortName = shortName; s.Description = description;
            // One color drives line, points and under-shade, the shade at 25% opacity. The
            // returned index is the new series' position, e.g. 2 when two series already exist.
            s.Options.LineStyle.Color = color;
            s.Options.DefaultPointStyle.Color = color;
            s.Options.UnderShadeColor = color;
            s.Options.UnderShadeOpacity = 0.25f;

            s.Data.AddRange(values);

            DataSeries.Add(s);
            return DataSeries.Count - 1;
        }

        /// <summary>
        /// seriesIndex is not used: the overlay is appended as a new series and drawn over the
        /// others.
        /// </summary>
        public int OverlaySeries(int seriesIndex, string name, string shortName, string description, Array values, System.Drawing.Color color)
        {
            return AddSeries(name,  shortName,  description,  values,  color);
        }

        public int AddMultipleSeries(string name, string shortName, string description, List<SparkLineDataPoint[]> values)
        {
            return AddMultipleSeries(name, shortName, description, values, null);
        }
        /// <summary>
        /// Concatenates all arrays into one series in list order; a null format keeps the default
        /// PointValueFormat, and no color is applied.
        /// </summary>
        public int AddMultipleSeries(string name, string shortName, string description, List<SparkLineDataPoint[]> values, string format)
        {
            SparkLineSeries s = new SparkLineSeries();
            s.Name = name; s.ShortName = shortName; s.Description = description;
            if (format != null)
                s.Options.PointValueFormat = format;

            for (int i = 0; i < values.Count; i++)
                s.Data.AddRange(values[i]);

            DataSeries.Add(s);
            return DataSeries.Count - 1;
        }
        #endregion

        /// <summary>
        /// One dialog instance is shared by every graph; ExportImage repoints it at the calling
        /// graph and its current size each time.
        /// </summary>
        public static GraphExportDlg _exportDlg;
        public void CopyToClipboard()
        {
            Bitmap clip = RenderToBitmap(ClientSize.Width, ClientSize.Height);
            // A null bitmap means rendering failed, so the clipboard is left unchanged; passing
            // true keeps the image on the clipboard after the application exits.
            if (clip != null)
                Clipboard.SetDataObject(clip, true);
        }


        public void ExportImage()
        {
            if (_exportDlg == null)
                _exportDlg = new GraphExportDlg();
            _exportDlg.Graph = this;
            _exportDlg.ExportSize = ClientSize; // current graph width and height
            _exportDlg.ShowDialog(this);
        }

        /// <summary>
        /// Any rendering exception is swallowed and null returned, so callers must check the
        /// result.
        /// </summary>
        public Bitmap RenderToBitmap(int width, int height)
        {
            Bitmap bmp = null;
            try
            {
                bmp = Renderer.RenderToBitmap(width, height, DataSeries, Title, GraphBorderStyle, Axes);
            }
            catch (Exception)
            {
            }
            return bmp;

        }

        public Image GetThumbnail(int thumbWidth, int thumbHeight)
        {
            return GetThumbnail(ClientSize.Width, ClientSize.Height, thumbWidth, thumbHeight);
        }

        /// <summary>
        /// When the thumbnail would be no smaller in both dimensions, the full image is returned
        /// unscaled, e.g. 152x69 asked as 200x100. Otherwise it is scaled to exactly the given
        /// size, e.g. 76x34, without keeping the aspect ratio.
        /// </summary>
        public Image GetThumbnail(int actualWidth, int actualHeight, int thumbWidth, int thumbHeight)
        {
            Bitmap fullImage = RenderToBitmap(actualWidth, actualHeight);
            if (fullImage == null || (actualWidth <= thumbWidth && actualHeight <= thumbHeight))
                return fullImage;

            Image imgThumb = fullImage.GetThumbnailImage(thumbWidth, thumbHeight,
                 null, IntPtr.Zero);
            return imgThumb;
        }


        PrintDocument _printDoc;

        /// <summary>
        /// Created once per control, with the page handler attached only on that first creation so
        /// it is never subscribed twice.
        /// </summary>
        protected PrintDocument PrintDoc
        {
            get
            {
                if (_printDoc == null)
                {
                    _printDoc = new PrintDocument();
                    _printDoc.PrintPage += new PrintPageEventHandler(_printDoc_PrintPage);
                    _printDoc.DefaultPageSettings = PageSettings;
                }
                return _printDoc;
            }
        }

        static PageSettings _pageSettings;
        /// <summary>
        /// Static, so one set of page settings, landscape by default, is shared by every graph
        /// instance and edited by DoPageSetup.
        /// </summary>
        protected static PageSettings PageSettings
        {
            get
            {
                if (_pageSettings == null)
                {
                    _pageSettings = new PageSettings();
                    _pageSettings.Landscape = true;
                }
                return _pageSettings;
            }
        }

        /// <summary>
        /// Returns false when the user cancels the print dialog; otherwise prints immediately with
        /// the chosen settings.
        /// </summary>
        public bool DoPrint()
        {
            PrintDialog dlg = new PrintDialog();
            dlg.Document = PrintDoc;
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return false;

            PrintDoc.Print();
            return true;
        }

        /// <summary>
        /// Printing from inside the preview is handled by the preview dialog; the result only
        /// reports how it was closed.
        /// </summary>
        public bool DoPrintPreview()
        {
            PrintPreviewDialog dlg = new PrintPreviewDialog();
            dlg.Document = PrintDoc;

            if (dlg.ShowDialog(this) != DialogResult.OK)
                return false;
            
            return true;
        }

        /// <summary>
        /// Edits the shared PageSettings; the dialog result is ignored because changes land on that
        /// object directly.
        /// </summary>
        public void DoPageSetup()
        {
            PageSetupDialog dlg = new PageSetupDialog();
            dlg.PageSettings = PageSettings;
            dlg.AllowOrientation = true;
            dlg.AllowMargins = true;
            dlg.AllowPrinter = true;
            dlg.AllowPaper = true;
            dlg.ShowDialog(this);
        }

        /// <summary>
        /// Draws the graph inside the page margins; HasMorePages is left false, so output is always
        /// one page.
        /// </summary>
        private void _printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
                Render(e.Graphics, e.MarginBounds);
        }
        #region IDocTypePrintable Members

        /// <summary>
        /// Always true, so callers offer both print and preview for this control.
        /// </summary>
        public bool IsPrintPreviewable()
        {
            return true;
        }

        public bool IsPrintable()
        {
            return true;
        }

        

        #endregion
    }
}
