/*
 * Holds the user's persisted preferences (window layout, ribbon color scheme, web service and
 * database connections, working directories, auto-update, comparison tool, recent files, proxy
 * options and proxy cache) and moves them to and from disk and onto the main form. Save and
 * CreateFromFile go through one shared VersionedXMLFile stamped with CurrentFileVersionId. Its
 * loading handler rejects newer formats, and its loaded handler resets fields that the file's
 * version predates and clears cached service data. SaveWindow copies layout from a MainForm and
 * ApplyToWindow writes it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;

using AllaRia.Core.Data;
using AllaRia.Core;
using AllaRia.WebServices;
using AllaRia.WebServices.ProxyGen;

namespace DALNORA
{
	[Serializable]
	public class AppSettings
	{
		public bool SaveOnExit { get { return _saveOnExit; } set { _saveOnExit = value; } }
		
		#region Starup/Shutdown Options
		
		public Point WindowLoc { get { return _windLoc; } set { _windLoc = value; } }
		public Size WindowSize { get { return _wndSize; } set { _wndSize = value; } }
		public int WindowLogHeight { get { return _logHeight; } set { _logHeight = value; } }
		public int WindowSidebarWidth { get { return _sidebarWidth; } set { _sidebarWidth = value; } }
		public bool HideBottomTabs { get { return _hideBottomTabs; } set { _hideBottomTabs = value; } }
		public bool HideSideBar { get { return _hideSidebar; } set { _hideSidebar = value; } }
		public bool SplitSidebarExpanded { get { return _splitSidebarExpanded; } set { _splitSidebarExpanded = value; } }
		public int SplitSidebarWidth { get { return _splitSidebarWidth; } set { _splitSidebarWidth = value; } }
		public string QuickAccessToolbar { get { return _qaToolbar; } set { _qaToolbar = value; } }
		
		/// <summary>
		/// Used both as the field default and as the reset value for files at version 2.8 or older.
		/// </summary>
		public const int DEFAULT_SPLIT_SIDEBAR_WIDTH = 233;
		
		private bool _saveOnExit = true;
		
		/// <summary>
		/// Point.Empty, Size.Empty and -1 mean "not recorded"; ApplyToWindow skips each of these
		/// rather than applying it.
		/// </summary>
		private Point _windLoc = Point.Empty;
		private Size _wndSize = Size.Empty;
		private int _logHeight = -1;
		private int _sidebarWidth = -1;
		private bool _hideBottomTabs = true;
		private bool _splitSidebarExpanded = true;
		private int _splitSidebarWidth = DEFAULT_SPLIT_SIDEBAR_WIDTH;
		private bool _hideSidebar = false;
		
		/// <summary>
		/// Comma-separated ribbon quick access layout handed to Ribbon.QatLayout; files at version
		/// 2.5 or older are reset to it.
		/// </summary>
		public const string DEFAULT_QUICK_ACCESS = "0,btnNew,btnOpen,btnSave";
		private string _qaToolbar = DEFAULT_QUICK_ACCESS;
		
		public bool AutoSwitchUI { get { return _autoSwitchUIOnContext; } set { _autoSwitchUIOnContext = value; } }
		
		private bool _autoSwitchUIOnContext = true;
		
		public eOffice2007ColorScheme BaseColorScheme { get { return _baseColorScheme; } set { _baseColorScheme = value; } }
		public Color CustomColorShade { get { return _customColor; } set { _customColor = value; } }
		public const eOffice2007ColorScheme DEFAULT_BASE_SCHEME = eOffice2007ColorScheme.Black;
		private eOffice2007ColorScheme _baseColorScheme = DEFAULT_BASE_SCHEME;
		/// <summary>
		/// Color.Empty means no custom shade, so ApplyToWindow applies BaseColorScheme alone.
		/// </summary>
		private Color _customColor = DEFAULT_BASE_COLOR;
		public static Color DEFAULT_BASE_COLOR = Color.Empty;
		
		#endregion
		
		#region Web Services Configuration Stuff
		
		
		public int DefaultConnectionIndex { get { return _defaultConnIndex; } set { _defaultConnIndex = value; } }
		public WSConnectionList Connections { get { return _connections; } }
		
		public AllaRia.Core.Data.DBConnectionDefList DBConnections
		{
			get
			{
				// Created on first read because there is no setter; callers always get a list,
				// never null.
				if (_dbconnections == null)
				{
					_dbconnections = new AllaRia.Core.Data.DBConnectionDefList();
				}
				return _dbconnections;
			}
		}
		private int _defaultConnIndex = -1;
		private WSConnectionList _connections = new WSConnectionList();
		private DBConnectionDefList _dbconnections = null;
		#endregion
		
		#region Result / File Configuration Stuff
		
		public string FileLocParams
		{
			get
			{
				// Built once as UserAppDataPath + separator + "ParameterFiles" and cached, so a
				// later set replaces it for good.
				if (_filelocParams == null)
				{
					_filelocParams = Application.UserAppDataPath + Path.DirectorySeparatorChar
						+ DEFAULT_PARAM_FILE_DIR;
					
					// A failed directory creation is ignored and the path is still returned, so
					// callers cannot assume the directory exists.
					try
					{ Directory.CreateDirectory(_filelocParams); }
					catch (Exception) {}
				}
				
				
				
				return _filelocParams;
			}
			set { _filelocParams = value; }
		}
		public string TempAssemblyDir
		{
			get
			{
				// Unlike FileLocParams, the default is rebuilt on every read, never cached and
				// never created on disk.
				if (_tempAssemblyDir == null)
				{
					string str = DEFAULT_SERVICE_CACHE_DIR_NAME;
					// Guarantees a trailing separator, e.g. "serviceCache" becomes "serviceCache\"
					// on Windows, giving UserAppDataPath + "\serviceCache\".
					if (!string.IsNullOrEmpty(str))
					{
						if (!str.EndsWith(Path.DirectorySeparatorChar.ToString()))
						{
							str = str + Path.DirectorySeparatorChar;
						}
					}
					
					return Application.UserAppDataPath
						+ string.Format("{0}{1}", Path.DirectorySeparatorChar, str);
				}
				
				
				
				return _tempAssemblyDir;
			}
			set { _tempAssemblyDir = value; }
		}
		public bool MakeDataSetsEditable { get { return _makeDataSetsEditable; } set { _makeDataSetsEditable = value; } }
		public bool ShowXMLDSinGrid { get { return _showXMLDSinGrid; } set { _showXMLDSinGrid = value; } }
		
		public const string DEFAULT_SERVICE_CACHE_DIR_NAME = "serviceCache";
		public const string DEFAULT_PARAM_FILE_DIR = "ParameterFiles";
		
		string _filelocParams = null;
		string _tempAssemblyDir = null;
		
		private bool _makeDataSetsEditable = true;
		private bool _showXMLDSinGrid = true;
		
		#endregion
		
		#region Update Configuration
		
		public enum AutoUpdateType
		{
			None,
			StartupOnly,
			Periodically
		}
		public AutoUpdateType AutoUpdate { get { return _updateType; } set { _updateType = value; } }
		public int AutoUpdateInterval { get { return _updateInternvalMS; } set { _updateInternvalMS = value; } }
		public bool AutoUpdateOnSelection { get { return _updateOnSelecttion; } set { _updateOnSelecttion = value; } }
		/// <summary>
		/// Default for AutoUpdateInterval; the interval's unit is decided by its consumers.
		/// </summary>
		public const int DEFAULT_AUTO_UPDATE_INTERVAL = 5;
		
		private AutoUpdateType _updateType = AutoUpdateType.Periodically;
		private int _updateInternvalMS = AppSettings.DEFAULT_AUTO_UPDATE_INTERVAL;
		private bool _updateOnSelecttion = true;
		#endregion
		
		#region Comparison Config Stuff
		
		public const string DEFAULT_COMPARISON_EXE = "";
		public const string DEFAULT_COMPARISON_ARGS = "%1 %2";
		
		public string ComparisonFormatExe { get { return _comparisonExe; } set { _comparisonExe = value; } }
		public string ComparisonFormatArgs { get { return _comparisonArgs; } set { _comparisonArgs = value; } }
		
		private string _comparisonExe = DEFAULT_COMPARISON_EXE;
		private string _comparisonArgs = DEFAULT_COMPARISON_ARGS;
		#endregion
		
		/// <summary>
		/// The queue is created on first read, so the getter never returns null even after a null
		/// is set.
		/// </summary>
		public Queue<string> RecentFiles
		{
			get
			{
				if (_recentFiles == null)
				{
					_recentFiles = new Queue<string>();
				}
				
				return _recentFiles;
			}
			set { _recentFiles = value; }
		}
		
		public bool ConfirmAppClose { get { return _confirmAppClose; } set { _confirmAppClose = value; } }
		public bool MonitorNetworkStatus { get { return _monitorNetStatus; } set { _monitorNetStatus = value; } }
		public bool ToolTipsOnWebMethods { get { return _ttipOnMethods; } set { _ttipOnMethods = value; } }
		public bool ToolTipsOnDocs { get { return _ttipOnDocs; } set { _ttipOnDocs = value; } }

		
		private Queue<string> _recentFiles;
		private bool _confirmAppClose = true;
		private bool _monitorNetStatus = true;
		private bool _ttipOnMethods = true;
		private bool _ttipOnDocs = true;
		
		/// <summary>
		/// Repeats the field defaults and creates the proxy options, which have no field
		/// initializer.
		/// </summary>
		public AppSettings()
		{
			MakeDataSetsEditable = true;
			ShowXMLDSinGrid = true;
			AutoUpdate = AutoUpdateType.Periodically;
			AutoUpdateInterval = AppSettings.DEFAULT_AUTO_UPDATE_INTERVAL;
			AutoUpdateOnSelection = true;
			ComparisonFormatExe = AppSettings.DEFAULT_COMPARISON_EXE;
			ComparisonFormatArgs = AppSettings.DEFAULT_COMPARISON_ARGS;
			ConfirmAppClose = true;
			MonitorNetworkStatus = true;
			ToolTipsOnWebMethods = true;
			ToolTipsOnDocs = true;
			AutoSwitchUI = true;
			BaseColorScheme = DEFAULT_BASE_SCHEME;
			CustomColorShade = DEFAULT_BASE_COLOR;
			ProxyServerOptions = new ProxyServerInfo();
		}
		
		public ProxyServerInfo ProxyServerOptions { get { return _proxyServerOpts; } set { _proxyServerOpts = value; } }
		
		private ProxyServerInfo _proxyServerOpts;
		
		public ProxyDescriptorCache ProxyCache { get { return _proxyCache; } set { _proxyCache = value; } }
		
		private ProxyDescriptorCache _proxyCache;
		
		/// <summary>
		/// Captures the current layout; visibility is stored inverted, so an expanded
		/// BottomSplitter saves HideBottomTabs = false.
		/// </summary>
		public void SaveWindow(MainForm wnd)
		{
			WindowLoc = wnd.Location;
			WindowSize = wnd.Size;
			WindowLogHeight = wnd.MainLogWindow.Height;
			HideBottomTabs = !wnd.BottomSplitter.Expanded;
			HideSideBar = !wnd.SideBar.Expanded;
			SplitSidebarExpanded = wnd.SideSplitter.Expanded;
			SplitSidebarWidth = wnd.SideBar.Width;
			QuickAccessToolbar = wnd.Ribbon.QatLayout;
		}
		
		/// <summary>
		/// Location, size and log height are restored only if the saved rectangle overlaps some
		/// screen's working area, so a window saved on a monitor that is now gone opens at its
		/// default place. Splitters, sidebar width, toolbar and colors are applied in every case.
		/// </summary>
		public void ApplyToWindow(MainForm wnd)
		{
			bool isValidLocation = false;
			Rectangle bounds = new Rectangle(WindowLoc.X, WindowLoc.Y, WindowSize.Width, WindowSize.Height);
			
			foreach (Screen s in Screen.AllScreens)
			{
				if (s.WorkingArea.IntersectsWith(bounds))
				{
					isValidLocation = true;
					break;
				}
			}
			
			
			if (isValidLocation)
			{
				if (WindowLoc != Point.Empty)
				{
					wnd.Location = WindowLoc;
				}
				if (WindowSize != Size.Empty)
				{
					wnd.Size = WindowSize;
				}
				if (WindowLogHeight >= 0)
				{
					wnd.MainLogWindow.Height = WindowLogHeight;
				}
			}
			wnd.BottomSplitter.Expanded = !HideBottomTabs;
			wnd.SideBar.Expanded = !HideSideBar;
			wnd.SideSplitter.Expanded = SplitSidebarExpanded;
			if (SplitSidebarWidth >= 0)
			{
				wnd.SideBar.Width = SplitSidebarWidth;
			}
			if (QuickAccessToolbar != null)
			{
				wnd.Ribbon.QatLayout = QuickAccessToolbar;
			}
			
			// An empty custom shade selects the overload without a tint color.
			if (CustomColorShade != Color.Empty)
			{
				RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(wnd, BaseColorScheme, CustomColorShade);
			}
			else
			{
				RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(wnd, BaseColorScheme);
			}
		}
		
		/// <summary>
		/// Static and created lazily, so the two handlers are attached exactly once and every
		/// AppSettings load and save shares them.
		/// </summary>
		protected static VersionedXMLFile VersionedFile
		{
			get
			{
				if (_versionedFile == null)
				{
					_versionedFile = new VersionedXMLFile();
					_versionedFile.ContentLoading += new VersionedXMLFile.ContentLoadingEventHandler(_versionedFile_ContentLoading);
					_versionedFile.ContentLoaded += new VersionedXMLFile.ContentLoadedEventHandler(_versionedFile_ContentLoaded);
				}
				return _versionedFile;
			}
		}

		/// <summary>
		/// Runs after a file is read. It resets each setting group that the file's version
		/// predates, so older files get current defaults instead of absent values.
		/// </summary>
		static void _versionedFile_ContentLoaded(object sender, VersionedXMLFile.ContentLoadedEventArgs e)
		{
			// An unparseable version id leaves ver at 0, which triggers every reset block below.
			double ver = 0;
			try
			{
				ver = double.Parse(e.Version.Id, CultureInfo.InvariantCulture);
			}
			catch (Exception) {}
			
			// Captured once so the cache cleanup below is tied to files at version 2.5 or older.
			bool v2_5_fixed_cache = ver <= 2.5;
			
			if (e.Content is AppSettings)
			{
				AppSettings settings = (AppSettings)e.Content;
				// Blocks are cumulative: a "2.7" file skips the 2.5 and 2.6 blocks but runs the
				// 2.7 and 2.8 ones. Note that this block sets AutoUpdate to None, whereas a new
				// instance defaults to Periodically.
				if (ver <= 2.5)
				{
					settings.MakeDataSetsEditable = true;
					settings.ShowXMLDSinGrid = true;
					settings.AutoUpdateInterval = AppSettings.DEFAULT_AUTO_UPDATE_INTERVAL;
					settings.AutoUpdate = AutoUpdateType.None;
					settings.AutoUpdateOnSelection = true;
					settings.HideSideBar = false;
					settings.QuickAccessToolbar = DEFAULT_QUICK_ACCESS;
				}
				if (ver <= 2.6)
				{
					settings.ComparisonFormatExe = AppSettings.DEFAULT_COMPARISON_EXE;
					settings.ComparisonFormatArgs = AppSettings.DEFAULT_COMPARISON_ARGS;
					settings.ConfirmAppClose = true;
					settings.MonitorNetworkStatus = true;
					settings.ToolTipsOnWebMethods = true;
					settings.ToolTipsOnDocs = true;
					settings.AutoSwitchUI = true;
				}
				if (ver <= 2.7) //2.7+ colorscheme crap
				{
					settings.BaseColorScheme = DEFAULT_BASE_SCHEME;
					settings.CustomColorShade = DEFAULT_BASE_COLOR;
				}
				if (ver <= 2.8) //2.8+ sidebar changes
				{
					settings.SplitSidebarExpanded = true;
					settings.SplitSidebarWidth = DEFAULT_SPLIT_SIDEBAR_WIDTH;
				}
				
				// Deletes cached .dll files and drops stored WSDL sources. Each deletion failure,
				// and a failure listing the directory, is ignored so loading continues.
				if (v2_5_fixed_cache)
				{
					//clear the temp service cache and primary definition source cache
					
					try
					{
						string[] files = Directory.GetFiles(settings.TempAssemblyDir, "*.dll");
						foreach (string file in files)
						{
							try
							{
								File.Delete(file);
							}
							catch (Exception) {}
						}
					}
					catch (Exception) {}
					
                    if (settings.ProxyCache != null && settings.ProxyCache.ProxyDescriptors != null)
                    {
                        foreach (ProxyDescriptor desc in settings.ProxyCache.ProxyDescriptors)
                        {
                            desc.WSDLSource = null;
                            desc.LatestWSDLSource = null;
                        }
                    }
				}
				// Runs for every loaded file, whatever its version.
				foreach (WSDLConnection conn in settings.Connections)
				{
					conn.ClearInternalState();
				}
			}
		}
		
		/// <summary>
		/// Runs before content is read. It accepts the current id or any numerically older one and
		/// throws for anything newer.
		/// </summary>
		static void _versionedFile_ContentLoading(object sender, VersionedXMLFile.ContentLoadingEventArgs e)
		{
			double ver = 0;
			try
			{
				ver = double.Parse(e.Version.Id, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				ver = 0;
			}
			
			
			// For example, "2.9" passes, "2.8" returns early and is then patched in ContentLoaded,
			// "3.0" throws, and an unparseable id counts as 0 and is accepted.
			if (e.Version.Id != CurrentFileVersionId)
			{
				if (ver <= 2.9)
				{
					return;
				}
				else
				{
					throw new NotImplementedException("File version translation not implemented");
				}
			}
		}
		
		
		/// <summary>
		/// Written into every saved file; ContentLoading and ContentLoaded compare against it.
		/// </summary>
		protected static string CurrentFileVersionId = "2.9";
		
		public void Save(string fileName)
		{
			// Records the program's selected connection so it is written with the file.
			DefaultConnectionIndex = Program.SelectedConnectionIndex;
			//cleanup since I serialized internal state for anyone using SOAP
			for (int i = 0; i < Connections.Count; i++)
			{
				
				Connections[i].ClearMethodNames();
			}
			
			// Snapshots the current global proxy descriptor cache so it is serialized along with
			// the settings.
			ProxyCache = ProxyDescriptorCache.Instance;
			
			VersionedXMLFile.FileVersionInfo v = new VersionedXMLFile.FileVersionInfo(CurrentFileVersionId);
			VersionedFile.Save(fileName, v, this);
		}
		
		static VersionedXMLFile _versionedFile = null;
		
		/// <summary>
		/// The loaded content is cast directly, so a file holding a different root type throws an
		/// InvalidCastException here.
		/// </summary>
		public static AppSettings CreateFromFile(string fileName)
		{
			AppSettings ret = (AppSettings)VersionedFile.Load(fileName);
			
			//cleanup since I serialized internal state for anyone using SOAP
			for (int i = 0; i < ret.Connections.Count; i++)
			{
				ret.Connections[i].ClearMethodNames();
			}
			
			return ret;
		}
	}
}
