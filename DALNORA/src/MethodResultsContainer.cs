using System;
using System.ComponentModel;
using System.Windows.Forms;
using AllaRia.Core;
using AllaRia.Core.Controls;
using System.Collections.Generic;
namespace DALNORA
{
	/// <summary>
	/// Container for multiple results.
	/// </summary>
	public partial class MethodResultsContainer : System.Windows.Forms.UserControl, IDocTypePrintable, IDocTypeSaveable
	{
		#region Members

		/// <summary>
		/// The control that contains the formatted output.
		/// May be null.
		/// </summary>
		private System.Windows.Forms.Control _formattedResults = null;

		#endregion
		#region ctor's

		/// <summary>
		/// Default ctor.
		/// </summary>
		public MethodResultsContainer()
		{
			InitializeComponent();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The control used to display the formatted results.
		/// </summary>
		public System.Windows.Forms.Control FormattedResults
		{
			get { return _formattedResults; }
		}

		/// <summary>
		/// Enables each toolbar button only for a view that has content, then checks the button of
		/// the first visible view in the order result, request, response, statistics.
		/// </summary>
		public void UpdateControls()
		{
			// The formatted view counts as available whenever one has been supplied, whatever its
			// content.
			tsbResult.Enabled = FormattedResults != null;
			tsbRequest.Enabled = (xmlViewerRequest.DocumentText != null && xmlViewerRequest.DocumentText.Length > 0);
			tsbResponse.Enabled = (xmlViewerResponse.DocumentText != null && xmlViewerResponse.DocumentText.Length > 0);
			tsbStats.Enabled = (wbStats.DocumentText != null && wbStats.DocumentText.Length > 0);

			// The views are tested in the same order that GetActiveControl uses, so the checked
			// button matches the control that printing and saving act on.
			if (FormattedResults != null && FormattedResults.Visible)
			{
				SetCheck(tsbResult);
				return;
			}
			if (xmlViewerRequest.Visible)
			{
				SetCheck(tsbRequest);
				return;
			}
			if (xmlViewerResponse.Visible)
			{
				SetCheck(tsbResponse);
				return;
			}
			if (wbStats.Visible)
			{
				SetCheck(tsbStats);
				return;
			}
		}

		/// <summary>
		/// Returns the first visible view in the order formatted result, request, response,
		/// statistics, or null when none is visible. Printing and saving use this control as their
		/// target.
		/// </summary>
		public System.Windows.Forms.Control GetActiveControl()
		{
			if (_formattedResults != null && _formattedResults.Visible)
			{
				return _formattedResults;
			}
			if (xmlViewerRequest != null && xmlViewerRequest.Visible)
			{
				return xmlViewerRequest;
			}
			if (xmlViewerResponse != null && xmlViewerResponse.Visible)
			{
				return xmlViewerResponse;
			}
			if (wbStats != null && wbStats.Visible)
			{
				return wbStats;
			}
			return null;
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Set the results to be displayed.
		/// </summary>
		/// <param name="formatted"></param>
		/// <param name="soapRequest">The request sent to the web service (in xml).</param>
		/// <param name="soapResponse">The response returned from the web service (in xml).</param>
		/// <param name="stats">The statistics associated with the request.</param>
		public void SetResults(Control formatted, string soapRequest, string soapResponse, string stats)
		{
			// Wraps the single control in a one-item list so that both overloads share the same
			// setup path.
			List<Control> controls = new List<Control>();
			controls.Add(formatted);
			SetResults(controls, soapRequest, soapResponse, stats);
		}

		/// <summary>
		/// Set the results to be displayed.
		/// </summary>
		/// <param name="viewers"></param>
		/// <param name="soapRequest">The request sent to the web service (in xml).</param>
		/// <param name="soapResponse">The response returned from the web service (in xml).</param>
		/// <param name="stats">The statistics associated with the request.</param>
		public void SetResults(List<Control> viewers, string soapRequest, string soapResponse, string stats)
		{
			// Only the first viewer is used and added to the panel. The list must hold at least
			// one item, or indexing it throws.
			_formattedResults = viewers[0];
			_formattedResults.Dock = DockStyle.Fill;
			this.panViewers.Controls.Add(_formattedResults);

			// A null or empty request gets a placeholder page, so the request view always has
			// content and UpdateControls enables its button.
			if (soapRequest == null || soapRequest.Length == 0)
			{
				this.xmlViewerRequest.DocumentText = "<html><body  style='font-family: arial; font-size:8pt;'>SOAP Request is unavailable</body></html>";
			}
			else
			{
				this.xmlViewerRequest.SetTemporaryContent(soapRequest, true);
			}
			this.xmlViewerRequest.Dock = DockStyle.Fill;

			// A null or empty response gets a placeholder page in the same way as the request.
			if (soapResponse == null || soapResponse.Length == 0)
			{
				this.xmlViewerResponse.DocumentText = "<html><body  style='font-family: arial; font-size:8pt;'>SOAP Response is unavailable</body></html>";
			}
			else
			{
				this.xmlViewerResponse.SetTemporaryContent(soapResponse, true);
			}
			this.xmlViewerResponse.Dock = DockStyle.Fill;

			
			// The statistics text is assigned as it is. A null or empty value leaves the
			// statistics button disabled.
			wbStats.DocumentText = stats;
			wbStats.Dock = DockStyle.Fill;
			// The formatted result becomes the visible view. The event is suppressed here because
			// this is setup, not a user switching views.
			this.DisplayControl(this._formattedResults, true);


			//setup the controls
			UpdateControls();
		}

		/// <summary>
		/// Hide all controls other than the specified control.
		/// </summary>
		/// <param name="ctrl"></param>
		public void DisplayControl(Control ctrl)
		{
			DisplayControl(ctrl, false);
		}
		/// <summary>
		/// Makes exactly one of the four views visible; passing a control that is not one of them
		/// hides them all. When suppressEvent is false, EditorDisplayed is raised after the buttons
		/// are updated.
		/// </summary>
		public void DisplayControl(Control ctrl, bool suppressEvent)
		{
			// The formatted view may not have been set yet, so it is only touched when present.
			if (this._formattedResults != null)
			{
				this._formattedResults.Visible = ctrl == this._formattedResults;
			}
			this.xmlViewerRequest.Visible = ctrl == this.xmlViewerRequest;
			this.xmlViewerResponse.Visible = ctrl == this.xmlViewerResponse;
			this.wbStats.Visible = ctrl == this.wbStats;

			UpdateControls();

			if (!suppressEvent) OnEditorDisplayed(new EditorDisplayedEventArgs(ctrl));
		}

		/// <summary>
		/// Set the check state of the tool strip buttons.
		/// </summary>
		/// <param name="btnToCheck"></param>
		public void SetCheck(ToolStripButton btnToCheck)
		{
			// Checks one button and unchecks the rest, so at most one button is checked at a time.
			tsbResult.Checked = btnToCheck == tsbResult;
			tsbResponse.Checked = btnToCheck == tsbResponse;
			tsbRequest.Checked = btnToCheck == tsbRequest;
			tsbStats.Checked = btnToCheck == tsbStats;
		}
		#endregion

		#region Event Handlers

		private void tsbResult_Click(object sender, EventArgs e)
		{
			DisplayControl(this._formattedResults);
		}

		private void tsbRequest_Click(object sender, EventArgs e)
		{
			DisplayControl(this.xmlViewerRequest);
		}

		private void tsbResponse_Click(object sender, EventArgs e)
		{
			DisplayControl(this.xmlViewerResponse);
		}

		private void tsbStats_Click(object sender, EventArgs e)
		{
			DisplayControl(this.wbStats);
		}

		#endregion

		#region IDocTypePrintable Members

		/// <summary>
		/// Returns null when the active view is not a WebBrowser. In that case the print and save
		/// paths report false or fall back to other handling.
		/// </summary>
		public System.Windows.Forms.WebBrowser GetActiveBrowser()
		{
			System.Windows.Forms.Control ctrl = this.GetActiveControl();
			if (ctrl is System.Windows.Forms.WebBrowser) { return (System.Windows.Forms.WebBrowser)ctrl; }
			return null;
		}

		/// <summary>
		/// Determines if the control can be printed
		/// </summary>
		/// <returns></returns>
		public bool IsPrintable()
		{
			// The three fixed views are printable whenever they are visible. The formatted view
			// counts as printable only if it is a WebBrowser, whether or not it is visible.
			return this.xmlViewerRequest.Visible
				|| this.xmlViewerResponse.Visible
				|| this.wbStats.Visible
				|| this.FormattedResults is WebBrowser;
		}

		/// <summary>
		/// Prints the contents of the control.
		/// </summary>
		/// <returns></returns>
		public bool DoPrint()
		{
			System.Windows.Forms.WebBrowser wb = this.GetActiveBrowser();
			if (wb == null) return false;

			wb.ShowPrintDialog();

			return true;
		}

		/// <summary>
		/// Determines if the control can perform a print preview
		/// </summary>
		/// <returns></returns>
		public bool IsPrintPreviewable()
		{
			return true;
		}

		/// <summary>
		/// Print Preview of the control.
		/// </summary>
		/// <returns></returns>
		public bool DoPrintPreview()
		{
			System.Windows.Forms.WebBrowser wb = this.GetActiveBrowser();
			if (wb == null) return false;

			wb.ShowPrintPreviewDialog();

			return true;
		}

		#endregion
		#region IDocTypeSaveable Members

		/// <summary>
		/// Determine if the control contains any unsaved data.
		/// </summary>
		/// <returns></returns>
		public bool IsDirty()
		{
			// Reports data to save when a browser view is active, or when the visible formatted
			// view is a data set editor that can save itself.
			return GetActiveBrowser() != null || (this.FormattedResults.Visible && this.FormattedResults is AllaRia.Core.Data.DataSetEditorControl);
		}

		/// <summary>
		/// Perform a save operation.
		/// </summary>
		/// <returns></returns>
		public bool DoSave(bool saveAs)
		{
			// A browser view opens its own Save As dialog. Otherwise the save is handed to a
			// visible data set editor, and anything else returns false.
			System.Windows.Forms.WebBrowser web_browser = this.GetActiveBrowser();

			if (web_browser != null)
			{
				web_browser.ShowSaveAsDialog();
				return true;
			}
			else
			{
				if (this.FormattedResults.Visible && this.FormattedResults is AllaRia.Core.Data.DataSetEditorControl)
				{
					AllaRia.Core.Data.DataSetEditorControl editor = (AllaRia.Core.Data.DataSetEditorControl)this.FormattedResults;

					return editor.DoSave(saveAs);
				}
			}
			return false;
		}

		#endregion

		#region Controls
		#region Event Declarations

		/// <summary>
		/// Triggered when a new editor is displayed.
		/// </summary>
		[Category("Controls"), Description("Triggered when a new editor is displayed.")]
		public event EditorDisplayedEventHandler EditorDisplayed;

		/// <summary>
		/// Triggers the EditorDisplayed event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnEditorDisplayed(EditorDisplayedEventArgs e)
		{

			if (EditorDisplayed != null)
			{
				EditorDisplayed(this, e);
			}
		}
		#endregion
		#region Event Handler Delegates

		/// <summary>
		/// Event handler delegate for EditorDisplayed.
		/// </summary>
		public delegate void EditorDisplayedEventHandler(object sender, EditorDisplayedEventArgs e);
		#endregion
		#region Event Argument Declarations
		/// <summary>
		/// Stores information about the EditorDisplayed event.
		/// </summary>
		public class EditorDisplayedEventArgs : EventArgs
		{
			/// <summary>
			/// The control being displayed.
			/// </summary>
			public Control Editor;

			/// <summary>
			/// default ctor.
			/// </summary>
			/// <param name="editor"></param>
			public EditorDisplayedEventArgs(Control editor)
			{
				this.Editor = editor;
			}
		}
		#endregion
		#endregion
	}
}
