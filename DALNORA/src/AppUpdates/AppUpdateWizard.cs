/*
 * Runs a wizard that asks the update server for newer releases of the running product, lets the
 * user pick one, downloads it and reports the outcome. Each work page starts a background worker
 * from its BeforePageDisplayed handler. The worker's completion handler copies Success, Error and
 * the update list into shared fields, clears _isProcessingJob and calls NavigateNext. While
 * _isProcessingJob is true, cancel is refused and AfterPageDisplayed does not advance.
 * WizardPageChanging sends an empty update list straight to the last page and sends Back from a
 * failed download to the selection page, where the last page reads the same shared fields to
 * choose its text.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using AllaRia.Activation;
using AllaRia.Core;
using System.Reflection;
using ICSharpCode.SharpZipLib.Zip;
using AllaRia.WebServices;
using DALNORA.Properties;

namespace DALNORA.AppUpdates
{
    public partial class AppUpdateWizard : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Inserted into both the text and the caption of the cancel confirmation box.
        /// </summary>
        private const string _wizardActionName = "updating";
        /// <summary>
        /// Folder name under the application root that UpdateDestinationDirectory uses when no path
        /// has been set.
        /// </summary>
        public const string DEFAULT_APP_UPDATE_DIRECTORY = "updates";
        /// <summary>
        /// Written by the worker completion handlers and the start-up catch blocks. It sets the
        /// dialog result on Finish, chooses the last page's text, and decides whether Back reroutes
        /// to update selection.
        /// </summary>
        private bool _wizardSuccess;
        private string _updateDestinationDirectory;
        private string _installDestinationDirectory;

        /// <summary>
        /// True from the moment a worker is started until its completion handler runs, or until
        /// starting it fails. Cancel checks this flag, and so do the AfterPageDisplayed handlers,
        /// which leave navigation to the completion handler while it is set.
        /// </summary>
        private bool _isProcessingJob;
        private string _serialNumber;
        /// <summary>
        /// Set when the chosen update is a NewInstall. It sends the file to
        /// InstallDestinationDirectory, turns off extraction, switches the success text, and makes
        /// CanAutoRestart false.
        /// </summary>
        private bool _downloadingNewInstall;
        private string _productId;
        /// <summary>
        /// Null until the check completes; the worker result replaces it. Reads go through
        /// AvailableUpdates so that callers never see null.
        /// </summary>
        private ProductUpdateDescriptorList _availUpdates;
        /// <summary>
        /// Executable started after Application.Exit when the user keeps auto-restart checked and
        /// CanAutoRestart holds.
        /// </summary>
        private string _autoRestartLauncherExe;

        #region Public Properties
        public bool WizardSuccess
        {
            get { return _wizardSuccess; }
        }

        public string UpdateDestinationDirectory
        {
            get
            {
                if (_updateDestinationDirectory == null)
                {
                    _updateDestinationDirectory =
                        Utils.GetAppRootFolder() + Path.DirectorySeparatorChar + DEFAULT_APP_UPDATE_DIRECTORY;
                }
                return _updateDestinationDirectory;
            }
            set { _updateDestinationDirectory = value; }
        }

        /// <summary>
        /// Falls back to the current user's desktop when unset. Only NewInstall downloads are
        /// written here.
        /// </summary>
        public string InstallDestinationDirectory
        {
            get
            {
                if (_installDestinationDirectory == null)
                {
                    _installDestinationDirectory
                        = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                }
                return _installDestinationDirectory;
            }
            set
            {
                _installDestinationDirectory = value;
            }
        }

        protected string ProductId
        {
            get { return _productId; }
        }

        /// <summary>
        /// Creates and keeps an empty list when none exists, so Count can be read before any check
        /// has run or after a worker returned no list.
        /// </summary>
        public ProductUpdateDescriptorList AvailableUpdates
        {
            get
            {
                if (_availUpdates == null)
                {
                    _availUpdates = new ProductUpdateDescriptorList();
                }
                return _availUpdates;
            }
        }

        /// <summary>
        /// Last error from starting or running a worker. It is cleared each time a worker starts,
        /// and the last page shows its Message.
        /// </summary>
        protected System.Exception _wsException;

        protected string CurrentProductVersion
        {
            get
            {
                Assembly asm = Assembly.GetEntryAssembly();
                Version ver = asm.GetName().Version;
                return ver.ToString();
            }
        }

        private ProductUpdateDescriptor _selectedUpdateDescriptor;

        /// <summary>
        /// Always the last entry in WizardPages; with the page order set in InitializeComponent
        /// that is wizDnldCompletePage.
        /// </summary>
        protected WizardPage FinishedPage
        {
            get { return wizard1.WizardPages[wizard1.WizardPages.Count - 1]; }
        }

        public string AutoRestartLauncherExe
        {
            get { return _autoRestartLauncherExe; }
            set { _autoRestartLauncherExe = value; }
        }

        /// <summary>
        /// Needs a non-blank launcher path that exists on disk, and is false after a NewInstall
        /// download.
        /// </summary>
        private bool CanAutoRestart
        {
            get
            {
                return (AutoRestartLauncherExe != null && AutoRestartLauncherExe.Trim().Length > 0
                    && File.Exists(AutoRestartLauncherExe) && !_downloadingNewInstall);
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Stores the product id and serial number; both are later passed to the update-check
        /// worker and the download worker.
        /// </summary>
        public AppUpdateWizard(string productID, string serialNumber)
        {
            _productId = productID;
            _serialNumber = serialNumber;
            InitializeComponent();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Keeps only the last path segment of a name taken from server data, for example
        /// "dir/setup.exe" becomes "setup.exe". Empty, "." or ".." results throw, and the download
        /// page's catch block turns that into a failed download.
        /// </summary>
        private static string GetDownloadFileName(string name)
        {
            string fileName = Path.GetFileName(name);
            if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..")
            {
                throw new InvalidOperationException("The update server returned an invalid file name.");
            }
            return fileName;
        }
        #endregion

        #region Event Handlers
        #region General form controls
        private void AppUpdateWizard_Load(object sender, EventArgs e)
        {
            lblProductName.Text = string.Format("{0}\r\nversion {1}",
                Application.ProductName, CurrentProductVersion);
        }

        /// <summary>
        /// Closing from the title bar on any page but the last goes through the cancel logic, which
        /// can set e.Cancel and keep the form open. Closing from the last page, or for any other
        /// reason, goes ahead.
        /// </summary>
        private void AppUpdateWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && wizard1.SelectedPage != FinishedPage)
            {
                wizard1_CancelButtonClick(sender, e);
            }
        }

        /// <summary>
        /// Three outcomes. While a job runs the request is always refused. Otherwise the user
        /// confirms: Yes closes with Cancel, and No keeps the wizard open by clearing DialogResult
        /// and cancelling the event.
        /// </summary>
        private void wizard1_CancelButtonClick(object sender, CancelEventArgs e)
        {
            if (!_isProcessingJob)
            {
                if (MessageBoxProvider.Instance.Show(
                    String.Format("Are you sure you wish to cancel {0} at this time?", _wizardActionName),
                    "Cancel " + _wizardActionName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    this.DialogResult = DialogResult.None;
                    e.Cancel = true;
                }
            }
            else
            {
                this.DialogResult = DialogResult.None;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The dialog result is OK only when the last job succeeded. Auto-restart also needs a
        /// chosen update, the box checked and CanAutoRestart, so it is skipped when no update was
        /// selected.
        /// </summary>
        private void wizard1_FinishButtonClick(object sender, CancelEventArgs e)
        {
            this.DialogResult = WizardSuccess ? DialogResult.OK : DialogResult.Cancel;

            if (_selectedUpdateDescriptor != null && WizardSuccess && chkAutoRestart.Checked && CanAutoRestart)
            {
                Application.Exit();
                System.Diagnostics.Process.Start(AutoRestartLauncherExe);
            }
        }
        #endregion

        #region check for update wizard stuff
        /// <summary>
        /// Two reroutes. Back from the last page after a failure lands on update selection rather
        /// than the download page. Next from the server page with an empty list skips selection and
        /// download.
        /// </summary>
        private void wizard1_WizardPageChanging(object sender, WizardCancelPageChangeEventArgs e)
        {
            if (e.OldPage == wizDnldCompletePage && e.PageChangeSource == eWizardPageChangeSource.BackButton
                && !WizardSuccess)
            {
                e.NewPage = wizPageSelectUpdate;
                return;
            }

            if (e.OldPage == wizCallServer && e.PageChangeSource == eWizardPageChangeSource.NextButton
                && AvailableUpdates.Count == 0
                )
            {
                e.NewPage = wizDnldCompletePage;
                return;
            }
        }

        /// <summary>
        /// Next is disabled and pending messages are pumped so the page paints before the worker
        /// starts. If starting the worker throws, the error is recorded and _isProcessingJob is
        /// cleared, so AfterPageDisplayed moves on at once.
        /// </summary>
        private void wizCallServer_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            wizCallServer.NextButtonEnabled = eWizardButtonState.False;
            Application.DoEvents();
            try
            {
                #region reset form
                _wsException = null;
                pbarContact.ProgressType = eProgressItemType.Marquee;
                _isProcessingJob = true;
                #endregion

                AppUpdateWorker worker = new AppUpdateWorker();
                worker.RunWorkerCompleted
                    += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                // Asks for both product updates and hotfixes, using the configured proxy settings.
                worker.RunWorkerAsync(new AppUpdateWorkerParams(
                    ProductId, _serialNumber, CurrentProductVersion,
                    true, /* include product updates */
                    true/* include hotfixes */,
                    Program.AppSettings.ProxyServerOptions
                ));
            }
            catch (Exception ex)
            {
                pbarContact.ProgressType = eProgressItemType.Standard;
                _wizardSuccess = false;
                _wsException = ex;
                _isProcessingJob = false;
            }
        }

        /// <summary>
        /// This only advances when the job is already over, which happens when starting the worker
        /// failed; otherwise worker_RunWorkerCompleted navigates.
        /// </summary>
        private void wizCallServer_AfterPageDisplayed(object sender, WizardPageChangeEventArgs e)
        {
            if (!_isProcessingJob)
            {
                wizard1.NavigateNext();
            }
        }

        /// <summary>
        /// The fields are stored before NavigateNext so that WizardPageChanging sees the new update
        /// count, and so that the last page sees the result and any error.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pbarContact.ProgressType = eProgressItemType.Standard;
            AppUpdateWorkerResult result = (AppUpdateWorkerResult)e.Result;
            _wizardSuccess = result.Success;
            _wsException = result.Error;
            _availUpdates = result.AvailableUpdates;
            _isProcessingJob = false;
            wizard1.NavigateNext();
        }
        #endregion

        #region Select Update stuff
        /// <summary>
        /// Rebinds the list and clears the selection each time the page is shown, including after
        /// Back from a failed download. Next therefore stays disabled until the user picks again.
        /// </summary>
        private void wizPageSelectUpdate_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            ilbUpdates.DataSource = AvailableUpdates;
            ilbUpdates.SelectedIndex = -1;
            _selectedUpdateDescriptor = null;
        }

        /// <summary>
        /// Next is enabled only while the selected item is a ProductUpdateDescriptor; clearing the
        /// selection disables it.
        /// </summary>
        private void ilbUpdates_SelectedIndexChanged(object sender, EventArgs e)
        {
            _selectedUpdateDescriptor = ilbUpdates.SelectedItem as ProductUpdateDescriptor;
            if (_selectedUpdateDescriptor != null)
            {
                wizPageSelectUpdate.NextButtonEnabled = eWizardButtonState.True;
            }
            else
            {
                wizPageSelectUpdate.NextButtonEnabled = eWizardButtonState.False;
            }
        }
        #endregion

        #region Download stuff
        /// <summary>
        /// A NewInstall download keeps the part of DownloadUrl1 after its last '/'. For example
        /// ".../files/setup_3.0.exe" becomes "&lt;desktop&gt;\setup_3.0.exe" and is not extracted.
        /// Any other update type is saved as "update_&lt;ProductVersion&gt;.zip" in the updates
        /// folder, so version 3.0.1 gives "update_3.0.1.zip", which the worker is told to extract.
        /// </summary>
        private void wizDownloadingPage_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            wizDownloadingPage.NextButtonEnabled = eWizardButtonState.False;
            Application.DoEvents();
            try
            {
                #region reset form
                _wsException = null;
                pbarDownloading.ProgressType = eProgressItemType.Standard;
                pbarDownloading.Value = 0;
                _isProcessingJob = true;
                #endregion
                _downloadingNewInstall = _selectedUpdateDescriptor.UpdateType == ProductUpdateDescriptor.ProductUpdateType.NewInstall;

                UpdateDownloadWorker worker = new UpdateDownloadWorker();
                worker.WorkerReportsProgress = true;
                worker.RunWorkerCompleted
                    += new RunWorkerCompletedEventHandler(download_RunWorkerCompleted);
                worker.ProgressChanged
                    += new ProgressChangedEventHandler(download_ProgressChanged);
                string destFile = null;
                if (_downloadingNewInstall)
                {
                    destFile = InstallDestinationDirectory
                        + Path.DirectorySeparatorChar
                        + GetDownloadFileName(_selectedUpdateDescriptor.DownloadUrl1.Substring(
                            _selectedUpdateDescriptor.DownloadUrl1.LastIndexOf("/") + 1));

                }
                else
                {
                    destFile = UpdateDestinationDirectory + Path.DirectorySeparatorChar +
                        GetDownloadFileName("update_" + _selectedUpdateDescriptor.ProductVersion + ".zip");
                }

                UpdateDownloadWorkerParams dlParams = new UpdateDownloadWorkerParams(_selectedUpdateDescriptor, _serialNumber,
                    CurrentProductVersion, destFile, null);
                dlParams.ExtractFile = !_downloadingNewInstall;
                worker.RunWorkerAsync(dlParams);
            }
            catch (Exception ex)
            {
                _wizardSuccess = false;
                _wsException = ex;
                _isProcessingJob = false;
            }
        }

        private void download_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Re-invokes itself on the form's thread when raised elsewhere, because the progress
            // bar and label may only be touched there.
            if (InvokeRequired)
            {
                ProgressChangedEventHandler d = new ProgressChangedEventHandler(download_ProgressChanged);
                this.Invoke(d, new object[] { sender, e });
                return;
            }

            pbarDownloading.Value = e.ProgressPercentage;
            // The byte label changes only when the progress payload is a web download event. A
            // negative TotalBytesToReceive means the size is unknown, so only the received amount
            // is shown.
            if (e.UserState is System.Net.DownloadProgressChangedEventArgs)
            {
                System.Net.DownloadProgressChangedEventArgs dpcevent =
                    (System.Net.DownloadProgressChangedEventArgs)e.UserState;
                if (dpcevent.TotalBytesToReceive < 0)
                {
                    lblDownloadBytes.Text = string.Format("{0}",
                        Utils.FormatByteSize(dpcevent.BytesReceived, false));
                }
                else
                {
                    lblDownloadBytes.Text = string.Format("{0}/{1}",
                        Utils.FormatByteSize(dpcevent.BytesReceived, false),
                        Utils.FormatByteSize(dpcevent.TotalBytesToReceive, false));
                }
            }
        }

        /// <summary>
        /// The result is stored before navigating so that the last page can read it. Pumping
        /// messages and then sleeping for two seconds holds the page, with its final progress
        /// visible, before moving on; the UI does not respond during the sleep.
        /// </summary>
        private void download_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            UpdateDownloadWorkerResult result = (UpdateDownloadWorkerResult)e.Result;
            _wizardSuccess = result.Success;
            _wsException = result.Error;
            _isProcessingJob = false;
            Application.DoEvents();
            System.Threading.Thread.Sleep(2000);
            this.wizard1.NavigateNext();
        }

        /// <summary>
        /// Same rule as the server page: this advances here only if starting the download failed.
        /// </summary>
        private void wizDownloadingPage_AfterPageDisplayed(object sender, WizardPageChangeEventArgs e)
        {
            if (!_isProcessingJob)
            {
                wizard1.NavigateNext();
            }
        }
        #endregion

        #region Finish page
        /// <summary>
        /// Chooses one of three views: no updates (split into a connection problem or nothing
        /// newer), a successful download, or a failed download. Only the failed view keeps Back,
        /// for a retry through the selection page.
        /// </summary>
        private void wizDnldCompletePage_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            if (AvailableUpdates == null || AvailableUpdates.Count == 0)
            {
                if (_wsException != null)
                {
                    wizDnldCompletePage.PageTitle = "Problem Encountered.";
                    wizDnldCompletePage.PageDescription = "Please see the information below for more details.";
                    lblResultDescription.Text = "A problem occurred while attempting to connect to the update server.\r\n";
                    lblResultDescription.Text += _wsException.Message;
                    lblResultTitle.Text = "Problem Encountered";
                }
                else
                {
                    wizDnldCompletePage.PageTitle = "No updates available.";
                    wizDnldCompletePage.PageDescription = "Please see the information below for more details.";
                    lblResultDescription.Text = "No updates were found. You have the latest available version installed.";
                    lblResultTitle.Text = "No updates available";
                }
                wizDnldCompletePage.BackButtonEnabled = eWizardButtonState.False;
                wizDnldCompletePage.BackButtonVisible = eWizardButtonState.False;
                chkAutoRestart.Visible = false;
                return;
            }

            if (WizardSuccess)
            {
                wizDnldCompletePage.PageTitle = "Update Downloaded Successfully!";
                if (_downloadingNewInstall)
                {
                    wizDnldCompletePage.PageDescription = "Your new installation was successfully downloaded and ready for installation.\r\n" +
                        "Please see the information below for more details.";
                    lblResultDescription.Text = "The new installation file has been downloaded to your desktop. " +
                        "Please close this application, run the installation file from your desktop, and follow any instructions " +
                        "you are presented with.\r\n\r\n" +
                        "Note: You may need to uninstall any previous versions before installing the new version. Your data files and " +
                        "settings will not be removed during installation, and will still be available with the new installation.";
                }
                else
                {
                    wizDnldCompletePage.PageDescription = "Your update was successfully downloaded and is ready for installation.\r\n" +
                        "Please see the information below for more details.";
                    lblResultDescription.Text = "The application will be updated the next time you start the application.";
                }
                lblResultTitle.Text = "Successful Download!";
                wizDnldCompletePage.BackButtonEnabled = eWizardButtonState.False;
                wizDnldCompletePage.BackButtonVisible = eWizardButtonState.False;

                chkAutoRestart.Visible = CanAutoRestart;
            }
            else
            {
                wizDnldCompletePage.PageTitle = "Download Problem.";
                wizDnldCompletePage.PageDescription = "Problems were encountered during the download of your update.\r\n" +
                    "Please see the information below for more details.";
                lblResultTitle.Text = "Download of the update failed.";
                if (_wsException != null)
                {
                    // A ZipException from extraction puts a corrupted-file note before the
                    // exception message.
                    lblResultDescription.Text = string.Empty;
                    if (_wsException is ZipException)
                    {
                        lblResultDescription.Text = "The downloaded file may be corrupted.\r\n";
                    }
                    lblResultDescription.Text +=
                        _wsException.Message + "\r\n\r\n";
                }
                lblResultDescription.Text +=
                    "Please click the back button to re-attempt the download.";
                /* Back button leads to the update selection page for another attempt */
                wizDnldCompletePage.BackButtonEnabled = eWizardButtonState.True;
                wizDnldCompletePage.BackButtonVisible = eWizardButtonState.True;

                chkAutoRestart.Visible = false;
            }
        }
        #endregion


        #endregion
    }
}
