/*
 * Exercises the AllaRia.Core UI pieces: the collection editor and PropertyBag, the C# and HTML
 * code formatters, the XML and image viewers, sparkline series, graph documents and axes, the HTML
 * bubble, the text viewer, rounded gradients and the progress column. Each test builds its object
 * directly or through a provider's Create, drives it as the UI would, and asserts on what comes
 * out. The file-based tests write into the system temp folder and remove what they write. The
 * assembly attribute runs these tests one at a time, since several swap process-wide state or
 * build WinForms controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AllaRia.Core;
using AllaRia.Core.Controls;
using AllaRia.Core.Controls.Collection;
using AllaRia.Core.Controls.Graph;
using AllaRia.Core.Controls.UIEditors;
using AllaRia.Core.Rendering;
using AllaRia.Core.Rendering.HTMLSource;
using AllaRia.Core.Viewers;
using AllaRia.Core.Viewers.External;
using Xunit;

namespace DALNORA.Tests
{
	public class CoreUiTests
	{
		// The collection dialog edits a value-type item through a PropertyBag in its grid.
		[Fact]
		public void CollectionEditorEditsValueItemThroughPropertyBag()
		{
			// The array itself is handed to the editor, so a write through the grid must land in
			// numbers: writing 7 at index 1 gives {1, 7, 3}.
			int[] numbers = { 1, 2, 3 };
			using (CustomCollectionEditor editor = (CustomCollectionEditor)CollectionEditorProvider.Instance.Create())
			{
				editor.CollectionType = typeof(int[]);
				editor.Collection = numbers;
				// Selecting index 1 is what puts a bag for the second element, value 2, into the
				// property grid.
				editor.ItemList.SelectedIndex = 1;

				object bag = editor.PropertyGrid.SelectedObject;
				Assert.IsType<PropertyBag>(bag);
				PropertyDescriptor value = TypeDescriptor.GetProperties(bag)["Value"];
				Assert.Equal(typeof(int), value.PropertyType);
				Assert.Equal(2, value.GetValue(bag));

				value.SetValue(bag, 7);
				Assert.Equal(new[] { 1, 7, 3 }, numbers);
			}
		}

		// Removing the selected item of a list takes that slot, not an earlier equal value.
		[Fact]
		public void CollectionEditorRemovesSelectedOfEqualItems()
		{
			// The two equal 5s are at index 0 and index 2: removing by value would drop index 0
			// and leave {3, 5}, while removing the selected slot 2 leaves {5, 3}.
			List<int> numbers = new List<int> { 5, 3, 5 };
			using (CustomCollectionEditor editor = (CustomCollectionEditor)CollectionEditorProvider.Instance.Create())
			{
				editor.CollectionType = typeof(List<int>);
				editor.Collection = numbers;
				editor.ItemList.SelectedIndex = 2;
				editor.ItemList.RemoveSelectedItem(true);
				Assert.Equal(new[] { 5, 3 }, numbers);
			}
		}

		// An argument bag as the web-service argument grid builds it: editor and converter by name.
		[Fact]
		public void PropertyBagHonoursEditorAndConverterNames()
		{
			// A one-slot array is the storage the bag's GetValue and SetValue handlers share, so
			// what the descriptor writes can be read back from args[0].
			object[] args = { null };
			PropertyBag bag = new PropertyBag();
			bag.GetValue += (s, e) => e.Value = args[0];
			bag.SetValue += (s, e) => args[0] = e.Value;
			// The editor and converter are given as type-name strings, so the descriptor must
			// resolve those names for GetEditor and Converter to return these types.
			PropertySpec ps = new PropertySpec("ids", typeof(int[]), "Arguments", null, null);
			ps.EditorTypeName = typeof(CustomCollectionUIEditor).FullName;
			ps.ConverterTypeName = typeof(CustomCollConverter).FullName;
			ps.Description = typeof(int[]).FullName;
			bag.Properties.Add(ps);

			PropertyDescriptor pd = TypeDescriptor.GetProperties(bag)["ids"];
			Assert.Equal("Arguments", pd.Category);
			Assert.Equal("System.Int32[]", pd.Description);
			Assert.IsType<CustomCollectionUIEditor>(pd.GetEditor(typeof(UITypeEditor)));
			// With args[0] still null the converter shows "(empty)"; after three ints are set it
			// shows "(3 items)".
			Assert.Equal("(empty)", pd.Converter.ConvertToString(pd.GetValue(bag)));

			pd.SetValue(bag, new[] { 4, 5, 6 });
			Assert.Equal(new[] { 4, 5, 6 }, args[0]);
			Assert.Equal("(3 items)", pd.Converter.ConvertToString(pd.GetValue(bag)));
		}

		[Fact]
		public void CSharpFormatTurnsCodeIntoHtml()
		{
			// With both options on, the second line gets the "2: " number prefix inside an "alt"
			// span, as the expected string below shows.
			CSharpFormat fmt = new CSharpFormat();
			fmt.LineNumbers = true;
			fmt.Alternate = true;
			// The input splits a block comment over two lines, indents with a tab and puts markup
			// in a string, so the output must close and reopen the comment span at the newline,
			// turn the tab into four spaces and escape quotes and angle brackets.
			string html = fmt.FormatCode("/* a\nb */ int x = 1;\n\tstring s = \"<i>\"; // done");

			Assert.StartsWith("<div class=\"code\"><pre>", html);
			Assert.Contains("<span class=\"rem\">/* a</span>\n<span class=\"alt\"><span class=\"lnum\">2: </span><span class=\"rem\">b */</span>", html);
			Assert.Contains("<span class=\"kwrd\">int</span> x = 1;", html);
			Assert.Contains("    <span class=\"kwrd\">string</span>", html);
			Assert.Contains("<span class=\"str\">&quot;&lt;i&gt;&quot;</span>", html);
			Assert.Contains("<span class=\"rem\">// done</span>", html);
			// The string literal's markup may appear only escaped, never as a raw tag.
			Assert.DoesNotContain("<i>", html);
		}

		[Fact]
		public void HtmlFormatMarksTagsAttributesAndComments()
		{
			string html = new HtmlFormat().FormatCode("<!-- c --><a href=\"x.htm\">link</a>");
			Assert.Contains("<span class=\"rem\">&lt;!-- c --&gt;</span>", html);
			Assert.Contains("<span class=\"tag\">&lt;a</span> <span class=\"attr\">href</span>=<span class=\"attrval\">&quot;x.htm&quot;</span><span class=\"tag\">&gt;</span>link<span class=\"tag\">&lt;/a</span>", html);
		}

		[Fact]
		public void XmlViewerWritesAndClearsTemporaryFile()
		{
			// The GUID makes the XML unique, so the scan of the shared temp folder finds this
			// test's file and no other.
			string marker = Guid.NewGuid().ToString("N");
			string xml = "<r>" + marker + "</r>";
			using (XMLViewer viewer = new XMLViewer())
			{
				// Deletion on exit is turned off so that the file's removal checked below can only
				// come from ClearTempFiles.
				viewer.DeleteFileOnExit = false;
				viewer.SetTemporaryContent(xml, true);
				// Files of 4096 bytes or more are skipped unread; the match is by exact content.
				string file = Directory.GetFiles(Path.GetTempPath(), "*.xml")
					.FirstOrDefault(f => new FileInfo(f).Length < 4096 && File.ReadAllText(f) == xml);
				Assert.NotNull(file);

				viewer.ClearTempFiles();
				Assert.False(File.Exists(file));
			}
		}

		[Fact]
		public void ImageDisplayControlReadsImageBytes()
		{
			byte[] png;
			// A 5x3 bitmap saved as PNG gives bytes whose size and format the control must
			// recover.
			using (Bitmap bmp = new Bitmap(5, 3))
			using (MemoryStream ms = new MemoryStream())
			{
				bmp.Save(ms, ImageFormat.Png);
				png = ms.ToArray();
			}
			using (ImageDisplayControl ctl = new ImageDisplayControl())
			{
				ctl.ImageSizeMode = ImageDisplayControl.SizeMode.Scrollable;
				ctl.SetImage(png);
				Assert.Equal(new Size(5, 3), ctl.Image.Size);
				Assert.Equal(ImageFormat.Png, ctl.OriginalFormat);
				// In Scrollable mode the scroll area's minimum size matches the image's own 5x3
				// size.
				Assert.Equal(new Size(5, 3), ctl.AutoScrollMinSize);
			}
		}

		// Stats of a series also mark its first, last, max and min points for the renderer.
		[Fact]
		public void SeriesStatsMarkFirstLastMaxMin()
		{
			// For 3, 9, 1, 5 the max 9 is at index 1, the min 1 at index 2, and the average is (3
			// + 9 + 1 + 5) / 4 = 4.5.
			SparkLineSeries series = new SparkLineSeries();
			series.Data.AddRange(new double[] { 3, 9, 1, 5 });
			// CalcStats returns the stats and also writes TypeOfPoint on each point, which the
			// last four asserts read.
			SparkLineSeriesStats stats = series.CalcStats();

			Assert.Equal(9, stats.MaxY);
			Assert.Equal(1, stats.MinY);
			Assert.Equal(4.5, stats.AverageY);
			Assert.Equal(4, stats.NumberOfDataPoints);
			Assert.False(stats.HasXValues);
			Assert.Equal(SparkLineDataPoint.PointType.First, series.Data[0].TypeOfPoint);
			Assert.Equal(SparkLineDataPoint.PointType.Max, series.Data[1].TypeOfPoint);
			Assert.Equal(SparkLineDataPoint.PointType.Min, series.Data[2].TypeOfPoint);
			Assert.Equal(SparkLineDataPoint.PointType.Last, series.Data[3].TypeOfPoint);
		}

		// A graph document saved to its XML file opens again with its series, colours and border.
		[Fact]
		public void GraphDocumentSavesAndReopens()
		{
			GraphViewer viewer = (GraphViewer)SparkLineContainerProvider.Instance.Create();
			viewer.AddSeries("load", "ld", "cpu load", new double[] { 1, 5, 3 }, Color.FromArgb(10, 20, 30));
			// A GUID-named file in the temp folder, deleted in finally whether the asserts pass or
			// not.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + GraphViewer.DEFAULT_EXTENSION);
			try
			{
				// SaveContents is non-public and is reached by reflection; if it is renamed,
				// GetMethod returns null and this Invoke throws.
				typeof(GraphViewer).GetMethod("SaveContents", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(viewer, new object[] { file });
				GraphViewer back = GraphViewer.LoadFile(file);

				SparkLineSeries series = back.AllSeries[0][0];
				Assert.Equal("load", series.Name);
				Assert.Equal(new double[] { 1, 5, 3 }, series.Data.Select(p => p.ValueY));
				Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), ((Color)series.Options.LineStyle.Color).ToArgb());
				// AddSeries was given only a line colour, so the back colour must read back as
				// Color.Empty.
				Assert.True(series.Options.LineStyle.BackColor == Color.Empty);
				// The test sets neither the gray border nor the corner roundness of 6; both must
				// come back from the saved file.
				Assert.Equal(Color.Gray, (Color)back.ThumbBorder.Color);
				Assert.Equal(6, back.ThumbBorder.Roundness.UpperLeft);

				// A viewer subclass from another assembly opens as that subclass.
				OwnGraphViewer own = new OwnGraphViewer(false);
				// Saved over the same file, so the LoadFile below reads the subclass's document.
				own.AddSeries("load", "ld", "cpu load", new double[] { 2, 4 }, Color.Red);
				typeof(GraphViewer).GetMethod("SaveContents", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(own, new object[] { file });
				// LoadFile must rebuild the saved type, a subclass in this test assembly, not the
				// base GraphViewer.
				Assert.IsType<OwnGraphViewer>(GraphViewer.LoadFile(file));
			}
			finally
			{
				File.Delete(file);
			}
		}

		public class OwnGraphViewer : GraphViewer
		{
			public OwnGraphViewer(bool existsOnDisk) : base(existsOnDisk) { }
		}

		[Fact]
		public void BubbleRendersBandsAndChildren()
		{
			// ImageBaseLoc prefixes the image sources, which is why the output ends with
			// 'img/bottomright.gif'.
			HtmlRenderContext ctx = new HtmlRenderContext();
			ctx.ImageBaseLoc = "img/";
			HTMLBubble outer = new HTMLBubble(ctx, "outer");
			outer.TopBand.Content = "TITLE";
			HtmlBubbleContentBand band = new HtmlBubbleContentBand(ctx);
			band.Content = "BODY";
			outer.ContentBands.Add(band);
			HTMLBubble child = new HTMLBubble(ctx, "inner");
			child.TopBand.Content = "CHILD";
			outer.Children.Add(child);

			string html = outer.Render();
			Assert.StartsWith("<table id=\"outer\" ", html);
			Assert.EndsWith("<img src='img/bottomright.gif'></td></tr></table>", html);
			// The index order checked next means the title band, the content band, the transparent
			// top image, then the nested table and its title, so the child renders after the bands
			// and inside the outer table.
			int title = html.IndexOf("TITLE"), body = html.IndexOf("BODY"), trans = html.IndexOf("top_trans.gif'"), inner = html.IndexOf("<table id=\"inner\""), kid = html.IndexOf("CHILD");
			Assert.True(title < body && body < trans && trans < inner && inner < kid);
		}
		// Text edited in the viewer goes back into the property-grid text editor on Save.
		[Fact]
		public void TextViewerSaveWritesBackToTextEditor()
		{
			using (TextEditor editor = new TextEditor())
			using (StringDisplayForm viewer = new StringDisplayForm())
			{
				editor.Value = "old";
				viewer.AllowEdit = true;
				viewer.ContentText = editor.Value;
				// The edit source is attached after the old text is shown, and the text changes
				// afterwards, so Save must copy the viewer's current text into the editor.
				viewer.EditSource = new TextEditorEditSource(editor);
				viewer.ContentText = "new text";

				// The Save button is found by its item key among the viewer's tool strips;
				// PerformClick runs its handler without the form being shown.
				ToolStrip bar = viewer.Controls.OfType<ToolStrip>().First(t => t.Items.ContainsKey("tsbSave"));
				bar.Items["tsbSave"].PerformClick();
				Assert.Equal("new text", editor.Value);
			}
		}

		// A line-graph document as scripts open it: each series of a multi-series graph fills the height.
		[Fact]
		public void LineGraphDocumentScalesEverySeriesOfAGraph()
		{
			using (Control ctl = SparkLineContainerProvider.Instance.Create())
			{
				ILineGraphContainer graph = (ILineGraphContainer)ctl;
				List<SparkLineDataPoint[]> values = new List<SparkLineDataPoint[]>();
				// The two series have very different ranges, 1 to 3 and 0.2 to 0.1. On one shared
				// scale the second would barely move, but with each filling the height both change
				// by more than 50 of the 100 pixels.
				values.Add(new[] { new SparkLineDataPoint(1), new SparkLineDataPoint(3) });
				values.Add(new[] { new SparkLineDataPoint(0.2), new SparkLineDataPoint(0.1) });
				int index = graph.AddMultipleSeries("load", "ld", "two series", values);

				GraphViewer viewer = (GraphViewer)ctl;
				SparkLineSeriesList list = viewer.AllSeries[index];
				Assert.Equal(2, list.Count);
				new SparkLineRenderer().RenderToBitmap(200, 100, list, null, viewer.ThumbBorder, null).Dispose();
				// Screen Y grows downward, so in the rising first series point 0 has the larger Y,
				// and in the falling second series point 1 does.
				Assert.True(list[0].Data[0].RenderedPoint.Y - list[0].Data[1].RenderedPoint.Y > 50);
				Assert.True(list[1].Data[1].RenderedPoint.Y - list[1].Data[0].RenderedPoint.Y > 50);
			}
		}

		// Y-axis labels read a screen row back as data, also below zero.
		[Fact]
		public void AxisTransformReadsNegativeValueBack()
		{
			SparkLineRenderer.GraphDataBounds bounds = new SparkLineRenderer.GraphDataBounds(20, -10, 10, 0, 0, 0, false);
			XYTransform transform = new XYTransform(new RectangleF(0, 0, 100, 100), bounds, 5, 1, 3);
			// Bounds that reach below zero: -5 taken to a screen row and read back must match to
			// six decimal places.
			Assert.Equal(-5, transform.GetDataValueY(transform.GetScreenValueY(-5)), 6);
		}

		// Axes of a plot squeezed to no width still finish drawing.
		[Fact]
		public async Task AxesDrawOnZeroWidthPlot()
		{
			SparkLineSeries series = new SparkLineSeries();
			series.Data.AddRange(new double[] { 1, 3 });
			series.CalcStats();
			SparkLineRenderer.GraphDataBounds bounds = new SparkLineRenderer.GraphDataBounds(2, 1, 3, 1, 0, 1, false);
			GraphXYAxes axes = new GraphXYAxes();
			// The plot rectangle is only as wide as one tick, which leaves the plot itself no
			// width.
			RectangleF rect = new RectangleF(0, 0, axes.YAxis.TickSize, 40);
			XYTransform transform = new XYTransform(rect, bounds, 20, 0, 2);
			Bitmap bmp = new Bitmap(50, 50);
			Graphics g = Graphics.FromImage(bmp);
			// DrawTicks runs on a pool thread, so a drawing that never ends fails the test after
			// ten seconds instead of hanging the run.
			Task draw = Task.Run(() => axes.DrawTicks(g, series, rect, 0, 20, bounds, transform));
			// Disposed only once drawing has ended, since a drawing still running would use them.
			Assert.Same(draw, await Task.WhenAny(draw, Task.Delay(10000)));
			g.Dispose();
			bmp.Dispose();
		}

		// A gradient runs from the first colour at the top to the second, with or without rounded corners.
		[Fact]
		public void RoundedAreaGradientStartsWithTheFirstColour()
		{
			// Radius 0 draws square corners and radius 2 rounded ones; both must start the
			// gradient with the first colour.
			foreach (int radius in new[] { 0, 2 })
			{
				using (Bitmap bmp = new Bitmap(20, 40))
				using (Graphics g = Graphics.FromImage(bmp))
				{
					GraphicOps.DrawRoundedArea(g, new Rectangle(0, 0, 20, 40), new Roundness(radius), Color.Transparent, 1, Color.Red, Color.Blue);
					// A pixel near the top, in the middle, must be more red than blue because the
					// gradient begins with Red.
					Color top = bmp.GetPixel(10, 3);
					Assert.True(top.R > top.B, "radius " + radius + ": " + top);
				}
			}
		}

		// Bar settings made on the column reach the cells of the rows added after.
		[Fact]
		public void ProgressColumnSettingsReachItsCells()
		{
			using (DataGridView grid = new DataGridView())
			{
				DataGridViewProgressColumn column = new DataGridViewProgressColumn();
				column.BarColor = Color.Red;
				column.BarOutlineColor = Color.Blue;
				column.ShowIndeterminateProgress = true;
				grid.Columns.Add(column);
				grid.Rows.Add(45f);

				// The row was added after the column was set up, so its cell must carry the bar
				// colour, outline colour and indeterminate flag taken from the column.
				DataGridViewProgressCell cell = Assert.IsType<DataGridViewProgressCell>(grid.Rows[0].Cells[0]);
				Assert.Equal(Color.Red, cell.BarColor);
				Assert.Equal(Color.Blue, cell.BarOutlineColor);
				Assert.True(cell.ShowIndeterminateProgress);
			}
		}
	}
}
