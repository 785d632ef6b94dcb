/*
 * Starts the desktop application and holds its process-wide state: the loaded settings, the
 * selected web service connection, the recent document definitions and the license activation.
 * Main can enforce a single instance through a per-user registry flag. It then seeds the DES
 * helper, loads data provider factories, installs the message box, SQL query form and signature
 * providers, creates the activation object and runs the main form. Assigning AppSettings pushes
 * the new values into proxy generation, caches, editors and the main window through
 * RefreshForNewSettings. License checks go through CheckActivation, which can loop on
 * re-activation, and IsFeatureAllowed, which maps each feature to a license level and reports
 * refusals in a message box.
 */
using System;
using System.Windows.Forms;
using System.IO;
using AllaRia.Core;
using AllaRia.Core.Security;
using AllaRia.Core.Constants;
using AllaRia.Activation;
using DALNORA.Activation;
using AllaRia.WebServices;
using DALNORA.Cache;
using AllaRia.WebServices.ProxyGen;
using AllaRia.WebServices.Security;
using AllaRia.Core.Controls.UIEditors;

namespace DALNORA
{
    static class Program
    {
        /// <summary>
        /// Seed handed to the shared DESEncryption instance in Main before any other startup work.
        /// </summary>
        public const string APP_ENC_KEY = "YOUR_APP_ENCRYPTION_KEY";
        public const string APPLICATION_LAUNCHER_EXE = "DALNORALaunch.exe";
        /// <summary>
        /// Combined with the per-user application data path in SettingsFilename.
        /// </summary>
        public const string APPLICATION_SETTINGS_FILENAME = "settings.wss";
        public const string APPLICATION_WEB_INFO_URL = "http://www.vendor.example/products/dalnora";
        /// <summary>
        /// Product code passed to PerformActivation in CheckActivation.
        /// </summary>
        public const string PRODUCT_IDENTIFIER = "VWSPRO";
        public const string PRODUCT_TRIAL_IDENTIFIER = "VWSTRIAL";
        public const string TRIAL_SERIAL_KEY = "YOUR_TRIAL_SERIAL_KEY";

        #region Variables

        /// <summary>
        /// Assigned in Main just before the message loop starts; RefreshForNewSettings calls into
        /// it, so settings should be assigned only after it exists.
        /// </summary>
        public static MainForm MainWindow = null;

        private static AppSettings _appSettings = null;
        private static string _settingsFilename = null;
        /// <summary>
        /// A negative value means no connection is selected, and SelectedConnection returns null
        /// for it.
        /// </summary>
        private static int _selectedConnIndex = -1;
        private static RecentDocTypeDefList _docDefinitions = null;
        /// <summary>
        /// Created in Main; the CurrentActivation getter copies the current proxy options into it
        /// on every read.
        /// </summary>
        private static DNBClientActivation _currentActivation = null;

        #endregion //Variables

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // When the registry flag is false, SingletonApplication.Run is never called; otherwise
            // startup continues only if Run returns true.
            if (!LimitToSingleInstance || SingletonApplication.Run(SingletonApplicationScope.Global, SingletonApplicationOptions.SwitchToCurrentInstance))
            {
                DESEncryption.Instance.SetSeed(APP_ENC_KEY);
                // Under Mono, once the web services section is read the config's <system.data>
                // providers (Npgsql) can no longer be found, so they are read first.
                System.Data.Common.DbProviderFactories.GetFactoryClasses();

                // Visual styles must be enabled before any window is created, so this precedes
                // MainForm construction.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Register file extensions
                RegisterFileExtensions();

                // Set the message box provider
                MessageBoxProvider.Instance = new DNBMessageBox();
                // The "From SQL" query form edits its SQL in the SQL code editor
                AllaRia.Core.Data.SQLQueryFormFactory.Provider = new AllaRia.Scripting.UI.SQLCodeQueryFormProvider();
                // Shows the Security menu of the text editors and viewers
                SecureSignatureProvider.Instance = new DNBSignatureProvider();
                // Created before MainForm so that CurrentActivation is non-null once the form is
                // running.
                _currentActivation = new DNBClientActivation();

                // Set application settings
                SetRegValue(AppRegistryKey.InstallPath, Utils.GetAppRootFolder());

                // Create the main window
                MainWindow = new MainForm();
                // Blocks until the main window closes.
                Application.Run(MainWindow);
            }
        }

        #region Main Entry Methods
        /// <summary>
        /// Checks to see if the current activiation specifies us to run.
        /// </summary>
        public static bool CheckActivation(bool forceClose)
        {
            return CheckActivation(forceClose, false);
        }

        /// <summary>
        /// Returns true once the activation is in place and its working license is valid. If the
        /// license is invalid and the user answers Yes, the loop runs again with
        /// forceLaunchActivation set, so PerformActivation is called even though IsActivated is
        /// true. A failed activation or a No answer returns false, and with forceClose also calls
        /// Application.Exit.
        /// </summary>
        public static bool CheckActivation(bool forceClose, bool forceActivate)
        {
            bool tryActivation = true;
            bool forceLaunchActivation = forceActivate;

            // Repeats only when the user agrees to re-activate after an invalid license.
            while (tryActivation)
            {
                if (forceLaunchActivation || !CurrentActivation.IsActivated)
                {
                    bool result = CurrentActivation.PerformActivation(PRODUCT_IDENTIFIER, false);

                    if (!result)
                    {
                        if (forceClose)
                            Application.Exit();

                        // Application.Exit only asks the message loop to close, so callers still
                        // need to act on the false result.
                        return false;
                    }
                }

                tryActivation = false;
                forceLaunchActivation = false;

                // Checked even right after a successful activation, since an activated license can
                // still be invalid.
                if (!CurrentActivation.WorkingLicense.IsValid)
                {
                    string licCode = CurrentActivation.WorkingLicense.ToString();
                    MessageBoxProvider.Instance.Show("Your application license has expired.\r\n\r\nLicense: " + licCode,
                        "Invalid Application License", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DialogResult dres = MessageBoxProvider.Instance.Show("Would you like to attempt a re-activation at this time?",
                        "AttemptActivation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    // Both flags come from the same answer, so a retry always forces a fresh
                    // activation.
                    tryActivation = (dres == DialogResult.Yes);
                    forceLaunchActivation = (dres == DialogResult.Yes);

                    if (!tryActivation)
                    {
                        if (forceClose)
                            Application.Exit();

                        return false;
                    }
                }
            }

            return true;
        }
        #endregion //Main Entry Methods

        #region Static Functions

        /// <summary>
        /// Gets the value indicating whether the current license is a trial
        /// license.
        /// </summary>
        public static bool IsTrial
        {
            get
            {
                // Called with forceClose true, so a failed activation asks the application to
                // exit. A null activation or license counts as a trial.
                Program.CheckActivation(true);
                return ((CurrentActivation == null) ||
                    (CurrentActivation.WorkingLicense == null) ||
                    (CurrentActivation.WorkingLicense.IsTrial));
            }
        }

        /// <summary>
        /// Features whose availability IsFeatureAllowed decides from the working license.
        /// </summary>
        public enum LicensedFeature
        {
            ApplicationUpdates,
            UnlimitedWebServiceRegistrations,
            DatabaseConnections,
            ViewProxySource,
            VisualStudioIntegration,
            CustomUIEditors
        }

        public static bool IsFeatureAllowed(LicensedFeature feature)
        {
            return IsFeatureAllowed(feature, null);
        }

        public static bool IsFeatureAllowed(LicensedFeature feature, string msg)
        {
            return IsFeatureAllowed(feature, msg, false);
        }

        /// <summary>
        /// Example: with a Standard license and ViewProxySource, isProfessional is false, so the
        /// result is false. The message then reads "not available at the Standard license level"
        /// followed by "Please upgrade to Professional". For a trial license, the level shows as
        /// "Trial" and the upgrade text is empty.
        /// </summary>
        public static bool IsFeatureAllowed(LicensedFeature feature, string msg, bool silent)
        {
            bool result = false;
            string featureName = null;

            AllaRia.Activation.AppLicense license = CurrentActivation.WorkingLicense;

            // These comparisons treat the levels as ordered, so a Professional license also counts
            // as Standard.
            bool isStandard = (license.Level >= AppLicense.LicenseLevel.Standard);
            bool isProfessional = (license.Level >= AppLicense.LicenseLevel.Professional);

            switch (feature)
            {
                case LicensedFeature.ApplicationUpdates:
                case LicensedFeature.UnlimitedWebServiceRegistrations:
                    // IsTrial runs CheckActivation(true) again on each read.
                    result = !IsTrial;
                    break;
                case LicensedFeature.DatabaseConnections:
                    // Allowed for trial and Professional licenses but not for Standard.
                    result = (IsTrial || isProfessional);
                    break;
                case LicensedFeature.ViewProxySource:
                case LicensedFeature.VisualStudioIntegration:
                case LicensedFeature.CustomUIEditors:
                    result = isProfessional;
                    break;
            };

            // The switch never sets featureName, so the name is always derived from the enum
            // member through Utils.FormatWordsFromPascal.
            if (featureName == null)
                featureName = Utils.FormatWordsFromPascal(feature.ToString());

            // silent only suppresses the message box; the returned result is the same.
            if ((!result) && (!silent))
            {
                // A caller-supplied msg replaces the generated text.
                if (msg == null)
                {
                    string inLicense = "Trial";

                    if (isProfessional)
                        inLicense = "Professional";
                    else if (isStandard)
                        inLicense = "Standard";

                    string upgradeMessage = string.Empty;

                    if (isStandard)
                        upgradeMessage = "to Professional ";

                    msg = string.Format("The feature '{0}' is not available at the {1} license level.\r\n" +
                    "Please upgrade {2}for full functionality.", featureName, inLicense, upgradeMessage);
                }


                MessageBoxProvider.Instance.Show(msg, "Feature Not Available");
            }

            return result;
        }

        /// <summary>
        /// Gets or sets the current application settings.
        /// </summary>
        public static AppSettings AppSettings
        {
            get { return Program._appSettings; }
            // Each assignment triggers a full refresh of the dependent components and the main
            // window.
            set
            {
                Program._appSettings = value;
                RefreshForNewSettings();
            }
        }

        /// <summary>
        /// Gets the filename of the application settings file in the current user context.
        /// </summary>
        public static string SettingsFilename
        {
            get
            {
                if (Program._settingsFilename == null)
                {
                    // Built on first read and cached for the life of the process.
                    Program._settingsFilename = Application.UserAppDataPath + 
                        string.Format("{0}{1}", Path.DirectorySeparatorChar, APPLICATION_SETTINGS_FILENAME);
                }

                return Program._settingsFilename;
            }
        }

        /// <summary>
        /// Gets the currently selected web service connection.
        /// </summary>
        public static IWSConnection SelectedConnection
        {
            get
            {
                // Any negative index yields null instead of a list lookup.
                return ((SelectedConnectionIndex >= 0) ?
                    AppSettings.Connections[SelectedConnectionIndex] : null);
            }
        }

        /// <summary>
        /// Gets or sets the value indicating the index of the currently selected web service.
        /// </summary>
        public static int SelectedConnectionIndex
        {
            get { return _selectedConnIndex; }
            set { _selectedConnIndex = value; }
        }

        /// <summary>
        /// Gets the recent document defintiion list.
        /// </summary>
        public static RecentDocTypeDefList DocumentDefinitions
        {
            get
            {
                if (Program._docDefinitions == null)
                {
                    Program._docDefinitions = new RecentDocTypeDefList();
                }

                return Program._docDefinitions;
            }
        }

        /// <summary>
        /// Gets the current activation instance.
        /// </summary>
        public static DNBClientActivation CurrentActivation
        {
            get
            {
                if (Program._currentActivation != null)
                {
                    // Copies the proxy options on each read, so the next activation call uses
                    // settings changed since the last one; this reads AppSettings, which must be
                    // set by then.
                    Program._currentActivation.ProxyServer = AppSettings.ProxyServerOptions;
                }

                return Program._currentActivation;
            }
        }
        #endregion //Static Functions

        #region Registry Settings

        public enum AppRegistryKey
        {
            InstallPath,
            SingleInstance
        }

        /// <summary>
        /// Gets or sets the value indicating whether the application is limited
        /// only to a single instance.
        /// </summary>
        public static bool LimitToSingleInstance
        {
            // Stored as a string through SetRegValue and parsed back; a missing value defaults to
            // true, so single-instance mode is on unless turned off.
            get { return bool.Parse(Program.GetRegValue(AppRegistryKey.SingleInstance, true).ToString()); }
            set
            {
                SetRegValue(AppRegistryKey.SingleInstance, value.ToString());
            }
        }

        public static void SetRegValue(AppRegistryKey key, object value)
        {
            // Flushed at once so the value is written without waiting for the key to close.
            Application.UserAppDataRegistry.SetValue(key.ToString(), value);
            Application.UserAppDataRegistry.Flush();
        }

        public static object GetRegValue(AppRegistryKey key, object defaultValue)
        {
            return Application.UserAppDataRegistry.GetValue(key.ToString(), defaultValue);
        }
        #endregion //Registry Settings

        #region File Extension Registration
        /// <summary>
        /// Called on each startup; warning 0618 (use of obsolete members) is suppressed around the
        /// calls.
        /// </summary>
        public static void RegisterFileExtensions()
        {
#pragma warning disable 0618
            // Register .xmlds
            Utils.FileExtensions.RegisterFileExtension("DALNORA.XMLDataset", "DALNORA XML Dataset", ".xmlds", 3, true);

            // Register .binobj
            Utils.FileExtensions.RegisterFileExtension("DALNORA.BinObject", "DALNORA Binary Objects", ".binobj", 4, false);

            // Register .dfact
            Utils.FileExtensions.RegisterFileExtension("DALNORA..dfact", "DALNORA Activation", ".dfact", 5, false);
#pragma warning restore 0618
        }
        #endregion //File Extension Registration

        #region RefreshForNewSettings

        public static void RefreshForNewSettings()
        {
            // The same temp directory serves as the proxy assembly output path, the connection
            // temp path and a private probing path, so the generated assemblies can be found when
            // loaded.
            ProxyCreateParams.DefaultAssemblyOutputPath = AppSettings.TempAssemblyDir;
            WSBaseConnection.AssemblyTemporaryPath = AppSettings.TempAssemblyDir;
            AppDomain.CurrentDomain.AppendPrivatePath(AppSettings.TempAssemblyDir);

            // Ownership of the proxy cache passes to the global instance, and the settings
            // object's reference is cleared after the handoff.
            ProxyDescriptorCache.Instance = AppSettings.ProxyCache;
            AppSettings.ProxyCache = null;


            AppSettings.ApplyToWindow(MainWindow);

            // Falls back to the first connection when the default index is out of range. If the
            // list is null or empty, no connection is selected.
            if (AppSettings.DefaultConnectionIndex >= 0 && AppSettings.Connections != null && AppSettings.Connections.Count > AppSettings.DefaultConnectionIndex)
                SelectedConnectionIndex = AppSettings.DefaultConnectionIndex;
            else if (AppSettings.Connections != null && AppSettings.Connections.Count > 0)
                SelectedConnectionIndex = 0;
            else
                SelectedConnectionIndex = -1;

            IWSConnection conn = SelectedConnection;
            
            // The caller cache and the dataset editor share the same database connection list from
            // the settings.
            WebServiceCallerCache.DBConnections = AppSettings.DBConnections;
            DataSetEditor.DBConnections = AppSettings.DBConnections;
            DataSetEditor.DefaultFileLocation = AppSettings.FileLocParams;

            // Runs after all the static values are updated, so the explorer, auto-update, network
            // monitor and tooltips see the new settings.
            MainWindow.LoadExplorer();
            MainWindow.RefreshAutoUpdate();
            MainWindow.RefreshNetworkMonitor();
            MainWindow.RefreshToolTips();
        }
        #endregion //RefreshForNewSettings
    }
}
