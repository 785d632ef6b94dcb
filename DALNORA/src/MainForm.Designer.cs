namespace DALNORA
{
	partial class MainForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the ribbon (Home, Services, Data, Tools), the explorer side bar, the document tabs,
		/// the log pane and the status bar.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ribbon = new DevComponents.DotNetBar.RibbonControl();
			this.ribbonTabData = new DevComponents.DotNetBar.RibbonTabItem();
			this.sideBar = new DevComponents.DotNetBar.ExpandablePanel();
			this.tvExplorer = new System.Windows.Forms.TreeView();
			this.sideSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
			this.tabManager = new DALNORA.DNBMDITabManager();
			this.bottomSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
			this.panLog = new System.Windows.Forms.Panel();
			this.tabLog = new System.Windows.Forms.TabControl();
			this.tabPageLog = new System.Windows.Forms.TabPage();
			this.txtLog = new System.Windows.Forms.TextBox();
			this.tabPageScriptLog = new System.Windows.Forms.TabPage();
			this.scriptLogWindow = new AllaRia.Scripting.UI.ScriptLogWindow();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.pbScript = new System.Windows.Forms.ToolStripProgressBar();
			this.lblNetwork = new System.Windows.Forms.ToolStripStatusLabel();
			this.timerWSDLCheck = new System.Windows.Forms.Timer(this.components);
			this.menuNew = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuRecent = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.sideBar.SuspendLayout();
			this.panLog.SuspendLayout();
			this.tabLog.SuspendLayout();
			this.SuspendLayout();
			// 
			// ribbon buttons
			// 
			this.btnNew = NewButton("btnNew", "New", new System.EventHandler(this.btnNew_Click));
			this.btnOpen = NewButton("btnOpen", "Open", new System.EventHandler(this.btnOpen_Click));
			this.btnRecent = NewButton("btnRecent", "Recent", new System.EventHandler(this.btnRecent_Click));
			this.btnSave = NewButton("btnSave", "Save", new System.EventHandler(this.btnSave_Click));
			this.btnSaveAs = NewButton("btnSaveAs", "Save As", new System.EventHandler(this.btnSave_Click));
			this.btnPrint = NewButton("btnPrint", "Print", new System.EventHandler(this.btnPrint_Click));
			this.btnPrintPreview = NewButton("btnPrintPreview", "Preview", new System.EventHandler(this.btnPrint_Click));
			this.btnClose = NewButton("btnClose", "Close", new System.EventHandler(this.btnClose_Click));
			this.btnCloseAll = NewButton("btnCloseAll", "Close All", new System.EventHandler(this.btnClose_Click));
			this.btnCloseAllBut = NewButton("btnCloseAllBut", "All But This", new System.EventHandler(this.btnClose_Click));
			this.btnExit = NewButton("btnExit", "Exit", new System.EventHandler(this.btnExit_Click));
			this.btnAddService = NewButton("btnAddService", "Add", new System.EventHandler(this.btnAddService_Click));
			this.btnEditService = NewButton("btnEditService", "Edit", new System.EventHandler(this.btnEditService_Click));
			this.btnRemoveService = NewButton("btnRemoveService", "Remove", new System.EventHandler(this.btnRemoveService_Click));
			this.btnRefreshService = NewButton("btnRefreshService", "Refresh", new System.EventHandler(this.btnRefreshService_Click));
			this.btnInvoke = NewButton("btnInvoke", "Invoke", new System.EventHandler(this.btnInvoke_Click));
			this.btnViewSource = NewButton("btnViewSource", "Proxy Source", new System.EventHandler(this.btnViewSource_Click));
			this.btnCheckWSDL = NewButton("btnCheckWSDL", "Check WSDL", new System.EventHandler(this.btnCheckWSDL_Click));
			this.btnUDDISearch = NewButton("btnUDDISearch", "Search", new System.EventHandler(this.btnUDDISearch_Click));
			this.btnUDDIServers = NewButton("btnUDDIServers", "Servers", new System.EventHandler(this.btnUDDIServers_Click));
			this.btnClearCaches = NewButton("btnClearCaches", "Clear Caches", new System.EventHandler(this.btnClearCaches_Click));
			this.btnNewTable = NewButton("btnNewTable", "New Table", new System.EventHandler(this.btnTable_Click));
			this.btnTableFromSQL = NewButton("btnTableFromSQL", "From SQL", new System.EventHandler(this.btnTable_Click));
			this.btnEditTable = NewButton("btnEditTable", "Edit Table", new System.EventHandler(this.btnTable_Click));
			this.btnDeleteTable = NewButton("btnDeleteTable", "Delete Table", new System.EventHandler(this.btnTable_Click));
			this.btnClearTable = NewButton("btnClearTable", "Clear Table", new System.EventHandler(this.btnTable_Click));
			this.btnDBConnections = NewButton("btnDBConnections", "Connections", new System.EventHandler(this.btnDBConnections_Click));
			this.btnProxyServer = NewButton("btnProxyServer", "Proxy Server", new System.EventHandler(this.btnProxyServer_Click));
			this.btnCheckUpdates = NewButton("btnCheckUpdates", "Updates", new System.EventHandler(this.btnCheckUpdates_Click));
			this.btnLicense = NewButton("btnLicense", "License", new System.EventHandler(this.btnLicense_Click));
			this.btnReactivate = NewButton("btnReactivate", "Re-activate", new System.EventHandler(this.btnReactivate_Click));
			this.btnProductPage = NewButton("btnProductPage", "Product Page", new System.EventHandler(this.btnProductPage_Click));
			// 
			// ribbon
			// 
			this.ribbon.Name = "ribbon";
			this.ribbon.Items.Add(NewTab(new DevComponents.DotNetBar.RibbonTabItem(), "Home",
				NewBar("Document", this.btnNew, this.btnOpen, this.btnRecent, this.btnSave, this.btnSaveAs),
				NewBar("Print", this.btnPrint, this.btnPrintPreview),
				NewBar("Window", this.btnClose, this.btnCloseAll, this.btnCloseAllBut, this.btnExit)));
			this.ribbon.Items.Add(NewTab(new DevComponents.DotNetBar.RibbonTabItem(), "Services",
				NewBar("Web Service", this.btnAddService, this.btnEditService, this.btnRemoveService, this.btnRefreshService),
				NewBar("Web Method", this.btnInvoke, this.btnViewSource),
				NewBar("WSDL", this.btnCheckWSDL, this.btnClearCaches),
				NewBar("UDDI", this.btnUDDISearch, this.btnUDDIServers)));
			this.ribbon.Items.Add(NewTab(this.ribbonTabData, "Data",
				NewBar("Tables", this.btnNewTable, this.btnTableFromSQL, this.btnEditTable, this.btnDeleteTable, this.btnClearTable),
				NewBar("Database", this.btnDBConnections)));
			this.ribbon.Items.Add(NewTab(new DevComponents.DotNetBar.RibbonTabItem(), "Tools",
				NewBar("Network", this.btnProxyServer),
				NewBar("Product", this.btnCheckUpdates, this.btnLicense, this.btnReactivate, this.btnProductPage)));
			this.ribbon.QatLayout = AppSettings.DEFAULT_QUICK_ACCESS;
			// 
			// tvExplorer
			// 
			this.tvExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvExplorer.HideSelection = false;
			this.tvExplorer.Name = "tvExplorer";
			this.tvExplorer.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvExplorer_AfterSelect);
			this.tvExplorer.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvExplorer_NodeMouseDoubleClick);
			// 
			// sideBar
			// 
			this.sideBar.Controls.Add(this.tvExplorer);
			this.sideBar.Dock = System.Windows.Forms.DockStyle.Left;
			this.sideBar.Name = "sideBar";
			this.sideBar.TitleText = "Web Services";
			this.sideBar.Width = AppSettings.DEFAULT_SPLIT_SIDEBAR_WIDTH;
			// 
			// sideSplitter
			// 
			this.sideSplitter.Dock = System.Windows.Forms.DockStyle.Left;
			this.sideSplitter.ExpandableControl = this.sideBar;
			this.sideSplitter.Name = "sideSplitter";
			// 
			// tabManager
			// 
			this.tabManager.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabManager.Name = "tabManager";
			// 
			// txtLog
			// 
			this.txtLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtLog.Multiline = true;
			this.txtLog.Name = "txtLog";
			this.txtLog.ReadOnly = true;
			this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtLog.WordWrap = false;
			// 
			// scriptLogWindow
			// 
			this.scriptLogWindow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scriptLogWindow.Name = "scriptLogWindow";
			// 
			// tabLog
			// 
			this.tabPageLog.Controls.Add(this.txtLog);
			this.tabPageLog.Text = "Log";
			this.tabPageScriptLog.Controls.Add(this.scriptLogWindow);
			this.tabPageScriptLog.Text = "Script Output";
			this.tabLog.Controls.Add(this.tabPageLog);
			this.tabLog.Controls.Add(this.tabPageScriptLog);
			this.tabLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabLog.Name = "tabLog";
			// 
			// panLog
			// 
			this.panLog.Controls.Add(this.tabLog);
			this.panLog.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panLog.Height = 150;
			this.panLog.Name = "panLog";
			// 
			// bottomSplitter
			// 
			this.bottomSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomSplitter.ExpandableControl = this.panLog;
			this.bottomSplitter.Name = "bottomSplitter";
			// 
			// statusStrip
			// 
			this.lblStatus.Spring = true;
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.pbScript.Visible = false;
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.lblStatus, this.pbScript, this.lblNetwork });
			this.statusStrip.Name = "statusStrip";
			// 
			// timerWSDLCheck
			// 
			this.timerWSDLCheck.Tick += new System.EventHandler(this.timerWSDLCheck_Tick);
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.ClientSize = new System.Drawing.Size(1000, 700);
			this.Controls.Add(this.tabManager);
			this.Controls.Add(this.sideSplitter);
			this.Controls.Add(this.sideBar);
			this.Controls.Add(this.bottomSplitter);
			this.Controls.Add(this.panLog);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.ribbon);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DALNORA";
			this.sideBar.ResumeLayout(false);
			this.panLog.ResumeLayout(false);
			this.tabLog.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private static DevComponents.DotNetBar.ButtonItem NewButton(string name, string text, System.EventHandler click)
		{
			DevComponents.DotNetBar.ButtonItem item = new DevComponents.DotNetBar.ButtonItem(name, text);
			item.Click += click;
			return item;
		}

		private static DevComponents.DotNetBar.RibbonBar NewBar(string text, params DevComponents.DotNetBar.ButtonItem[] items)
		{
			DevComponents.DotNetBar.RibbonBar bar = new DevComponents.DotNetBar.RibbonBar();
			bar.Text = text;
			bar.Items.AddRange(items);
			return bar;
		}

		private static DevComponents.DotNetBar.RibbonTabItem NewTab(DevComponents.DotNetBar.RibbonTabItem tab, string text, params DevComponents.DotNetBar.RibbonBar[] bars)
		{
			tab.Text = text;
			tab.Panel = new DevComponents.DotNetBar.RibbonPanel();
			// Docked Left in reverse order, so the first bar ends up leftmost.
			for (int i = bars.Length - 1; i >= 0; i--)
				tab.Panel.Controls.Add(bars[i]);
			return tab;
		}

		#endregion

		private DevComponents.DotNetBar.RibbonControl ribbon;
		private DevComponents.DotNetBar.RibbonTabItem ribbonTabData;
		private DevComponents.DotNetBar.ExpandablePanel sideBar;
		private System.Windows.Forms.TreeView tvExplorer;
		private DevComponents.DotNetBar.ExpandableSplitter sideSplitter;
		private DALNORA.DNBMDITabManager tabManager;
		private DevComponents.DotNetBar.ExpandableSplitter bottomSplitter;
		private System.Windows.Forms.Panel panLog;
		private System.Windows.Forms.TabControl tabLog;
		private System.Windows.Forms.TabPage tabPageLog;
		private System.Windows.Forms.TextBox txtLog;
		private System.Windows.Forms.TabPage tabPageScriptLog;
		private AllaRia.Scripting.UI.ScriptLogWindow scriptLogWindow;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		private System.Windows.Forms.ToolStripProgressBar pbScript;
		private System.Windows.Forms.ToolStripStatusLabel lblNetwork;
		private System.Windows.Forms.Timer timerWSDLCheck;
		private System.Windows.Forms.ContextMenuStrip menuNew;
		private System.Windows.Forms.ContextMenuStrip menuRecent;
		private DevComponents.DotNetBar.ButtonItem btnNew;
		private DevComponents.DotNetBar.ButtonItem btnOpen;
		private DevComponents.DotNetBar.ButtonItem btnRecent;
		private DevComponents.DotNetBar.ButtonItem btnSave;
		private DevComponents.DotNetBar.ButtonItem btnSaveAs;
		private DevComponents.DotNetBar.ButtonItem btnPrint;
		private DevComponents.DotNetBar.ButtonItem btnPrintPreview;
		private DevComponents.DotNetBar.ButtonItem btnClose;
		private DevComponents.DotNetBar.ButtonItem btnCloseAll;
		private DevComponents.DotNetBar.ButtonItem btnCloseAllBut;
		private DevComponents.DotNetBar.ButtonItem btnExit;
		private DevComponents.DotNetBar.ButtonItem btnAddService;
		private DevComponents.DotNetBar.ButtonItem btnEditService;
		private DevComponents.DotNetBar.ButtonItem btnRemoveService;
		private DevComponents.DotNetBar.ButtonItem btnRefreshService;
		private DevComponents.DotNetBar.ButtonItem btnInvoke;
		private DevComponents.DotNetBar.ButtonItem btnViewSource;
		private DevComponents.DotNetBar.ButtonItem btnCheckWSDL;
		private DevComponents.DotNetBar.ButtonItem btnUDDISearch;
		private DevComponents.DotNetBar.ButtonItem btnUDDIServers;
		private DevComponents.DotNetBar.ButtonItem btnClearCaches;
		private DevComponents.DotNetBar.ButtonItem btnNewTable;
		private DevComponents.DotNetBar.ButtonItem btnTableFromSQL;
		private DevComponents.DotNetBar.ButtonItem btnEditTable;
		private DevComponents.DotNetBar.ButtonItem btnDeleteTable;
		private DevComponents.DotNetBar.ButtonItem btnClearTable;
		private DevComponents.DotNetBar.ButtonItem btnDBConnections;
		private DevComponents.DotNetBar.ButtonItem btnProxyServer;
		private DevComponents.DotNetBar.ButtonItem btnCheckUpdates;
		private DevComponents.DotNetBar.ButtonItem btnLicense;
		private DevComponents.DotNetBar.ButtonItem btnReactivate;
		private DevComponents.DotNetBar.ButtonItem btnProductPage;
	}
}
