/*
 * Keeps a list of graphs, each a SparkLineSeriesList of one or more series, and shows every graph
 * as a small bitmap in a thumbnail strip while the selected graph is drawn full size in the
 * embedded sparkline control. The Add and Overlay methods build series with shared default
 * options, append or extend a graph, and render its thumbnail through AddThumb and GenerateThumb.
 * Setting SelectedSeriesIndex, directly, through SelectedSeries or by clicking a thumb, runs
 * OnSelectedSeriesChanged, which moves the highlight between thumbs and feeds the chosen list to
 * the main control. BeginUpdate and EndUpdate toggle a hold flag that suppresses thumbnail
 * rendering in between. Saving writes a GraphDoc snapshot as XML, and LoadFile reverses it by
 * recreating the recorded viewer type, copying state back, rebuilding thumbs and re-raising
 * selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AllaRia.Core.Controls.Graph;
using System.Xml;
using System.Xml.Serialization;
using AllaRia.Core.Viewers.External;
using System.IO;
using System.Text;
using AllaRia.Core.AppServices;
using BorderStyle = AllaRia.Core.Controls.Graph.BorderStyle;

namespace AllaRia.Core.Viewers {
  /// <summary>
  /// A thumb-nail browseable set of graphs
  /// </summary>
  public partial class GraphViewer : UserControl, ILineGraphContainer, IDocTypePrintable, IDocTypeSaveable, IDocTypeCloseable {
    /// <summary>
    /// Used by SaveAs to build the dialog filter, giving "AllaRia Graph (*.dfgraph)|*.dfgraph".
    /// </summary>
    public const string DEFAULT_EXTENSION = "dfgraph";

    #region Variables
    /// <summary>
    /// Pixel size of every thumbnail bitmap rendered by GenerateThumb and of each PictureBox
    /// created by AddThumb.
    /// </summary>
    private Size _thumbSize = new Size(96, 64);
    private BorderStyle _thumbBorder;
    private BorderStyle _thumbBorderHilight;
    private SparkLineRenderOptions _thumbRenderOptions;
    private SparkLineRenderOptions _thumbHoverRenderOptions;
    /// <summary>
    /// Elements shown for each series created by AddSeries, OverlaySeries and AddMultipleSeries,
    /// and so for the main graph view.
    /// </summary>
    private SparkLineRenderOptions.DisplayElement DefaultElementsToShow =
      SparkLineRenderOptions.DisplayElement.Lines |
      SparkLineRenderOptions.DisplayElement.Points |
      SparkLineRenderOptions.DisplayElement.FinalValue |
      SparkLineRenderOptions.DisplayElement.PointBreaks |
      SparkLineRenderOptions.DisplayElement.UnderShade |
      SparkLineRenderOptions.DisplayElement.MaxValue |
      SparkLineRenderOptions.DisplayElement.MinValue;
    /// <summary>
    /// Base element set for both thumbnail option objects; GenerateThumb may further drop
    /// UnderShade per series, but never adds elements.
    /// </summary>
    private SparkLineRenderOptions.DisplayElement DefaultThumbElementsToShow =
      SparkLineRenderOptions.DisplayElement.Lines |
      SparkLineRenderOptions.DisplayElement.FinalValue |
      SparkLineRenderOptions.DisplayElement.UnderShade;

    /// <summary>
    /// Each entry is one graph; its position is the graphIndex taken by the accessor methods and
    /// the value held by SelectedSeriesIndex.
    /// </summary>
    private List<SparkLineSeriesList> _series;
    /// <summary>
    /// -1 means no graph is selected.
    /// </summary>
    private int _selectedSeriesIndex = -1;
    private SparkLineRenderer _renderer = new SparkLineRenderer();
    private string _filename;
    /// <summary>
    /// While true, Update and GenerateThumb return at once, so a thumb added during a hold gets its
    /// PictureBox but no images until it is regenerated after EndUpdate.
    /// </summary>
    private bool _isOnHold = false;
    /// <summary>
    /// Remembered so the next selection change can restore this thumb's normal image and clear its
    /// IsSelected flag.
    /// </summary>
    private ThumbnailInfo _lastSelectedThumb;
    /// <summary>
    /// Set by the constructor argument (true when created by LoadFile) and by a successful
    /// SaveContents; IsDirty reports its negation.
    /// </summary>
    protected bool _existsOnDisk;
    #endregion

    /// <summary>
    /// Size of the thumb images
    /// </summary>
    [Description("Size of the thumb images")]
    [Category("Viewer")]
    public Size ThumbSize {
      get { return _thumbSize; }
      // Only affects thumbnails rendered or created afterwards; existing PictureBoxes keep their
      // size.
      set { _thumbSize = value; }
    }

    /// <summary>
    /// Option for rendering the thumbnail
    /// </summary>
    [Category("Viewer")]
    [Description("Options for the border used to render the thumbnails")]
    public BorderStyle ThumbBorder {
      // Lazily creates a gray border with roundness 6; the same instance is also given to the main
      // graph on Load and supplies the thumbnail title color.
      get {
        if (_thumbBorder == null) {
          _thumbBorder = new BorderStyle();
          _thumbBorder.Roundness = new Roundness(6);
          _thumbBorder.Color = Color.Gray;
        }
        return _thumbBorder;
      }
      set { _thumbBorder = value; }
    }

    /// <summary>
    /// Options for the border drawn arround a selected thumb
    /// </summary>
    [Description("Options for the border used to render the thumbnail when hilighted")]
    [Category("Viewer")]
    public BorderStyle ThumbBorderHilight {
      // Lazily creates a red border with roundness 6; its color is also used for the title text in
      // the highlighted thumbnail image.
      get {
        if (_thumbBorderHilight == null) {
          _thumbBorderHilight = new BorderStyle();
          _thumbBorderHilight.Roundness = new Roundness(6);
          _thumbBorderHilight.Color = Color.Red;
        }
        return _thumbBorderHilight;
      }
      set { _thumbBorderHilight = value; }
    }
    /// <summary>
    /// Options for rendering the thumbnail
    /// </summary>
    [Description("Options used to render thumbnails")]
    [Category("Viewer")]
    public SparkLineRenderOptions ThumbRenderOptions {
      // GenerateThumb clones this object for each series, so per-series changes never reach this
      // shared instance.
      get {
        if (_thumbRenderOptions == null) {
          _thumbRenderOptions = new SparkLineRenderOptions();
          _thumbRenderOptions.LineStyle.Thickness = 1F;
          _thumbRenderOptions.DisplayElements = DefaultThumbElementsToShow;
        }
        return _thumbRenderOptions;
      }
      set { _thumbRenderOptions = value; }
    }
    /// <summary>
    /// Options for rendering a thumbnail when hovered
    /// </summary>
    [Description("Options used to render thumbnail when hovered")]
    [Category("Viewer")]
    public SparkLineRenderOptions ThumbHoverRenderOptions {
      // Same defaults as the normal thumbnail options plus a light gray interior, used for the
      // hover image.
      get {
        if (_thumbHoverRenderOptions == null) {
          _thumbHoverRenderOptions = new SparkLineRenderOptions();
          _thumbHoverRenderOptions.LineStyle.Thickness = 1F;
          _thumbHoverRenderOptions.InteriorColor = Color.LightGray;
          _thumbHoverRenderOptions.DisplayElements = DefaultThumbElementsToShow;
        }
        return _thumbHoverRenderOptions;
      }
      set { _thumbHoverRenderOptions = value; }
    }
    /// <summary>
    /// List of all the currently available sparkline graphs available
    /// </summary>
    public List<SparkLineSeriesList> AllSeries {
      // Never returns null: assigning null makes the next read create a fresh empty list.
      get {
        if (_series == null) {
          _series = new List<SparkLineSeriesList>();
        }
        return _series;
      }
      set {
        _series = value;
      }
    }
    /// <summary>
    /// The current selected series index
    /// </summary>
    public int SelectedSeriesIndex {
      get { return _selectedSeriesIndex; }
      // The change handler runs only when the value differs, which is why LoadFile sets -1 before
      // restoring its index; no range check is made, and an out-of-range value just hides the main
      // graph.
      set {
        bool raiseEvent = _selectedSeriesIndex != value;
        _selectedSeriesIndex = value;
        if (raiseEvent) {
          OnSelectedSeriesChanged();
        }
      }
    }
    /// <summary>
    /// The current selected serie
    /// </summary>
    public SparkLineSeriesList SelectedSeries {
      // Returns null for -1 or any index past the end instead of throwing.
      get { return SelectedSeriesIndex >= 0 && SelectedSeriesIndex < AllSeries.Count ? AllSeries[SelectedSeriesIndex] : null; }
      // Matches by reference and takes the first hit; a list not in AllSeries leaves the selection
      // unchanged.
      set {
        for (int i = 0; i < AllSeries.Count; i++) {
          if (AllSeries[i] == value) {
            SelectedSeriesIndex = i;
            break;
          }
        }
      }
    }
    /// <summary>
    /// The renderer used for drawing graphs
    /// </summary>
    public SparkLineRenderer Renderer {
      get {
        if (_renderer == null) {
          _renderer = new SparkLineRenderer();
        }
        return _renderer;
      }
    }
    /// <summary>
    /// The name of the file associated with this graph
    /// </summary>
    public string FileName {
      get { return _filename; }
      set { _filename = value; }
    }

    #region Constructors
    /// <summary>
    /// Default constructor
    /// </summary>
    public GraphViewer() : this(false) {
    }
    /// <summary>
    /// Constructor
    /// </summary>
    public GraphViewer(bool existsOnDisk) {
      // Stored before the designer setup runs; LoadFile creates viewers through this (bool)
      // signature by reflection, so derived viewer types need such a constructor too.
      _existsOnDisk = existsOnDisk;
      InitializeComponent();
    }
    #endregion

    #region Series manipulation methods

    #region Accessor methods
    /// <summary>
    /// Set options for a particular graph
    /// </summary>
    public void SetOptions(int graphIndex, int seriesIndex, SparkLineRenderOptions options) {
      // Out-of-range indexes make this a silent no-op; on success the graph's thumbnail is
      // re-rendered, but the main view is not refreshed here.
      if (AllSeries == null || graphIndex < 0 || graphIndex >= AllSeries.Count) return;
      SparkLineSeriesList list = AllSeries[graphIndex];
      if (list == null || seriesIndex < 0 || seriesIndex >= list.Count) return;
      SparkLineSeries ser = list[seriesIndex];
      ser.Options = options;
      ThumbnailInfo thumb = GetThumbnailInfo(list);
      if (thumb != null) {
        GenerateThumb(list, thumb);
      }
    }

    /// <summary>
    /// Get options for a particular graph
    /// </summary>
    public SparkLineRenderOptions GetOptions(int graphIndex, int seriesIndex) {
      if (AllSeries == null || graphIndex < 0 || graphIndex >= AllSeries.Count) return null;
      SparkLineSeriesList list = AllSeries[graphIndex];
      if (list == null || seriesIndex < 0 || seriesIndex >= list.Count) return null;
      SparkLineSeries ser = list[seriesIndex];
      return ser.Options;
    }

    /// <summary>
    /// Set axes properties for a particular series
    /// </summary>
    public void SetAxes(int graphIndex, int seriesIndex, GraphXYAxes axes) {
      // If the changed graph is the one on display, the selection handler is re-run, which reloads
      // axes from the graph's first series only.
      if (AllSeries == null || graphIndex < 0 || graphIndex >= AllSeries.Count) return;
      SparkLineSeriesList list = AllSeries[graphIndex];
      if (list == null || seriesIndex < 0 || seriesIndex >= list.Count) return;
      SparkLineSeries ser = list[seriesIndex];
      ser.Axes = axes;
      if (SelectedSeriesIndex == graphIndex) {
        OnSelectedSeriesChanged();
      }
    }

    /// <summary>
    /// Get axes properties for a particular graph
    /// </summary>
    public GraphXYAxes GetAxes(int graphIndex, int seriesIndex) {
      if (AllSeries == null || graphIndex < 0 || graphIndex >= AllSeries.Count) return null;
      SparkLineSeriesList list = AllSeries[graphIndex];
      if (list == null || seriesIndex < 0 || seriesIndex >= list.Count) return null;
      SparkLineSeries ser = list[seriesIndex];
      return ser.Axes;
    }

    /// <summary>
    /// Changes the format on the series' own options without re-rendering the thumbnail or the main
    /// view.
    /// </summary>
    public void SetValueFormat(int graphIndex, int seriesIndex, string format) {
      if (AllSeries == null || graphIndex < 0 || graphIndex >= AllSeries.Count) return;
      SparkLineSeriesList list = AllSeries[graphIndex];
      if (list == null || seriesIndex < 0 || seriesIndex >= list.Count) return;
      SparkLineSeries ser = list[seriesIndex];
      ser.Options.PointValueFormat = format;
    }
    #endregion

    #region Add new series methods
    /// <summary>
    /// Add a new series of data to the graphviewer, in a new series
    /// </summary>
    /// <param name="name">Name of the graph (for legend)</param>
    /// <param name="description">Description of the graph (for legend)</param>
    /// <param name="values">Array of values to graph</param>
    public int AddSeries(string name, string shortName, string description, Array values) {
      // Delegates with the renderer's default line color.
      return AddSeries(name, shortName, description, values, SparkLineRenderOptions.DefaultLineColor);
    }

    /// <summary>
    /// Add a new series of data to the graphviewer, in a new series
    /// </summary>
    /// <param name="name">Name of the graph (for legend)</param>
    /// <param name="shortName">Short Name of the graph for thumbnails</param>
    /// <param name="description">Description of the graph (for legend)</param>
    /// <param name="values">Array of values to graph</param>
    /// <param name="color">Color of series</param>
    public int AddSeries(string name, string shortName, string description, Array values, Color color) {
      // The single color is used for line, points and under-shade, the shade drawn at 25% opacity.
      SparkLineSeries ser = new SparkLineSeries();
      ser.Data.AddRange(values);
      ser.Name = name;
      ser.ShortName = shortName;
      ser.Description = description;
      ser.Options.LineStyle.Color = color;
      ser.Options.DefaultPointStyle.Color = color;
      ser.Options.UnderShadeColor = color;
      ser.Options.UnderShadeOpacity = .25F;
      ser.Options.DisplayElements = this.DefaultElementsToShow;
      SparkLineSeriesList list = new SparkLineSeriesList();
      list.Add(ser);

      // The new graph's index is the last position, returned below; the first graph added is
      // auto-selected only when nothing is selected yet.
      AllSeries.Add(list);
      AddThumb(this, list);

      // AddThumb shows the thumbnail strip only once a second graph exists.
      if (SelectedSeriesIndex < 0) {
        SelectedSeriesIndex = 0;
      }
      return AllSeries.Count - 1;
    }
    /// <summary>
    /// Overlay a series of data points onto ananother serie
    /// </summary>
    public int OverlaySeries(int seriesIndex, string name, string shortName, string description, Array values, Color color) {
      // Y values are scaled to fit so an overlay with a different range still spans the graph;
      // seriesIndex selects a graph in AllSeries and is not range-checked, so a bad value throws
      // from the list indexer.
      SparkLineSeries ser = new SparkLineSeries();
      ser.Data.AddRange(values);
      ser.Name = name;
      ser.ShortName = shortName;
      ser.Description = description;
      ser.Options.LineStyle.Color = color;
      ser.Options.DefaultPointStyle.Color = color;
      ser.Options.ScaleYMethod = SparkLineRenderOptions.ScaleMethod.ToFit;
      ser.Options.UnderShadeColor = color;
      ser.Options.UnderShadeOpacity = .25F;
      ser.Options.DisplayElements = DefaultElementsToShow;
      SparkLineSeriesList list = AllSeries[seriesIndex];
      list.Add(ser);
      // Any fully opaque under-shade (exactly 1) in the graph is dropped to 0.85 so one fill does
      // not completely cover the others.
      foreach (SparkLineSeries s in list) {
        if (s.Options.UnderShadeOpacity == 1F) {
          s.Options.UnderShadeOpacity = .85F;
        }
      }
      // The graph already has a thumb, so it is re-rendered to include the overlay; the returned
      // value is the overlay's position inside the graph.
      ThumbnailInfo thumb = GetThumbnailInfo(list);
      if (thumb != null) {
        GenerateThumb(list, thumb);
      }
      if (SelectedSeriesIndex < 0) {
        SelectedSeriesIndex = 0;
      }
      return list.Count - 1;
    }
    /// <summary>
    /// Add a series of data to the graphviewer in a new graph
    /// </summary>
    public int AddMultipleSeries(string name, string shortName, string description, List < SparkLineDataPoint[] > values) {
      // A null format leaves each series' default PointValueFormat in place.
      return AddMultipleSeries(name, shortName, description, values, null);
    }
    /// <summary>
    /// Add a new series of data to the graphviewer, displayed amongst a set
    /// </summary>
    /// <param name="name">Name of the graph (for legend)</param>
    /// <param name="description">Description of the graph (for legend)</param>
    /// <param name="values">Array of values to graph</param>
    /// <param name="format">String format for displaying Y values</param>
    public int AddMultipleSeries(string name, string shortName, string description, List<SparkLineDataPoint[]> values, string format) {
      // Each array in values becomes one series sharing the name, short name and description, with
      // colors taken in turn from StandardColors; for example, with five arrays and a four-entry
      // color table the fifth series reuses the first color.
      int iColor = 0;
      SparkLineSeriesList list = new SparkLineSeriesList();
      for (int s = 0; s < values.Count; s++) {
        SparkLineSeries ser = new SparkLineSeries();
        ser.Data.AddRange(values[s]);
        ser.Name = name;
        ser.ShortName = shortName;
        ser.Description = description;
        ser.Options.DisplayElements = this.DefaultElementsToShow;
        ser.Options.LineStyle.Color = SparkLineRenderer.StandardColors[iColor++];
        ser.Options.DefaultPointStyle.Color = ser.Options.LineStyle.Color;
        ser.Options.UnderShadeColor = ser.Options.LineStyle.Color;
        ser.Options.UnderShadeOpacity = .25F;
        if (format != null) {
          ser.Options.PointValueFormat = format;
        }
        list.Add(ser);
        // Wraps the color index after it has been used and incremented, so the cycle restarts at
        // zero.
        if (iColor >= SparkLineRenderer.StandardColors.Length) {
          iColor = 0;
        }
      }
      AllSeries.Add(list);
      AddThumb(this, list);
      if (SelectedSeriesIndex < 0) {
        SelectedSeriesIndex = 0;
      }
      return AllSeries.Count - 1;
    }

    #endregion

    #region Update Series Methods
    /// <summary>
    /// Are we on hold, awaiting changes to be updated
    /// </summary>
    public bool IsUpdating {
      get { return _isOnHold; }
    }
    /// <summary>
    /// Pause operations
    /// </summary>
    public void BeginUpdate() {
      // Suppresses thumbnail rendering until EndUpdate; nothing re-renders thumbs automatically
      // afterwards.
      _isOnHold = true;
    }
    /// <summary>
    /// Force the thumb to be re-generated for a particular graph
    /// </summary>
    public void Update(int graphIndex, int seriesIndex) {
      // Ignored while on hold; seriesIndex is only validated, since the thumbnail always covers
      // the whole graph.
      if (IsUpdating) return;
      if (AllSeries == null || graphIndex < 0 || graphIndex >= AllSeries.Count) return;
      SparkLineSeriesList list = AllSeries[graphIndex];
      if (list == null || seriesIndex < 0 || seriesIndex >= list.Count) return;
      ThumbnailInfo thumb = GetThumbnailInfo(list);
      if (thumb != null) {
        GenerateThumb(list, thumb);
      }
    }
    /// <summary>
    /// De-activate the on-hold state
    /// </summary>
    public void EndUpdate() {
      // Only clears the flag; call Update for each graph that changed during the hold.
      _isOnHold = false;
    }
    #endregion

    #region Thumb generation methods
    protected delegate void AddThumbHandler(object sender, SparkLineSeriesList list);
    /// <summary>
    /// Add a picture box to the viewer control
    /// </summary>
    protected void AddThumb(object sender, SparkLineSeriesList list) {
      // Control work must happen on the UI thread, so calls from other threads are re-posted
      // synchronously through Invoke.
      if (this.InvokeRequired) {
        AddThumbHandler del = new AddThumbHandler(AddThumb);
        this.Invoke(del, new object[] { sender, list });
        return;
      }
      // The ThumbnailInfo stored in Tag links the PictureBox back to its graph; the mouse handlers
      // and GetThumbnailInfo rely on that link.
      PictureBox pbx = new PictureBox();
      ThumbnailInfo info = new ThumbnailInfo(pbx, list, null, null, null);
      pbx.Tag = info;
      GenerateThumb(list, info);
      pbx.Size = ThumbSize;
      pbx.MouseClick += new MouseEventHandler(pbx_MouseClick);
      pbx.MouseEnter += new EventHandler(pbx_MouseEnter);
      pbx.MouseLeave += new EventHandler(pbx_MouseLeave);
      panThumbs.Controls.Add(pbx);
      // The strip stays hidden for a single graph and, once shown, is never hidden again here.
      if (AllSeries.Count > 1 && !panThumbs.Visible) {
        panThumbs.Visible = true;
      }
    }
    protected delegate void ThumbHandler(SparkLineSeriesList list, ThumbnailInfo destination);
    /// <summary>
    /// Generate the thumbnail for a given render bounds
    /// </summary>
    protected void GenerateThumb(SparkLineSeriesList list, ThumbnailInfo destination) {
      // While on hold nothing is rendered and the thumb keeps its previous images.
      if (IsUpdating) return;
      if (this.InvokeRequired) {
        ThumbHandler del = new ThumbHandler(GenerateThumb);
        this.Invoke(del, new object[] { list, destination });
        return;
      }
      // Each series' real options are saved in this array, swapped for cloned thumbnail options
      // carrying over color, opacity, chart type, under-shade, point color and Y scaling, rendered
      // twice, swapped for hover clones, rendered again, and finally restored, since the main
      // graph and the saved file read these same Options.
      SparkLineRenderOptions[] options = new SparkLineRenderOptions[list.Count];
      for (int s = 0; s < list.Count; s++) {
        options[s] = list[s].Options;
        SparkLineRenderOptions thumbOptions =
          (SparkLineRenderOptions)ObjectCloner.Instance.Clone(ThumbRenderOptions);
        thumbOptions.LineStyle.Color = options[s].LineStyle.Color;
        thumbOptions.LineStyle.Opacity = options[s].LineStyle.Opacity;
        thumbOptions.ChartType = options[s].ChartType;
        // Only UnderShade is mirrored from the series: if the series hides it, the thumb hides it
        // too; other visible elements come from the thumbnail options.
        if (!options[s].ShouldRenderElement(SparkLineRenderOptions.DisplayElement.UnderShade)) {
          thumbOptions.DisplayElements &= ~SparkLineRenderOptions.DisplayElement.UnderShade;
        }
        thumbOptions.UnderShadeColor = options[s].UnderShadeColor;
        thumbOptions.UnderShadeOpacity = options[s].UnderShadeOpacity;
        thumbOptions.DefaultPointStyle.Color = options[s].DefaultPointStyle.Color;
        thumbOptions.ScaleYMethod = options[s].ScaleYMethod;
        thumbOptions.ScaleYCustom = options[s].ScaleYCustom;
        list[s].Options = thumbOptions;
      }
      GraphTitle title = null;
      // A title is drawn only when the first series has a short name; other series' short names
      // are not used.
      if (list.Count > 0 && !string.IsNullOrEmpty(list[0].ShortName)) {
        title = new GraphTitle();
        title.Position = GraphTitle.TitlePosition.Top;
        title.Text = list[0].ShortName;
        title.TextStyle.Font = GraphTitle.DefaultThumbTitleFont;
        title.TextStyle.Color = ThumbBorder.Color;
        title.Margin = new Padding(0, 1, 0, 0);
      }
      // The normal image uses the plain border and a title in that border's color, and is put into
      // the PictureBox right away.
      destination.ImageNormal = Renderer.RenderToBitmap(_thumbSize.Width, _thumbSize.Height, list, title, ThumbBorder, null);
      destination.Container.Image = destination.ImageNormal;
      if (title != null) {
        // The same title object is recolored so the highlighted image matches the highlight
        // border.
        title.TextStyle.Color = ThumbBorderHilight.Color;
      }
      destination.ImageHilight = Renderer.RenderToBitmap(_thumbSize.Width, _thumbSize.Height, list, title, ThumbBorderHilight, null);

      for (int s = 0; s < list.Count; s++) {
        // The hover pass starts from fresh hover-option clones, copying the same series fields as
        // the first pass.
        list[s].Options = (SparkLineRenderOptions)ObjectCloner.Instance.Clone(ThumbHoverRenderOptions);
        list[s].Options.LineStyle.Color = options[s].LineStyle.Color;
        list[s].Options.LineStyle.Opacity = options[s].LineStyle.Opacity;
        list[s].Options.UnderShadeColor = options[s].UnderShadeColor;
        list[s].Options.UnderShadeOpacity = options[s].UnderShadeOpacity;
        list[s].Options.DefaultPointStyle.Color = options[s].DefaultPointStyle.Color;
        list[s].Options.ScaleYMethod = options[s].ScaleYMethod;
        list[s].Options.ScaleYCustom = options[s].ScaleYCustom;
        list[s].Options.ChartType = options[s].ChartType;
        if (!options[s].ShouldRenderElement(SparkLineRenderOptions.DisplayElement.UnderShade)) {
          list[s].Options.DisplayElements &= ~SparkLineRenderOptions.DisplayElement.UnderShade;
        }
      }
      // The hover image uses the plain border; only its options differ from the normal image.
      destination.ImageHover = Renderer.RenderToBitmap(_thumbSize.Width, _thumbSize.Height, list, title, ThumbBorder, null);
      // Puts the original options back so the series render normally elsewhere.
      for (int s = 0; s < list.Count; s++) {
        list[s].Options = options[s];
      }
    }
    private void pbx_MouseLeave(object sender, EventArgs e) {
      // Restores the highlighted image for the selected thumb, or the normal image otherwise.
      if (sender is PictureBox) {
        PictureBox pbx = (PictureBox)sender;
        if (pbx.Tag is ThumbnailInfo) {
          ThumbnailInfo inf = (ThumbnailInfo)pbx.Tag;
          pbx.Image = (inf.IsSelected && inf.ImageHilight != null) ? inf.ImageHilight : inf.ImageNormal;
        }
      }
    }

    /// <summary>
    /// Selected thumbs keep their highlight instead of switching to the hover image.
    /// </summary>
    private void pbx_MouseEnter(object sender, EventArgs e) {
      if (sender is PictureBox) {
        PictureBox pbx = (PictureBox)sender;
        if (pbx.Tag is ThumbnailInfo) {
          ThumbnailInfo inf = (ThumbnailInfo)pbx.Tag;
          if (!inf.IsSelected && inf.ImageHover != null) {
            pbx.Image = inf.ImageHover;
          }
          // The tooltip comes from the first series: its name, plus its description on a second
          // line; a description without a name is not shown, and an empty name leaves any earlier
          // tooltip in place.
          StringBuilder tip = new StringBuilder();
          if (!string.IsNullOrEmpty(inf.List[0].Name)) {
            tip.Append(inf.List[0].Name);
            if (!string.IsNullOrEmpty(inf.List[0].Description)) {
              tip.Append(string.Format("\r\n{0}", inf.List[0].Description));
            }
          }
          if (tip.Length > 0) {
            tipGraphTitles.SetToolTip(pbx, tip.ToString());
          }
        }
      }
    }

    private void pbx_MouseClick(object sender, MouseEventArgs e) {
      // Only left clicks select; clicking the already selected thumb does nothing.
      if (e.Button != MouseButtons.Left) {
        return;
      }
      if (sender is PictureBox) {
        PictureBox pbx = (PictureBox)sender;
        if (pbx.Tag is ThumbnailInfo) {
          ThumbnailInfo info = (ThumbnailInfo)pbx.Tag;
          if (!info.IsSelected) {
            // Goes through SelectedSeries, which maps the list to its index and so triggers the
            // selection handler.
            SelectedSeries = info.List;
          }
        }
      }
    }

    /// <summary>
    /// Linear search of the strip by list reference; returns null when the graph has no thumb yet,
    /// as happens during LoadFile before thumbs are rebuilt.
    /// </summary>
    protected ThumbnailInfo GetThumbnailInfo(SparkLineSeriesList list) {
      foreach (Control ctl in panThumbs.Controls) {
        if (ctl is PictureBox) {
          PictureBox pbx = (PictureBox)ctl;
          if (pbx.Tag is ThumbnailInfo) {
            ThumbnailInfo info = (ThumbnailInfo)pbx.Tag;
            if (info.List == list) {
              return info;
            }
          }
        }
      }
      return null;
    }
    /// <summary>
    /// Per-thumbnail state kept in the PictureBox Tag; the three images are filled by
    /// GenerateThumb, and IsSelected is maintained by OnSelectedSeriesChanged.
    /// </summary>
    protected class ThumbnailInfo {
      public SparkLineSeriesList List;
      public Image ImageNormal;
      public Image ImageHilight;
      public Image ImageHover;
      public PictureBox Container;
      public bool IsSelected;
      public string ValueFormatString;
      public ThumbnailInfo(PictureBox container, SparkLineSeriesList list, Image imgNormal, Image imgHilight, Image imgHover) {
        Container = container;
        List = list;
        ImageNormal = imgNormal;
        ImageHilight = imgHilight;
        ImageHover = imgHover;
      }
    }
    #endregion
    #region Selection changed methods
    protected delegate void SelectionChangedHandler();
    /// <summary>
    /// Marshals to the UI thread, clears the main graph, and for a valid index moves the highlight
    /// from the previous thumb to the new one, then loads the graph with a title from its first
    /// series' name and description and the first series' axes.
    /// </summary>
    protected void OnSelectedSeriesChanged() {
      if (this.InvokeRequired) {
        this.Invoke(new SelectionChangedHandler(OnSelectedSeriesChanged), null);
        return;
      }
      // Cleared first so that an invalid index leaves no stale data behind the hidden control.
      sparkLineGraph1.DataSeries = new SparkLineSeriesList();
      SparkLineSeriesList list = null;
      if (SelectedSeriesIndex >= 0 && SelectedSeriesIndex < AllSeries.Count) {
        list = AllSeries[SelectedSeriesIndex];
        if (_lastSelectedThumb != null) {
          _lastSelectedThumb.IsSelected = false;
          _lastSelectedThumb.Container.Image = _lastSelectedThumb.ImageNormal;
        }
        _lastSelectedThumb = GetThumbnailInfo(list);
        if (_lastSelectedThumb != null) {
          _lastSelectedThumb.IsSelected = true;
          _lastSelectedThumb.Container.Image = _lastSelectedThumb.ImageHilight;
        }
        sparkLineGraph1.DataSeries = list;
        sparkLineGraph1.Title = new GraphTitle();
        sparkLineGraph1.Title.Text = list[0].Name;
        sparkLineGraph1.Title.SubText = list[0].Description;
        // With the title at the top, the margin gives 3 pixels above and 6 below it.
        sparkLineGraph1.Title.Position = GraphTitle.TitlePosition.Top;
        if (sparkLineGraph1.Title.Position == GraphTitle.TitlePosition.Top) {
          sparkLineGraph1.Title.Margin = new Padding(0, 3, 0, 6);
        }
        else {
          sparkLineGraph1.Title.Margin = new Padding(0, 6, 0, 3);
        }
        sparkLineGraph1.Axes = list[0].Axes;
      }
      // With no valid selection the main graph is hidden instead of drawn empty.
      sparkLineGraph1.Visible = list != null;
      if (list != null) {
        sparkLineGraph1.Invalidate();
      }
    }
    #endregion

    private void GraphViewer_Load(object sender, EventArgs e) {
      // Forwards double-clicks from the inner graph as this control's ItemDoubleClicked event.
      this.sparkLineGraph1.ItemDoubleClicked += new GraphItemDoubleClickEventHandler(sparkLineGraph1_ItemDoubleClicked);
      // The main graph shares the ThumbBorder instance, so changes to that object affect both.
      sparkLineGraph1.GraphBorderStyle = this.ThumbBorder;
      // Selects the first graph when series were added before the control loaded without any
      // selection being made.
      if (this.SelectedSeriesIndex < 0 && this.AllSeries.Count > 0) {
        this.SelectedSeriesIndex = 0;
      }
    }


    #endregion

    #region IPrintable members

    /// <summary>
    /// Indicates if this control supports print previewing
    /// </summary>
    public bool IsPrintPreviewable() {
      // Printing and previewing are delegated entirely to the embedded sparkline control.
      return sparkLineGraph1.IsPrintPreviewable();
    }
    /// <summary>
    /// print preview this control
    /// </summary>
    public bool DoPrintPreview() {
      return sparkLineGraph1.DoPrintPreview();
    }
    public bool IsPrintable() {
      return sparkLineGraph1.IsPrintable();
    }
    public bool DoPrint() {
      return sparkLineGraph1.DoPrint();
    }
    #endregion

    #region IDocTypeCloseable Members

    public bool CanClose() {
      // Always allows closing; IsDirty is not consulted here.
      return true;
    }
    #endregion

    #region IDocTypeSaveable Members

    public bool IsDirty() {
      // Reports only whether the content has been saved or loaded from disk; edits made after that
      // are not tracked.
      return !ExistsOnDisk;
    }

    /// <summary>
    /// Returns true only when the file was actually written; errors are reported in a message box
    /// and give false instead of propagating.
    /// </summary>
    public virtual bool DoSave(bool saveAs) {
      bool didsave = false;
      try {
        if (saveAs || string.IsNullOrEmpty(FileName)) {
          // The flag is cleared so that only SaveContents can set it during SaveAs; for example,
          // with a loaded file and a cancelled dialog, wasOnDisk is true, the flag stays false,
          // didsave is false, and the finally block restores true.
          bool wasOnDisk = _existsOnDisk;
          _existsOnDisk = false;
          try {
            SaveAs();
            didsave = _existsOnDisk;
          }
          finally {
            if (!_existsOnDisk) {
              _existsOnDisk = wasOnDisk;
            }
          }
        }
        else {
          Save();
          didsave = true;
        }
      }
      catch (Exception ex) {
        MessageBoxProvider.Instance.Show("A problem occurred saving the file.\r\n" + ex.Message, "File Save Error");
        didsave = false;
      }
      return didsave;
    }
    #endregion

    #region Save & SaveAs
    /// <summary>
    /// Save this graph
    /// </summary>
    public virtual void Save() {
      // With no file name yet, falls back to asking for one.
      if (string.IsNullOrEmpty(FileName)) {
        SaveAs();
        return;
      }
      SaveContents(FileName);
    }
    /// <summary>
    /// Save the graph to an alternate location
    /// </summary>
    public virtual void SaveAs() {
      // The file name and contents change only when the user confirms the dialog; a cancel leaves
      // everything as it was.
      SaveFileDialog sd = new SaveFileDialog();
      sd.InitialDirectory = Application.ExecutablePath;
      sd.Filter = string.Format("AllaRia Graph (*.{0})|*.{0}", DEFAULT_EXTENSION);
      sd.RestoreDirectory = true;
      if (!string.IsNullOrEmpty(FileName)) {
        sd.FileName = FileName;
      }
      else {
        sd.FilterIndex = 1;
      }
      if (sd.ShowDialog() == DialogResult.OK) {
        // save graph
        FileInfo fi = new FileInfo(sd.FileName);
        // Stores the full path so later Save calls write to the same file without asking.
        _filename = fi.FullName;
        SaveContents(fi.FullName);
      }
    }
    /// <summary>
    /// Overwrites or creates the file with indented UTF-8 XML of a GraphDoc snapshot; the on-disk
    /// flag is set only after the stream closes without error, and failures are logged and
    /// rethrown.
    /// </summary>
    protected void SaveContents(string filename) {

      try {
        using (FileStream fs = new FileStream(filename, FileMode.Create)) {
          XmlTextWriter xtw = new XmlTextWriter(fs, System.Text.Encoding.UTF8);
          xtw.Formatting = Formatting.Indented;
          GraphDoc doc = new GraphDoc(this);
          XmlSerializer serializer = new XmlSerializer(doc.GetType());
          serializer.Serialize(xtw, doc);
        }
        _existsOnDisk = true;
      }
      catch (Exception ex) {
        LogService.Instance.Write(ex);
        throw;
      }
    }
    public bool ExistsOnDisk {
      get { return _existsOnDisk; }
    }

    /// <summary>
    /// XML-serializable snapshot of a viewer's series, thumbnail styling, size and selection, plus
    /// the viewer's type, used by SaveContents and LoadFile.
    /// </summary>
    [Serializable]
    public class GraphDoc {
      private List<SparkLineSeriesList> _allSeries;
      private BorderStyle _thumbBorder;
      private BorderStyle _thumbBorderHilight;
      private SparkLineRenderOptions _hoverOptions;
      private SparkLineRenderOptions _options;
      private Size _thumbSize = Size.Empty;
      private int _selectedSeriesIndex = -1;
      /// <summary>
      /// Type and assembly names let LoadFile recreate the same viewer class, including derived
      /// ones.
      /// </summary>
      private string _viewerType;
      private string _viewerTypeAsm;
      public List<SparkLineSeriesList> AllSeries {
        get { return _allSeries; }
        set { _allSeries = value; }
      }
      public BorderStyle ThumbBorder {
        get { return _thumbBorder; }
        set { _thumbBorder = value; }
      }
      public BorderStyle ThumbBorderHilight {
        get { return _thumbBorderHilight; }
        set { _thumbBorderHilight = value; }
      }
      public SparkLineRenderOptions ThumbHoverRenderOptions {
        get { return _hoverOptions; }
        set { _hoverOptions = value; }
      }
      public SparkLineRenderOptions ThumbRenderOptions {
        get { return _options; }
        set { _options = value; }
      }
      public System.Drawing.Size ThumbSize {
        get { return _thumbSize; }
        set { _thumbSize = value; }
      }
      public int SelectedSeriesIndex {
        get { return _selectedSeriesIndex; }
        set { _selectedSeriesIndex = value; }
      }
      public string ViewerTypeName {
        get { return _viewerType; }
        set { _viewerType = value; }
      }
      public string ViewerTypeAsm {
        get { return _viewerTypeAsm; }
        set { _viewerTypeAsm = value; }
      }

      /// <summary>
      /// Needed by XmlSerializer to create the object when reading a file.
      /// </summary>
      public GraphDoc() {
      }
      public GraphDoc(GraphViewer viewer) {
        // Takes the viewer's own series list, not a copy, so the snapshot reflects the live data
        // at serialization time.
        AllSeries = viewer.AllSeries;
        ThumbBorder = viewer.ThumbBorder;
        ThumbBorderHilight = viewer.ThumbBorderHilight;
        ThumbHoverRenderOptions = viewer.ThumbHoverRenderOptions;
        ThumbRenderOptions = viewer.ThumbRenderOptions;
        ThumbSize = viewer.ThumbSize;
        SelectedSeriesIndex = viewer.SelectedSeriesIndex;
        ViewerTypeName = viewer.GetType().FullName;
        ViewerTypeAsm = viewer.GetType().Assembly.FullName;
      }
      /// <summary>
      /// Assigning SelectedSeriesIndex here raises the selection change before any thumbnails
      /// exist, so no thumb is highlighted yet; LoadFile repeats the selection afterwards.
      /// </summary>
      public void CopyTo(GraphViewer viewer) {
        viewer.AllSeries = this.AllSeries;
        viewer.ThumbBorder = this.ThumbBorder;
        viewer.ThumbBorderHilight = this.ThumbBorderHilight;
        viewer.ThumbHoverRenderOptions = this.ThumbHoverRenderOptions;
        viewer.ThumbRenderOptions = this.ThumbRenderOptions;
        viewer.ThumbSize = this.ThumbSize;
        viewer.SelectedSeriesIndex = this.SelectedSeriesIndex;
      }
    }
    public static GraphViewer LoadFile(string filename) {
      // Uses the base document type; the overload lets callers read a derived document class.
      return LoadFile(filename, typeof(GraphDoc));
    }
    /// <summary>
    /// docType must derive from GraphDoc, because the result is cast to it; DTDs in the file are
    /// rejected by the reader.
    /// </summary>
    public static GraphViewer LoadFile(string filename, Type docType) {
      GraphViewer graph = null;
      try {
        using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read)) {
          XmlTextReader xtr = new XmlTextReader(fs);
          xtr.DtdProcessing = DtdProcessing.Prohibit;
          XmlSerializer serializer = new XmlSerializer(docType);
          GraphDoc doc = (GraphDoc)serializer.Deserialize(xtr);
          // Tries the assembly-qualified name first, then the bare type name, which Type.GetType
          // resolves only in the calling assembly or the core library.
          Type viewerType = string.IsNullOrEmpty(doc.ViewerTypeAsm) ? null : Type.GetType(doc.ViewerTypeName + ", " + doc.ViewerTypeAsm);
          if (viewerType == null) {
            viewerType = Type.GetType(doc.ViewerTypeName);
          }
          // Refuses any recorded type that is missing or does not derive from GraphViewer.
          if (viewerType == null || !typeof(GraphViewer).IsAssignableFrom(viewerType)) {
            throw new InvalidCastException(string.Format("{0} is not a graph viewer type.", doc.ViewerTypeName));
          }
          // Passes true so the new viewer counts as already on disk and IsDirty starts false.
          graph = (GraphViewer)Activator.CreateInstance(viewerType, new object[] { true });
          doc.CopyTo(graph);
          // Deserialized series carry no PictureBoxes, so thumbs are rebuilt here for every graph
          // in order.
          for (int s = 0; s < graph.AllSeries.Count; s++) {
            graph.AddThumb(graph, graph.AllSeries[s]);
          }
          // Resetting to -1 and back forces the selection handler to run now that thumbs exist,
          // highlighting the selected one.
          int first = graph.SelectedSeriesIndex;
          graph.SelectedSeriesIndex = -1;
          graph.SelectedSeriesIndex = first;
        }
      }
      catch (Exception ex) {
        // Logged and rethrown; no partially built viewer is returned.
        LogService.Instance.Write(ex);
        throw;
      }
      return graph;
    }

    #endregion

    #region graph item clicked

    /// <summary>
    /// Raised when an item in the embedded graph is double-clicked, with the inner control's event
    /// arguments passed through unchanged.
    /// </summary>
    [Description("Fired when an item on the graph is double clicked")]
    [Category("Graph")]
    public event GraphItemDoubleClickEventHandler ItemDoubleClicked;
    /// <summary>
    /// Does nothing when no handler is attached.
    /// </summary>
    protected virtual void OnItemDoubleClicked(GraphItemClickedEventArgs e) {
      if (this.ItemDoubleClicked != null) {
        this.ItemDoubleClicked(this, e);
      }
    }
    private void sparkLineGraph1_ItemDoubleClicked(object sender, GraphItemClickedEventArgs e) {
      OnItemDoubleClicked(e);
    }
    #endregion
  }
}
