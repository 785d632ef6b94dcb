using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using AllaRia.Core;
using AllaRia.Core.AppServices;
using AllaRia.Core.Controls;
using AllaRia.Core.Controls.Collection;
using AllaRia.Core.Data;
using AllaRia.Core.Viewers;
using AllaRia.Core.Viewers.External;
using AllaRia.Scripting;
using AllaRia.Scripting.External;
using AllaRia.Scripting.Templates;
using AllaRia.Scripting.UI;
using AllaRia.WebServices;
using AllaRia.WebServices.Auto;
using AllaRia.WebServices.ProxyGen;
using AllaRia.WebServices.UDDI;
using AllaRia.WebServices.UI;
using DALNORA.Activation;
using DALNORA.AppUpdates;

namespace DALNORA
{
	/// <summary>
	/// The main window: ribbon commands, the web service explorer, the document tabs and the log
	/// pane. It loads the settings on load and saves them on close, and it is the host that
	/// scripts run from the script editor talk to.
	/// </summary>
	public partial class MainForm : Office2007Form, IScriptExecutionContext, IScriptProgressHandler, IScriptEventRecorder
	{
		#region Members
		private ContentManager _contentManager;
		/// <summary>
		/// Null until RefreshAutoUpdate runs; until then CheckWSDLChanges does nothing.
		/// </summary>
		private WSDLChangeChecker _wsdlChecker;
		/// <summary>
		/// Created on first use by UDDIServers and replaced by the list each UDDI dialog hands
		/// back.
		/// </summary>
		private UDDIRegistryList _uddiServers;
		private DocDragDropManager _dragDropManager;
		/// <summary>
		/// True while LoadExplorer rebuilds the tree. Setting SelectedNode raises AfterSelect,
		/// which must not change the selected connection or start a WSDL check during the rebuild.
		/// </summary>
		private bool _loadingExplorer;
		private List<ScriptEvent> _scriptEvents = new List<ScriptEvent>();
		#endregion

		public MainForm()
		{
			InitializeComponent();
			// ContentManager needs ViewManager, which is tabManager, so this must follow
			// InitializeComponent.
			_contentManager = new ContentManager(ViewManager);
			tabManager.DocChanged += new DNBMDITabManager.DocChangedEventHandler(tabManager_DocChanged);
		}

		#region Window parts read and written by AppSettings and the document definitions
		public IControlManager ViewManager { get { return tabManager; } }
		public ContentManager ContentManager { get { return _contentManager; } }
		public RibbonControl Ribbon { get { return ribbon; } }
		public RibbonTabItem RibbonTabData { get { return ribbonTabData; } }
		public ExpandablePanel SideBar { get { return sideBar; } }
		public ExpandableSplitter SideSplitter { get { return sideSplitter; } }
		public ExpandableSplitter BottomSplitter { get { return bottomSplitter; } }
		public Control MainLogWindow { get { return panLog; } }
		public TreeView Explorer { get { return tvExplorer; } }
		#endregion

		#region Load and close
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The log target is set first so that errors while reading the settings reach the log
			// pane.
			LogService.Instance.TargetHandler = new LogService.LogHandler(WriteLog);
			// Settings must be loaded before AddDocumentDefinitions, which reads FileLocParams
			// from them.
			LoadSettings(Program.SettingsFilename);
			AddDocumentDefinitions();
			Program.CurrentActivation.ParentWindow = this;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// The licence gate, over the shown window: a refused or cancelled activation exits the
			// application.
			if (!Program.CheckActivation(true))
				return;

			// Files passed by the registered file types ("%1").
			string[] args = Environment.GetCommandLineArgs();
			// Starts at 1 because args[0] is the executable. Paths that do not exist are skipped
			// silently.
			for (int i = 1; i < args.Length; i++)
			{
				if (File.Exists(args[i]))
					Program.DocumentDefinitions.OnOpen(args[i], true);
			}
			// Periodic checks are driven by the timer set in RefreshAutoUpdate, so only
			// StartupOnly triggers a check here.
			if (Program.AppSettings.AutoUpdate == AppSettings.AutoUpdateType.StartupOnly)
				CheckWSDLChanges(Program.AppSettings.Connections);
			UpdateAndAutoSwitch();
		}

		/// <summary>
		/// Reads the settings file, or starts from new settings when there is none or it cannot be
		/// read, and hands them to Program, which applies them to this window.
		/// </summary>
		internal void LoadSettings(string fileName)
		{
			AppSettings settings = null;
			// A missing file and an unreadable file both fall back to new settings; the read error
			// only reaches the log.
			if (File.Exists(fileName))
			{
				try
				{
					settings = AppSettings.CreateFromFile(fileName);
				}
				catch (Exception ex)
				{
					LogService.Instance.Write(ex);
				}
			}
			Program.AppSettings = (settings != null) ? settings : new AppSettings();
		}

		internal void AddDocumentDefinitions()
		{
			// Definitions live on Program, so a second call would otherwise register duplicate
			// types and duplicate New menu items.
			if (Program.DocumentDefinitions.Count > 0)
				return;
			Program.DocumentDefinitions.Add(new WebServiceDocDefinition());
			Program.DocumentDefinitions.Add(new DataSetDocDefinition());
			Program.DocumentDefinitions.Add(new DBConnDocDefinition());
			Program.DocumentDefinitions.Add(new ScriptDocDefinition());
			Program.DocumentDefinitions.BaseDirectory = Program.AppSettings.FileLocParams;
			_dragDropManager = new DocDragDropManager(this, Program.DocumentDefinitions);

			foreach (DocTypeDefintion def in Program.DocumentDefinitions)
			{
				// The Tag carries the definition to menuNewItem_Click.
				ToolStripItem item = menuNew.Items.Add(def.Name, def.Image, new EventHandler(menuNewItem_Click));
				item.ToolTipText = def.Description;
				item.Tag = def;
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Only a user's close is confirmed; an Application.Exit (a refused licence) is never
			// cancelled.
			if (e.CloseReason == CloseReason.UserClosing && Program.AppSettings != null && Program.AppSettings.ConfirmAppClose)
			{
				if (MessageBoxProvider.Instance.Show(this, "Are you sure you want to exit?", "Exit",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					e.Cancel = true;
					return;
				}
			}
			// base raises FormClosing for other subscribers. Their cancel is honoured, except on
			// Application.Exit, where Cancel is forced off so shutdown always proceeds.
			base.OnFormClosing(e);
			if (e.Cancel && e.CloseReason != CloseReason.ApplicationExitCall)
				return;
			e.Cancel = false;

			try
			{
				// Documents are closed and caller caches unloaded before the window layout is
				// saved. Any failure is logged and closing continues.
				ViewManager.CloseAllControls();
				WebServiceCallerCache.Instance.UnloadAll();
				if (Program.AppSettings != null && Program.AppSettings.SaveOnExit)
				{
					Program.AppSettings.SaveWindow(this);
					Program.AppSettings.Save(Program.SettingsFilename);
				}
			}
			catch (Exception ex)
			{
				LogService.Instance.Write(ex);
			}
			// Detached so later log writes never target the disposed textbox.
			LogService.Instance.TargetHandler = null;
		}

		private void WriteLog(string msg, object details)
		{
			// Log writes may come from other threads. BeginInvoke queues them on the UI thread
			// without blocking the writer.
			if (txtLog.InvokeRequired)
			{
				txtLog.BeginInvoke(new LogService.LogHandler(WriteLog), new object[] { msg, details });
				return;
			}
			LogService.WriteToTextbox(txtLog, msg, details);
		}
		#endregion

		#region Called by Program when settings change
		/// <summary>
		/// Lists the registered services and their web methods; a method node's Tag is its
		/// ProxyNamedMethod, a service node's Tag its index in AppSettings.Connections.
		/// </summary>
		public void LoadExplorer()
		{
			_loadingExplorer = true;
			tvExplorer.BeginUpdate();
			try
			{
				tvExplorer.Nodes.Clear();
				WSConnectionList connections = Program.AppSettings.Connections;
				// A service node's Tag is its index, so the tree must be rebuilt after any change
				// to Connections. Add, remove and refresh all end in LoadExplorer.
				for (int i = 0; i < connections.Count; i++)
				{
					IWSConnection conn = connections[i];
					// Called on every reload; AttachConnection removes before adding, so each
					// connection keeps one handler per event.
					AttachConnection(conn);
					TreeNode node = tvExplorer.Nodes.Add(conn.Name);
					node.Tag = i;
					// A connection whose methods cannot be listed still gets its node, just
					// without children.
					try
					{
						ProxyNamedMethodList methods = conn.MethodNames;
						if (methods != null)
						{
							foreach (ProxyNamedMethod method in methods)
							{
								TreeNode child = node.Nodes.Add(method.DisplayName);
								child.Tag = method;
								child.ToolTipText = method.Description;
							}
						}
					}
					catch (Exception ex)
					{
						LogService.Instance.WriteError(string.Format("The methods of '{0}' could not be listed.", conn.Name));
						LogService.Instance.Write(ex);
					}
					// Only the selected service is expanded and selected; an index of -1 matches
					// none.
					if (i == Program.SelectedConnectionIndex)
					{
						node.Expand();
						tvExplorer.SelectedNode = node;
					}
				}
			}
			finally
			{
				tvExplorer.EndUpdate();
				_loadingExplorer = false;
			}
			// AfterSelect was suppressed during the rebuild, so the command states are refreshed
			// here.
			UpdateControls();
		}

		public void RefreshAutoUpdate()
		{
			AppSettings settings = Program.AppSettings;
			// A new checker is built on every call so that it uses the current proxy options.
			_wsdlChecker = new WSDLChangeChecker(LogService.Instance, settings.ProxyServerOptions);
			_wsdlChecker.WSDLOutOfSync += new WSDLChangeChecker.WSDLSyncEventHandler(wsdlChecker_WSDLOutOfSync);
			_wsdlChecker.WSDLSyncError += new EventHandler(wsdlChecker_WSDLSyncError);
			_wsdlChecker.WSDLSyncBeginCheck += new EventHandler(wsdlChecker_WSDLSyncBeginCheck);
			_wsdlChecker.WSDLSyncEndCheck += new EventHandler(wsdlChecker_WSDLSyncEndCheck);

			// The interval is taken in minutes.
			timerWSDLCheck.Enabled = false;
			if (settings.AutoUpdate == AppSettings.AutoUpdateType.Periodically)
			{
				// Minutes to milliseconds, at least one minute: 5 gives 300000, while 0 or a
				// negative value gives 60000.
				timerWSDLCheck.Interval = Math.Max(1, settings.AutoUpdateInterval) * 60000;
				timerWSDLCheck.Enabled = true;
			}
		}

		public void RefreshNetworkMonitor()
		{
			// Removing first keeps repeated calls at a single subscription; removing a handler
			// that is not attached has no effect.
			NetworkChange.NetworkAvailabilityChanged -= new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
			lblNetwork.Visible = Program.AppSettings.MonitorNetworkStatus;
			if (Program.AppSettings.MonitorNetworkStatus)
			{
				NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
				// The event fires only on a change, so the current state is shown at once.
				ShowNetworkStatus(NetworkInterface.GetIsNetworkAvailable());
			}
		}

		public void RefreshToolTips()
		{
			tabManager.ShowToolTips = Program.AppSettings.ToolTipsOnDocs;
			tvExplorer.ShowNodeToolTips = Program.AppSettings.ToolTipsOnWebMethods;
		}

		/// <summary>
		/// Refreshes the command states and, when AutoSwitchUI is set, shows the Data tab for a
		/// DataSet document.
		/// </summary>
		public void UpdateAndAutoSwitch()
		{
			UpdateControls();
			if (Program.AppSettings != null && Program.AppSettings.AutoSwitchUI && ActiveDataSetEditor != null)
				RibbonTabData.Checked = true;
		}

		private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
		{
			// Availability changes are raised off the UI thread.
			if (InvokeRequired)
			{
				BeginInvoke(new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged), new object[] { sender, e });
				return;
			}
			ShowNetworkStatus(e.IsAvailable);
			LogService.Instance.Write(e.IsAvailable ? "The network is available." : "The network is unavailable.");
		}

		private void ShowNetworkStatus(bool available)
		{
			lblNetwork.Text = available ? "Network available" : "Network unavailable";
		}
		#endregion

		#region Command states
		private Control SelectedDocument { get { return ViewManager.GetSelectedControl(); } }

		private DataSetEditorControl ActiveDataSetEditor
		{
			get
			{
				Control ctrl = SelectedDocument;
				// A results container may hold a DataSet editor as its active tab.
				if (ctrl is MethodResultsContainer)
					ctrl = ((MethodResultsContainer)ctrl).GetActiveControl();
				return ctrl as DataSetEditorControl;
			}
		}

		private ProxyNamedMethod SelectedMethod
		{
			// Only method nodes carry a ProxyNamedMethod; a service node gives null.
			get { return (tvExplorer.SelectedNode == null) ? null : tvExplorer.SelectedNode.Tag as ProxyNamedMethod; }
		}

		public void UpdateControls()
		{
			Control doc = SelectedDocument;
			IDocTypePrintable printable = doc as IDocTypePrintable;
			bool hasConn = Program.AppSettings != null && Program.SelectedConnection != null;

			// Save As shares Save's state and handler.
			btnSave.Enabled = btnSaveAs.Enabled = doc is IDocTypeSaveable;
			btnPrint.Enabled = printable != null && printable.IsPrintable();
			btnPrintPreview.Enabled = printable != null && printable.IsPrintPreviewable();
			btnClose.Enabled = btnCloseAll.Enabled = btnCloseAllBut.Enabled = doc != null;
			btnEditService.Enabled = btnRemoveService.Enabled = btnRefreshService.Enabled = hasConn;
			btnViewSource.Enabled = hasConn;
			btnInvoke.Enabled = hasConn && SelectedMethod != null;
			bool hasDataSet = ActiveDataSetEditor != null;
			btnNewTable.Enabled = btnTableFromSQL.Enabled = btnEditTable.Enabled = btnDeleteTable.Enabled = btnClearTable.Enabled = hasDataSet;
		}

		private void tabManager_DocChanged(object sender, DNBMDITabManager.DocChangedEventArgs e)
		{
			UpdateAndAutoSwitch();
		}
		#endregion

		#region Document commands
		private void btnNew_Click(object sender, EventArgs e)
		{
			menuNew.Show(Cursor.Position);
		}

		private void menuNewItem_Click(object sender, EventArgs e)
		{
			DocTypeDefintion def = (DocTypeDefintion)((ToolStripItem)sender).Tag;
			def.OnCreateNew();
			UpdateAndAutoSwitch();
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			OpenDocumentFile(null);
		}

		/// <summary>
		/// Lists the recent files (AppSettings.RecentFiles, kept by RecentDocTypeDefList).
		/// </summary>
		private void btnRecent_Click(object sender, EventArgs e)
		{
			menuRecent.Items.Clear();
			foreach (string fileName in Program.AppSettings.RecentFiles)
			{
				// Shows a shortened name; the Tag keeps the full path for opening.
				ToolStripItem item = menuRecent.Items.Add(Utils.GetContractedFilename(fileName, Program.DocumentDefinitions.MaxPathNameLength));
				item.Tag = fileName;
				item.Click += new EventHandler(menuRecentItem_Click);
			}
			// With no recent files no menu is shown.
			if (menuRecent.Items.Count > 0)
				menuRecent.Show(Cursor.Position);
		}

		private void menuRecentItem_Click(object sender, EventArgs e)
		{
			OpenDocumentFile((string)((ToolStripItem)sender).Tag);
		}

		private void OpenDocumentFile(string fileName)
		{
			Program.DocumentDefinitions.OnOpen(fileName, fileName != null);
			UpdateAndAutoSwitch();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			IDocTypeSaveable doc = SelectedDocument as IDocTypeSaveable;
			if (doc != null)
				doc.DoSave(sender == btnSaveAs);
			UpdateControls();
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			IDocTypePrintable doc = SelectedDocument as IDocTypePrintable;
			if (doc == null)
				return;
			if (sender == btnPrintPreview)
				doc.DoPrintPreview();
			else
				doc.DoPrint();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// Close, Close All and All But This share this handler.
			if (sender == btnCloseAll)
				ViewManager.CloseAllControls();
			else if (sender == btnCloseAllBut)
				ViewManager.CloseAllControlsBut(SelectedDocument);
			else
				ViewManager.CloseSelectedControl();
			UpdateAndAutoSwitch();
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnTable_Click(object sender, EventArgs e)
		{
			DataSetEditorControl editor = ActiveDataSetEditor;
			if (editor == null)
				return;
			if (sender == btnNewTable)
				editor.DoNewTable();
			else if (sender == btnTableFromSQL)
			{
				// A table from a query on a database connection.
				if (Program.IsFeatureAllowed(Program.LicensedFeature.DatabaseConnections))
					editor.DoNewTableFromSQL();
			}
			else if (sender == btnEditTable)
				editor.DoEditTable();
			else if (sender == btnDeleteTable)
				editor.DoDeleteTable();
			else if (sender == btnClearTable)
				editor.DoClearTable();
		}
		#endregion

		#region Web service commands
		/// <summary>
		/// Registers a new web service (called by WebServiceDocDefinition and the ribbon).
		/// </summary>
		public void OnNewService()
		{
			// Returns without adding when the licence does not allow further registrations.
			if (!Program.IsFeatureAllowed(Program.LicensedFeature.UnlimitedWebServiceRegistrations))
				return;

			NewWSConnectionForm frm = new NewWSConnectionForm();
			frm.Connections = Program.AppSettings.Connections;
			if (frm.ShowDialog(this) == DialogResult.OK)
				RegisterService(frm.Connection);
		}

		private void btnAddService_Click(object sender, EventArgs e)
		{
			OnNewService();
		}

		private void AddService(WSDLConnection conn)
		{
			if (!Program.IsFeatureAllowed(Program.LicensedFeature.UnlimitedWebServiceRegistrations))
				return;

			EditConnectionForm frm = new EditConnectionForm();
			frm.DialogAction = EditConnectionForm.ActionType.ForAdd;
			frm.Connections = Program.AppSettings.Connections;
			frm.Connection = conn;
			if (frm.ShowDialog(this) == DialogResult.OK)
				RegisterService((WSBaseConnection)frm.Connection);
		}

		private void RegisterService(WSBaseConnection conn)
		{
			Program.AppSettings.Connections.Add(conn);
			// The new connection is last in the list and becomes the selected one.
			Program.SelectedConnectionIndex = Program.AppSettings.Connections.Count - 1;
			// A new service is built without clearing the cache; RefreshService passes true.
			CreateService(conn, false);
			LoadExplorer();
		}

		private void btnEditService_Click(object sender, EventArgs e)
		{
			IWSConnection conn = Program.SelectedConnection;
			if (conn == null)
				return;
			EditConnectionForm frm = new EditConnectionForm();
			frm.DialogAction = EditConnectionForm.ActionType.ForEdit;
			frm.Connections = Program.AppSettings.Connections;
			frm.Connection = conn;
			if (frm.ShowDialog(this) != DialogResult.OK)
				return;
			RefreshService(conn);
		}

		private void btnRemoveService_Click(object sender, EventArgs e)
		{
			IWSConnection conn = Program.SelectedConnection;
			if (conn == null || MessageBoxProvider.Instance.Show(this, string.Format("Remove the web service '{0}'?", conn.Name),
				"Remove Web Service", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			// The instance is cleared before removal. Selection then falls back to the first
			// service, or to -1 when none are left.
			conn.ClearServiceInstance();
			Program.AppSettings.Connections.Remove((WSBaseConnection)conn);
			Program.SelectedConnectionIndex = Program.AppSettings.Connections.Count > 0 ? 0 : -1;
			LoadExplorer();
		}

		private void btnRefreshService_Click(object sender, EventArgs e)
		{
			if (Program.SelectedConnection != null)
				RefreshService(Program.SelectedConnection);
		}

		private void RefreshService(IWSConnection conn)
		{
			conn.ClearServiceInstance();
			CreateService(conn, true);
			LoadExplorer();
		}

		/// <summary>
		/// Builds the proxy of a connection with the current setup.
		/// </summary>
		private void CreateService(IWSConnection conn, bool clearCache)
		{
			// The wait cursor is restored in finally. A false return is only logged, while an
			// exception is logged and shown.
			Cursor = Cursors.WaitCursor;
			try
			{
				// Setup runs before every build and call, so the proxy always uses the current
				// settings and licence level.
				SetupConnection(conn);
				if (!conn.CreateWebService(clearCache))
					LogService.Instance.WriteError(string.Format("The web service '{0}' could not be created.", conn.Name));
			}
			catch (Exception ex)
			{
				LogService.Instance.Write(ex);
				MessageBoxProvider.Instance.Show(this, ex.Message, "Web Service");
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Hands the paths, licence level, proxy and providers to the connection's shim.
		/// </summary>
		internal void SetupConnection(IWSConnection conn)
		{
			AppSettings settings = Program.AppSettings;
			// The collection editor is passed only when the licence allows custom UI editors;
			// otherwise null.
			ICollectionEditorProvider collEditor = Program.IsFeatureAllowed(Program.LicensedFeature.CustomUIEditors, null, true) ?
				CollectionEditorProvider.Instance : null;
			conn.SetSetupParams(new WSSetupParams(settings.FileLocParams, settings.FileLocParams,
				(int)Program.CurrentActivation.WorkingLicense.Level, settings.TempAssemblyDir, settings.ProxyServerOptions,
				collEditor, new DNBSignatureProvider(), TextContainerProvider.Instance, null,
				(int)settings.BaseColorScheme, settings.CustomColorShade));
		}

		private void AttachConnection(IWSConnection conn)
		{
			// Removing before adding leaves exactly one subscription, however often this runs.
			conn.HandleResults -= new WebMethodExecuter.HandleResultsEventHandler(conn_HandleResults);
			conn.HandleResults += new WebMethodExecuter.HandleResultsEventHandler(conn_HandleResults);
			conn.ExecException -= new WebMethodExecuter.ExecExceptionEventHandler(conn_ExecException);
			conn.ExecException += new WebMethodExecuter.ExecExceptionEventHandler(conn_ExecException);
		}

		private void btnInvoke_Click(object sender, EventArgs e)
		{
			IWSConnection conn = Program.SelectedConnection;
			ProxyNamedMethod method = SelectedMethod;
			if (conn == null || method == null)
			{
				MessageBoxProvider.Instance.Show(this, "Please select a web method in the explorer.", "Invoke");
				return;
			}
			try
			{
				SetupConnection(conn);
				// The shim asks for the arguments.
				conn.ExecuteMethod(method.MethodName, (object[])null);
			}
			catch (Exception ex)
			{
				LogService.Instance.Write(ex);
				MessageBoxProvider.Instance.Show(this, ex.Message, "Invoke");
			}
		}

		// The connection raises these on its waiting thread.
		private void conn_HandleResults(object sender, WebMethodExecuter.WebMethodResultArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new WebMethodExecuter.HandleResultsEventHandler(conn_HandleResults), new object[] { sender, e });
				return;
			}
			ProxyMethodExecResult res = e.Results;
			// A missing result and a null return value are both displayed as null content.
			object content = (res == null || res.IsNullValue) ? null : res.Value;
			_contentManager.DisplayContent(content, e.Connection, e.MethodName,
				res == null ? null : res.SoapRequest, res == null ? null : res.SoapResponse, e.StartTime, e.EndTime);
		}

		private void conn_ExecException(object sender, WebMethodExecuter.WebMethodExecExceptionArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new WebMethodExecuter.ExecExceptionEventHandler(conn_ExecException), new object[] { sender, e });
				return;
			}
			// The exception event carries no timing, so the current time is used for both start
			// and end.
			_contentManager.DisplayContent(e.Exception, e.Connection, e.MethodName, e.SoapRequest, e.SoapResponse,
				DateTime.Now, DateTime.Now);
		}

		private void tvExplorer_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (_loadingExplorer)
				return;
			// A method node resolves to its parent service, whose Tag is the connection index.
			TreeNode node = (e.Node.Parent != null) ? e.Node.Parent : e.Node;
			Program.SelectedConnectionIndex = (int)node.Tag;
			// Selecting a service node, never a method node, checks that one service's WSDL.
			if (e.Node.Parent == null && Program.AppSettings.AutoUpdateOnSelection)
			{
				WSConnectionList list = new WSConnectionList();
				list.Add(Program.AppSettings.Connections[Program.SelectedConnectionIndex]);
				CheckWSDLChanges(list);
			}
			UpdateControls();
		}

		private void tvExplorer_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// A double-click on a service node does nothing.
			if (e.Node.Tag is ProxyNamedMethod)
				btnInvoke_Click(sender, e);
		}

		private void btnViewSource_Click(object sender, EventArgs e)
		{
			if (!Program.IsFeatureAllowed(Program.LicensedFeature.ViewProxySource))
				return;
			// Only WSDL connections can show their source; other connection types do nothing.
			WSDLConnection conn = Program.SelectedConnection as WSDLConnection;
			if (conn == null)
				return;
			string code = conn.GenerateSource(new ProxyCreateParams());
			if (code == null)
			{
				MessageBoxProvider.Instance.Show(this, "The proxy source could not be generated; see the log.", "Proxy Source");
				return;
			}
			SourceCodeViewer viewer = new SourceCodeViewer();
			viewer.SetSource(code, SourceCodeViewer.SourceLanguage.CSharp, conn.Name);
			ViewManager.AddControl(conn.Name + ".cs", viewer, null);
		}

		private void btnCheckWSDL_Click(object sender, EventArgs e)
		{
			CheckWSDLChanges(Program.AppSettings.Connections);
		}

		private void timerWSDLCheck_Tick(object sender, EventArgs e)
		{
			CheckWSDLChanges(Program.AppSettings.Connections);
		}

		private void CheckWSDLChanges(WSConnectionList connections)
		{
			// A check already running makes this call a no-op; the request is not queued.
			if (_wsdlChecker == null || _wsdlChecker.Status == WSDLChangeChecker.StatusType.Processing)
				return;
			_wsdlChecker.StartCheck(connections);
		}

		private void wsdlChecker_WSDLOutOfSync(object sender, WSDLChangeChecker.WSDLSyncEventArgs e)
		{
			ProxyDescriptor desc = e.Descriptor;
			LogService.Instance.Write(string.Format("The WSDL at {0} has changed; refresh the service to use it.", desc.WSDLLocation));

			// Shows old and new WSDL in the comparison tool of the settings, when one is set.
			string exe = Program.AppSettings.ComparisonFormatExe;
			// Needs the comparison tool and both the stored and the latest WSDL text.
			if (string.IsNullOrEmpty(exe) || desc.WSDLSource == null || desc.LatestWSDLSource == null)
				return;
			try
			{
				string oldFile = Path.GetTempFileName();
				string newFile = Path.GetTempFileName();
				File.WriteAllText(oldFile, desc.WSDLSource);
				File.WriteAllText(newFile, desc.LatestWSDLSource);
				// %1 becomes the quoted old file and %2 the quoted new one, e.g. "%1 %2" gives
				// "\"old.tmp\" \"new.tmp\"".
				Process.Start(exe, Program.AppSettings.ComparisonFormatArgs.Replace("%1", "\"" + oldFile + "\"").Replace("%2", "\"" + newFile + "\""));
			}
			catch (Exception ex)
			{
				LogService.Instance.Write(ex);
			}
		}

		private void wsdlChecker_WSDLSyncError(object sender, EventArgs e)
		{
			// Declared as a plain EventHandler. Arguments of any other type are ignored.
			WSDLChangeChecker.WSDLSyncEventArgs args = e as WSDLChangeChecker.WSDLSyncEventArgs;
			if (args != null && args.Error != null)
				LogService.Instance.WriteError(string.Format("The WSDL at {0} could not be checked: {1}", args.Descriptor.WSDLLocation, args.Error.Message));
		}

		// A check that finds nothing changed reports nothing else, so its start and end are shown.
		private void wsdlChecker_WSDLSyncBeginCheck(object sender, EventArgs e)
		{
			lblStatus.Text = "Checking the WSDL of the web services...";
		}

		private void wsdlChecker_WSDLSyncEndCheck(object sender, EventArgs e)
		{
			lblStatus.Text = "WSDL check finished.";
		}

		private UDDIRegistryList UDDIServers
		{
			get
			{
				if (_uddiServers == null)
					_uddiServers = new UDDIRegistryList(true);
				return _uddiServers;
			}
		}

		private void btnUDDISearch_Click(object sender, EventArgs e)
		{
			UDDISearchForm frm = new UDDISearchForm();
			frm.ActionName = "Register";
			frm.RegisteredLocations = UDDIServers;
			DialogResult res = frm.ShowDialog(this);
			// Taken back even when the dialog is cancelled, so server list edits made in it
			// persist.
			_uddiServers = frm.RegisteredLocations;
			UDDIMatchingService match = frm.SelectedServiceMatch;
			if (res != DialogResult.OK || match == null)
				return;

			WSDLConnection conn = new WSDLConnection();
			conn.Name = match.Name;
			conn.WSDLLocation = match.WSDLUrl;
			// The access point becomes a URL only when the match has one.
			if (!string.IsNullOrEmpty(match.AccessPointUrl))
				conn.Urls.Add(new WebServiceUrl(match.AccessPointUrl, match.AccessPointUrl));
			AddService(conn);
		}

		private void btnUDDIServers_Click(object sender, EventArgs e)
		{
			UDDIServerManagementForm frm = new UDDIServerManagementForm();
			frm.Servers = UDDIServers;
			frm.ShowDialog(this);
			_uddiServers = frm.Servers;
		}

		private void btnClearCaches_Click(object sender, EventArgs e)
		{
			WebServiceCallerCache.Instance.UnloadAll();
			LogService.Instance.Write("The web service caches were cleared.");
		}
		#endregion

		#region Tools and help commands
		private void btnProxyServer_Click(object sender, EventArgs e)
		{
			ProxyServerDialog dlg = new ProxyServerDialog(Program.AppSettings.ProxyServerOptions);
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				Program.AppSettings.ProxyServerOptions = dlg.ServerInfo;
				// Rebuilds the WSDL checker so the new proxy options take effect.
				RefreshAutoUpdate();
			}
		}

		/// <summary>
		/// Edits the database connections (called by DBConnDocDefinition and the ribbon).
		/// </summary>
		public void OnDefineDBConnections()
		{
			if (!Program.IsFeatureAllowed(Program.LicensedFeature.DatabaseConnections))
				return;
			CustomCollectionEditor editor = new CustomCollectionEditor();
			editor.Text = "Database Connections";
			editor.Collection = Program.AppSettings.DBConnections;
			editor.ShowDialog(this);
		}

		private void btnDBConnections_Click(object sender, EventArgs e)
		{
			OnDefineDBConnections();
		}

		private void btnCheckUpdates_Click(object sender, EventArgs e)
		{
			if (!Program.IsFeatureAllowed(Program.LicensedFeature.ApplicationUpdates))
				return;
			AppUpdateWizard wizard = new AppUpdateWizard(Program.PRODUCT_IDENTIFIER, Program.CurrentActivation.ApplicationSerialNumber);
			wizard.AutoRestartLauncherExe = Utils.GetAppRootFolder() + Path.DirectorySeparatorChar + Program.APPLICATION_LAUNCHER_EXE;
			wizard.ShowDialog(this);
		}

		private void btnLicense_Click(object sender, EventArgs e)
		{
			new LicenseDisplayForm().ShowDialog(this);
		}

		private void btnReactivate_Click(object sender, EventArgs e)
		{
			Program.CheckActivation(false, true);
		}

		private void btnProductPage_Click(object sender, EventArgs e)
		{
			try
			{
				Process.Start(Program.APPLICATION_WEB_INFO_URL);
			}
			catch (Exception ex)
			{
				LogService.Instance.Write(ex);
			}
		}
		#endregion

		#region Scripts
		/// <summary>
		/// Asks for a template and opens a script editor with its code (ScriptDocDefinition).
		/// </summary>
		internal Control OnNewScript()
		{
			// The user's own templates are kept beside the settings; the dialog lists them with
			// the installed ones.
			string userFile = Path.Combine(Application.UserAppDataPath, "UserTemplates.xml");
			// A missing template file gives an empty list.
			CodeTemplateList userTemplates = File.Exists(userFile) ? CodeTemplateList.LoadFromXML(userFile) : new CodeTemplateList();
			CodeTemplateList allTemplates = File.Exists(CodeTemplateList.DefaultFileName) ?
				CodeTemplateList.LoadFromXML(CodeTemplateList.DefaultFileName) : new CodeTemplateList();
			// The user's templates follow the installed ones. The user list and file are passed
			// separately so the dialog can save the user's templates.
			allTemplates.AddRange(userTemplates);

			NewScriptDlg dlg = new NewScriptDlg(allTemplates, userTemplates, userFile, null);
			if (dlg.ShowDialog(this) != DialogResult.OK || dlg.SelectedTemplate == null)
				return null;
			CodeTemplate template = dlg.SelectedTemplate;
			ScriptEditor editor = CreateScriptEditor();
			// A template without a code file opens an empty editor. Visual Basic maps to "vb",
			// every other language to "cs".
			editor.LoadText(string.IsNullOrEmpty(template.CodeFile) ? string.Empty : File.ReadAllText(template.CodeFile),
				template.CodeLanguage == CodeEditor.DotNetLanguage.VisualBasic ? "vb" : "cs");
			ViewManager.AddControl(template.Name, editor, null);
			return editor;
		}

		/// <summary>
		/// Opens a script file in a script editor (ScriptDocDefinition).
		/// </summary>
		internal Control OpenScript(string fileName)
		{
			ScriptEditor editor = CreateScriptEditor();
			// If the file cannot be loaded, nothing is added and null is returned.
			if (!editor.LoadFile(fileName, null))
				return null;
			ViewManager.AddControl(fileName, editor, null);
			return editor;
		}

		private ScriptEditor CreateScriptEditor()
		{
			ScriptEditor editor = new ScriptEditor();
			editor.CompileRequested += new ScriptEditor.ActionEventHandler(scriptEditor_CompileRequested);
			editor.ExecuteRequested += new ScriptEditor.ActionEventHandler(scriptEditor_ExecuteRequested);
			return editor;
		}

		private void scriptEditor_CompileRequested(object sender, ScriptEditor.ActionEventArgs e)
		{
			// Handled tells the editor the host has done the compile.
			e.Handled = true;
			BottomSplitter.Expanded = true;
			tabLog.SelectedTab = tabPageScriptLog;
			e.Editor.CompileSource(scriptLogWindow, 4);
		}

		/// <summary>
		/// Compiles the script (errors go to the script log) and runs it with this window as its
		/// host.
		/// </summary>
		private void scriptEditor_ExecuteRequested(object sender, ScriptEditor.ActionEventArgs e)
		{
			// Compiles first, so errors are in the script log. This window is passed as the
			// context, the progress handler and the event recorder.
			scriptEditor_CompileRequested(sender, e);
			try
			{
				e.Editor.Script.Execute(this, this, this);
				scriptLogWindow.Log("Script finished.", null);
			}
			catch (ScriptCompileErrorException)
			{
				// Already listed by CompileSource.
			}
			catch (Exception ex)
			{
				// An exception wrapping another is reported by its inner one.
				Exception inner = (ex.InnerException != null) ? ex.InnerException : ex;
				LogService.Instance.Write(inner);
				scriptLogWindow.Log(inner.Message, inner);
			}
			finally
			{
				// The progress bar is hidden whatever the outcome.
				pbScript.Visible = false;
			}
		}

		#region IScriptExecutionContext Members
		public event ScriptEventHandler ScriptEvent;
		public event ScriptProgressEventHandler ScriptProgress;

		public IWin32Window ParentWindow { get { return this; } }

		public void DebugWrite(string message)
		{
			LogService.Instance.Write(message);
		}

		public void DebugWriteLine(string message)
		{
			LogService.Instance.Write(message);
		}

		public void OutputWrite(string message)
		{
			scriptLogWindow.Log(message, null);
		}

		public void OutputWriteLine(string message)
		{
			scriptLogWindow.Log(message, null);
		}

		public bool OpenDocument(string filename)
		{
			return Program.DocumentDefinitions.OpenFile(filename);
		}

		public bool CreateDocument(ScriptDocumentCreateArgs args)
		{
			return ViewManager.AddControl(args.Title, args.CustomControl, args.Key);
		}

		public ITextContainer OpenTextDocument(string filename)
		{
			ITextContainer doc = CreateTextDocument(filename);
			doc.Text = File.ReadAllText(filename);
			return doc;
		}

		public ITextContainer CreateTextDocument(string filename)
		{
			Control doc = TextContainerProvider.Instance.Create();
			ViewManager.AddControl(filename, doc, filename);
			return (ITextContainer)doc;
		}

		public IHtmlContainer OpenHtmlDocument(string filename)
		{
			IHtmlContainer doc = CreateHtmlDocument(filename);
			doc.Navigate(filename);
			return doc;
		}

		public IHtmlContainer CreateHtmlDocument(string filename)
		{
			Control doc = HtmlContainerProvider.Instance.Create();
			ViewManager.AddControl(filename, doc, filename);
			return (IHtmlContainer)doc;
		}

		public ILineGraphContainer CreateLineGraphDocument(string filename)
		{
			Control doc = SparkLineContainerProvider.Instance.Create();
			ViewManager.AddControl(filename, doc, filename);
			return (ILineGraphContainer)doc;
		}
		#endregion

		#region IScriptProgressHandler Members
		void IScriptProgressHandler.ScriptProgress(ScriptProgressEventArgs args)
		{
			if (args.ProgressVisible.HasValue)
				pbScript.Visible = args.ProgressVisible.Value;
			// Values outside 0 to 100 leave the bar unchanged, so -1 only updates visibility or
			// the message.
			if (args.PercentComplete >= 0 && args.PercentComplete <= 100)
				pbScript.Value = args.PercentComplete;
			if (args.Message != null)
				lblStatus.Text = args.Message;
			// The script runs on the UI thread. DoEvents lets the bar and label repaint, and also
			// lets other queued input run mid-script.
			Application.DoEvents();
		}

		public IWin32Window Window { get { return this; } }
		#endregion

		#region IScriptEventRecorder Members
		public void ComparisonPassed(ComparisonPassedEventArgs args)
		{
			scriptLogWindow.Log("Comparison passed: " + args.Message, args);
		}

		public void ComparisonFailed(ComparisonFailedEventArgs args)
		{
			scriptLogWindow.Log("Comparison failed: " + args.Message, args);
		}

		public void Adjustment(AdjustmentEventArgs args)
		{
			scriptLogWindow.Log("Adjustment: " + args.Message, args);
		}

		public IList<ScriptEvent> Events { get { return _scriptEvents; } }
		#endregion
		#endregion
	}
}
