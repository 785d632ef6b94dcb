/*
 * Turns the result of a web method call into a viewer control and adds it to the control manager
 * under the method's name, wrapped together with the SOAP request, the SOAP response and a
 * statistics page. DisplayContent asks the content detector what kind of result it has. It then
 * builds a browser page, an image display, a data set grid, an XML or HTML viewer or a generic
 * result viewer, and falls back to a message page when nothing fits. The helper methods build
 * those viewers and the HTML strings they show. The control manager must be set before
 * DisplayContent runs, and one exception renderer is created on first use and kept for later
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;
using AllaRia.WebServices;
using AllaRia.WebServices.UI;
using AllaRia.Core;
using AllaRia.Core.Controls;
using AllaRia.Core.Data;
using AllaRia.Core.AppServices;
using AllaRia.Core.Rendering;

namespace DALNORA {
	/// <summary>
	/// A manager class for displaying the output of a web method.  This class uses various rendering 
	/// and editors to display the response from a web method call.
	/// </summary>
	public class ContentManager {
		/// <summary>
		/// Backs ViewManager; the parameterless constructor leaves it null, and DisplayContent
		/// calls AddControl on it, so it must be assigned before any result is shown.
		/// </summary>
		private IControlManager _controlMgr;
		/// <summary>
		/// Created on the first GetFormattedException call and reused by every later call on the
		/// same instance.
		/// </summary>
		private HTMLRendererForException _exRenderer;


		/// <summary>
		/// Gets or sets the control manager
		/// </summary>
		public IControlManager ViewManager {
			get { return _controlMgr;}
			set { _controlMgr = value;}
		}

		/// <summary>
		/// DisplayContent tests one detected type for both DataSet and XML, so a single result can
		/// match several kinds at once.
		/// </summary>
		protected ContentDetector Detector = new ContentDetector();

		/// <summary>
		/// Creates a new content manager instance
		/// </summary>
		public ContentManager() {
		}
		
		/// <summary>
		/// Creates a new content manager instance with the specified control manager
		/// </summary>
		/// <param name="viewManager">control manager to use</param>
		public ContentManager(IControlManager viewManager) {
			this.ViewManager = viewManager;
		}

		/// <summary>
		/// Shows one call's result, and returns at once with nothing displayed when the activation
		/// check fails. Otherwise the first matching branch decides the viewer, so order matters:
		/// an exception is matched before anything else, and a pure data set before XML. Only the
		/// first viewer collected is handed to the container.
		/// </summary>
		public void DisplayContent( object content, IWSConnection conn, string method, string soapRequest, string soapResponse,
			DateTime startTime, DateTime endTime ) {
			if(!Program.CheckActivation(true)) {
				return;
			}
			List<Control> renderers = new List<Control>();
			ContentType type = this.Detector.GetContentType(content);

			if (Detector.IsContentType(type, ContentType.Exception)) {
				//if there was an exception, then show it rendered as HTML
				WebBrowser renderer = new WebBrowser();
				// The cast holds because the detector reported Exception; the page lists service,
				// URL and method above the rendered exception.
				renderer.DocumentText = GetFormattedException((Exception)content, conn, method);
				renderers.Add(renderer);
			} else if( Detector.IsContentType(type, ContentType.Image)) {
				AllaRia.Core.Controls.ImageDisplayControl imgDisp = new AllaRia.Core.Controls.ImageDisplayControl();
				imgDisp.ImageSizeMode = ImageDisplayControl.SizeMode.Normal;
				imgDisp.BackColor = System.Drawing.SystemColors.Control;
				// Content is either an Image or raw bytes here; any other object would fail the
				// byte[] cast.
				if (content is System.Drawing.Image)
					imgDisp.Image = (System.Drawing.Image)content;
				else imgDisp.SetImage((byte[])content);
				renderers.Add(imgDisp);
			} else if (Detector.IsContentType(type, ContentType.DataSet) && !Detector.IsContentType(type, ContentType.XML)) {  
              //pure dataset
                renderers.Add(this.CreateDSViewer((DataSet)content));
			} else if (Detector.IsContentType(type, ContentType.DataSet) && Detector.IsContentType(type, ContentType.XML) && Program.AppSettings.ShowXMLDSinGrid) {
                //an xml string that can be parsed into a dataset
                DataSet ds = new DataSet();
				// A failed parse is logged and nulls the data set, so only the XML viewer gets
				// added. When ShowXMLDSinGrid is off this branch is skipped, and the next branch
				// shows the same XML in a web viewer instead.
				try {
					string xml = null;
					// Byte content is decoded as UTF-8; anything else goes through ToString.
					if (content is byte[])
						xml = Utils.UTF8ByteArrayToString((byte[])content);
					else
						xml = content.ToString();
					StringReader rdr = new StringReader(xml);
					ds.ReadXml(rdr); //if there is an exception, then the string must not be convertable to dataset
				} catch (Exception fe) {
                    LogService.Instance.Write(fe);
                    ds = null;
				}
                // On a successful parse the grid is added first, so it is the viewer that reaches
                // the container, and the XML viewer sits second in the list.
                if (ds != null) {
                    renderers.Add(this.CreateDSViewer(ds));
                }
                renderers.Add(CreateWebViewer(content, true));
			}
			else if (Detector.IsContentType(type, ContentType.HTML) || Detector.IsContentType(type, ContentType.XML)) {
                //html or xml string
				renderers.Add(CreateWebViewer(content, Detector.IsContentType(type, ContentType.XML)));
			} else if (Detector.IsContentType(type, ContentType.Text)) {
                WebBrowser renderer = new WebBrowser();
                // A null text result still gets a page that names the method and says it is NULL.
                if (content == null) {
                    renderer.DocumentText = string.Format("<div style='font-family: arial; font-size:8pt;'>The result of <b>{0}</b> is <b>NULL</b>.</div>", method);
                } else {
                    renderer.DocumentText = this.GetFormattedText(content, conn, method, true);
                }
                renderers.Add(renderer);
			} else if (content != null) {
                AllaRia.WebServices.UI.ActionResultViewer viewer = new ActionResultViewer();
                viewer.Connection = conn;
                viewer.MethodName = method;
                viewer.Results = content;
                viewer.FileLocParams = Program.AppSettings.FileLocParams;
                renderers.Add(viewer);
			}

			// Reached when no branch added a viewer, for example a null result whose type matched
			// none of the kinds; the page then says NULL or unsupported.
			if (renderers.Count == 0) {
				WebBrowser renderer = new WebBrowser();
                if (content == null) {
                    renderer.DocumentText = string.Format("<div style='font-family: arial; font-size:8pt;'>The result of <b>{0}</b> is <b>NULL</b>.</div>", method);
                } else {
                    renderer.DocumentText = string.Format("<div style='font-family: arial; font-size:8pt;'>The result of <b>{0}</b> returns data that is unsupported for viewing.</div>", method);
                }
				renderers.Add(renderer);
			}

            // The statistics page, the request and response XML and the first viewer are loaded
            // into a new container, which is then added under the method name.
            string stats = this.GetStatistics(content, conn, method, soapRequest, soapResponse, startTime, endTime);
            MethodResultsContainer container = new MethodResultsContainer();
			container.EditorDisplayed += new MethodResultsContainer.EditorDisplayedEventHandler(container_EditorDisplayed);
			// The fallback above guarantees at least one entry, so renderers[0] always exists
			// here.
			container.SetResults(renderers[0], soapRequest, soapResponse, stats);
            ViewManager.AddControl(method, container, null);

			// Refreshes the main window after the new results are added.
			Program.MainWindow.UpdateAndAutoSwitch();
		}

		/// <summary>
		/// Refreshes the main window whenever a container reports that an editor was shown.
		/// </summary>
		private void container_EditorDisplayed(object sender, MethodResultsContainer.EditorDisplayedEventArgs e) {
			Program.MainWindow.UpdateAndAutoSwitch();
		}

        /// <summary>
        /// Builds an XML viewer from bytes (decoded as UTF-8), from an XML fragment (its XML text)
        /// or from any other object (its ToString), so content must not be null. XML goes in
        /// through SetTemporaryContent, while anything else, such as HTML, is set directly as the
        /// document text.
        /// </summary>
        public Control CreateWebViewer( object content, bool isXML ) {
            string xml = null;
            if (content is byte[])
                xml = Utils.UTF8ByteArrayToString((byte[])content);
            else if (content is NoLockXMLFragment)
                xml = ((NoLockXMLFragment)content).XML;
            else
                xml = content.ToString();
            XMLViewer xtview = new XMLViewer();
            if (isXML) {
                xtview.SetTemporaryContent(xml, true);
            } else {
                xtview.DocumentText = xml;
            }
            return xtview;            
        }

        /// <summary>
        /// Wraps a data set in a new editor. When MakeDataSetsEditable is on, the data set is made
        /// editable before it is bound to the editor.
        /// </summary>
        public Control CreateDSViewer(DataSet ds) {
            DataSetEditorControl editor = this.CreateNewDataSetEditor();

            if (Program.AppSettings.MakeDataSetsEditable) {
                DataSetEditorControl.MakeDataSetEditable(ds, true);
            }

            editor.DataSet = ds;
            return editor;
        }

        /// <summary>
        /// Creates an editor wired to the configured database connections and file location, with
        /// saving and table tools turned off.
        /// </summary>
        public DataSetEditorControl CreateNewDataSetEditor() {
            DataSetEditorControl editor;
            editor = new DataSetEditorControl();
            editor.Connections = Program.AppSettings.DBConnections;
            editor.FileLocation = Program.AppSettings.FileLocParams;
            editor.AllowSaveOfDatasets = false;
            editor.ShowTableTools = false;
            return editor;
        }

        /// <summary>
        /// Renders the single content object as an HTML string with the text renderer's internal
        /// styling.
        /// </summary>
        public string GetFormattedText(object content, IWSConnection conn, string method, bool hilight) {
            HTMLRendererForText txtRenderer = new HTMLRendererForText();
            txtRenderer.UseInternalStyling = true;
            return txtRenderer.Render(new object[] { content });
        }

        /// <summary>
        /// Builds the HTML page for the statistics tab. It has a header with the method name, then
        /// a table of service and URL (when a connection is given), method, start, end and
        /// duration, request and response sizes, and the result's type.
        /// </summary>
        public string GetStatistics(object content, IWSConnection conn, string method, string soapRequest, string soapResponse,
                DateTime startTime, DateTime endTime) {

            StringBuilder sb = new StringBuilder();
            sb.Append("<html><head>");
            sb.Append("<style type=\"text/css\">\r\n");
            sb.Append("body {margin:0px 0px 0px 0px; padding: 0px;}\r\n");
            sb.Append("#info { background-color: #f8f8f8; border-top: solid 1px #808080; border-bottom: solid 1px #808080;font-family: arial; font-size:8pt;margin:0px;padding:0px;}");
            sb.Append(".seclbl { font-weight:bolder; font-size:8pt;border-top: solid 1px white;}");
            sb.Append(".lbl { color:#4873A3;font-weight: bold; padding-right: 5px; text-align: right; vertical-align:top;}");
            sb.Append("#info th { background-color: #c0c0c0;color:#4873A3;border-bottom: solid 1px #808080;font-family: arial; font-size:10pt;font-weight: bold; text-align: left;}");
            sb.Append(".botbreak { border-bottom: solid 1px #d0d0d0;}");
            sb.Append(".topbreak { border-top: solid 1px white;}");
            sb.Append("</style>");
            sb.Append("</head><body>");

            // The res: URLs load images stored as resources inside the program's executable.
            sb.Append("<div style='background-image: url(res://dalnora.exe/PNGIMAGE/#129); background-repeat: repeat-x;height:50px;color:#4873A3;vertical-align:middle;font-family: arial; font-size:10pt;font-weight: bold;'>");
            sb.Append(string.Format("<img src='res://dalnora.exe/PNGIMAGE/#126' align='left'><div style='font-size:12pt;margin-top:10px;'><b>{0}</b></div>web method call statistics</div>", method));

            sb.Append("<table id=\"info\" cellpadding=\"2\" cellspacing=\"0\" border=\"0\"  width:\"100%;\">");
            // Service and URL rows appear only for a non-null connection, and the URL row only
            // when a URL is selected.
            if (conn != null) {
                sb.Append(string.Format("<tr><td class=\"lbl\">Service:</td><td width=\"100%\">{0}</td></tr>\r\n", conn.ToString()));
                if (conn.SelectedUrl != null)
                    sb.Append(string.Format("<tr><td class=\"lbl\">URL:</td><td>{0}</td></tr>\r\n", conn.SelectedUrl.ToString()));
            }
            sb.Append(string.Format("<tr><td class=\"lbl\">Method:</td><td>{0}</td></tr>\r\n", method));
            sb.Append("<tr><td class='botbreak'><img src='res://dalnora.exe/PNGIMAGE/#124'></td><td class='botbreak'><img src='res://dalnora.exe/PNGIMAGE/#124'></td></tr>\r\n");

            sb.Append("<tr><td class='topbreak'></td>&nbsp;<td class='seclbl'>Call Duration</td></tr>\r\n");
            sb.Append(string.Format("<tr><td class=\"lbl\">Start:</td><td>{0}</td></tr>\r\n", startTime));
            sb.Append(string.Format("<tr><td class=\"lbl\">End:</td><td>{0}</td></tr>\r\n", endTime));
            // Duration is built from the TimeSpan parts; a start at 10:00:00.000 and an end at
            // 10:01:02.500 read as 0hr 1min 2sec 500ms.
            TimeSpan ts = endTime - startTime;
            string dur = string.Format("{0}hr {1}min {2}sec {3}ms", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
            sb.Append(string.Format("<tr><td class=\"lbl\"><nobr>Duration:</nobr></td><td>{0}</td></tr>\r\n", dur));
            sb.Append("<tr><td class='botbreak'><img src='res://dalnora.exe/PNGIMAGE/#124'></td><td class='botbreak'><img src='res://dalnora.exe/PNGIMAGE/#124'></td></tr>\r\n");

            sb.Append("<tr><td></td><td class='seclbl'>SOAP Messages</td></tr>\r\n");
            string bytes = null;
            // A missing message prints (unavailable); otherwise the size is the string's Length, a
            // character count, formatted by FormatByteSize.
            if (soapRequest == null) {
                bytes = "(unavailable)";
            } else {
                bytes = Utils.FormatByteSize(soapRequest.Length);
            }
            sb.Append(string.Format("<tr><td class=\"lbl\">Request Size:</td><td>{0}</td></tr>\r\n", bytes));
            if (soapResponse == null) {
                bytes = "(unavailable)";
            } else {
                bytes = Utils.FormatByteSize(soapResponse.Length);
            }
            sb.Append(string.Format("<tr><td class=\"lbl\"><nobr>Response Size:</nobr></td><td>{0}</td></tr>\r\n", bytes));
            sb.Append("<tr><td class='botbreak'><img src='res://dalnora.exe/PNGIMAGE/#124'></td><td class='botbreak'><img src='res://dalnora.exe/PNGIMAGE/#124'></td></tr>\r\n");

            sb.Append("<tr><td></td><td class='seclbl'>Result</td></tr>\r\n");
            // A null result shows Null; any other shows the full name of its runtime type, for
            // example System.Data.DataSet.
            string type = "Null";
            if (content != null)
                type = content.GetType().FullName;
            sb.Append(string.Format("<tr><td class=\"lbl\">Type:</td><td>{0}</td></tr>\r\n", type));
            sb.Append("</table>\r\n");

            sb.Append("</body></html>\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Builds the folder for one bubble style under the application root. For RedOuter it is
        /// the root followed by Images, Bubbles and RedOuter, joined by the platform separator and
        /// ending with one.
        /// </summary>
        protected static string GetBubbleDir(string bubbleType) {
            char sep = Path.DirectorySeparatorChar;
            string dir = string.Concat(Utils.GetAppRootFolder(), sep,
                "Images", sep, "Bubbles", sep, bubbleType, sep);
            return dir;
        }

        /// <summary>
        /// Renders a sample exception layout: a red outer bubble titled with the exception's type
        /// name and showing its message, holding two blue child bubbles with fixed text. The second
        /// child reuses the first child's top band and content band objects, but takes its images
        /// from the BlueOuter folder.
        /// </summary>
        public string RenderTest(Exception ex) {
            HtmlRenderContext ctxRed = new HtmlRenderContext();
            ctxRed.ImageBaseLoc = GetBubbleDir("RedOuter");
            HTMLBubble outer = new HTMLBubble(ctxRed, "exception");
            outer.Width = "1px";
            outer.TopBand.Content = string.Format("<div class=\"title\">{0}</div>", ex.GetType().FullName);
            outer.TopBand.BackgroundColor = "#D75B71";
            HtmlBubbleContentBand outerContent = new HtmlBubbleContentBand(ctxRed);
            outerContent.Content = string.Format("<div class=\"content\" style=\"padding-bottom:5px;\">{0}</div>", ex.Message);
            outer.ContentBands.Add(outerContent);

            HtmlRenderContext ctxChildBlue = new HtmlRenderContext();
            ctxChildBlue.ImageBaseLoc = GetBubbleDir("BlueChild");
            HTMLBubble innerBlue = new HTMLBubble(ctxChildBlue, "exceptionInner");
            innerBlue.TopBand.Content = string.Format("<div class=\"childtitle\">{0}</div>", "Child Bubble");
            innerBlue.TopBand.BackgroundColor = "#5F58DA;";
            HtmlBubbleContentBand innerBlueContent = new HtmlBubbleContentBand(ctxChildBlue);
            innerBlueContent.Content = string.Format("<div class=\"content\">{0}</div>", "This is a fake child bubble.<br>With multiple lines<br>of content.");
            innerBlue.ContentBands.Add(innerBlueContent);
            outer.Children.Add(innerBlue);

            HtmlRenderContext ctxBlueOut = new HtmlRenderContext();
            ctxBlueOut.ImageBaseLoc = GetBubbleDir("BlueOuter");
            HTMLBubble innerBlue1 = new HTMLBubble(ctxBlueOut, "exceptionInner");
            innerBlue1.TopBand = innerBlue.TopBand;
            innerBlue1.ContentBands.Add(innerBlueContent);
            outer.Children.Add(innerBlue1);

            StringBuilder html = new StringBuilder();
            html.Append("<style type=\"text/css\">\r\n");
            html.Append("#exception { font-family: arial; font-size:8pt;}\r\n");
            html.Append("#exceptionInner { font-family: arial; font-size:8pt;}\r\n");
            html.Append(".title { font-weight: bold; font-size:12pt; color: white;}\r\n");
            html.Append(".childtitle { font-weight: bold; font-size:10pt; color: white;}\r\n");
            html.Append(".content { background-color:#E9E9E9;}\r\n");
            html.Append("</style>\r\n");

            html.Append("\r\n");
            html.Append(outer.Render());
            return html.ToString();
        }

        /// <summary>
        /// Builds the exception page that DisplayContent shows: a table with service, URL and
        /// method, followed by the exception rendered by the shared renderer. Line breaks in the
        /// URL name become br tags.
        /// </summary>
        public string GetFormattedException(Exception ex, IWSConnection conn, string method) {
            StringBuilder html = new StringBuilder();
            html.Append("<style type=\"text/css\">\r\n");
            html.Append("#exception { font-family: arial; font-size:8pt;}\r\n");
            html.Append(".lbl { font-weight: bold; padding-right: 5px; text-align: right; vertical-align:top;}\r\n");
            html.Append("</style>\r\n");
            html.Append("<table id=\"exception\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"  width:\"100%;\">\r\n");
            if (conn != null) {
                html.Append(string.Format("<tr><td class=\"lbl\">Service:</td><td width=\"100%\">{0}</td></tr>\r\n", conn.ToString()));
                if (conn.SelectedUrl != null)
                    html.Append(string.Format("<tr><td class=\"lbl\">URL:</td><td>{0}</td></tr>\r\n", conn.SelectedUrl.FullName.Replace("\r\n", "<br>")));
            }
            html.Append(string.Format("<tr><td class=\"lbl\">Method:</td><td>{0}</td></tr>\r\n", method));
            html.Append("</table>\r\n");

            // The renderer is created once per instance and reused. Internal styling is switched
            // off on every call, so the style block written above is what styles the table.
            if (this._exRenderer == null) {
                this._exRenderer = new HTMLRendererForException(true);
            }
            this._exRenderer.UseInternalStyling = false;
            html.Append(this._exRenderer.Render(new object[] { ex }));
            return html.ToString();
        }

	}
}
