/*
 * Drives activation on the client: it loads a saved activation response from an encrypted file
 * when constructed, asks the activation web service for a new one on demand, and keeps the answer
 * on disk. PerformActivation runs the steps in order: OnBeginActivation moves the current file to
 * a backup, OnMakeActivationRequest calls the service, OnHandleActivationResponse writes and
 * reloads the file, and OnEndActivation restores the backup if no new file was written.
 * IsActivated scores the signature stored in the loaded response against one computed for this
 * machine.
 */
using System;
using System.Windows.Forms;
using AllaRia.Core;
using System.IO;
using AllaRia.WebServices;
using AllaRia.Core.Security;

namespace AllaRia.Activation {
    public class ClientActivation {

        private Control _parentWindow;
        private ProxyServerInfo _proxyServer;

        public Control ParentWindow {
            get { return _parentWindow; }
            set { _parentWindow = value; }
        }
        public ProxyServerInfo ProxyServer {
            get { return _proxyServer; }
            set { _proxyServer = value; }
        }

        public const string ACTIVATION_FILE_EXT = ".dfact";

        [NonSerialized]
        private string _userDataPath = null;

        /// <summary>
        /// Falls back to the WinForms per-user application data folder when the constructor got no
        /// path; the fallback is not cached and is read again on each call.
        /// </summary>
        public string UserDataPath {
            get {
                if (_userDataPath == null)
                    return System.Windows.Forms.Application.UserAppDataPath;
                return _userDataPath;
            }
        }

        private string _filename = null;
        /// <summary>
        /// Built once from the data path plus the executable's name with ACTIVATION_FILE_EXT in
        /// place of its extension, e.g. App.exe gives App.dfact in that folder; a null or blank
        /// value set later is rebuilt the same way.
        /// </summary>
        public string ActivationFilename {
            get {
                if (_filename == null || _filename.Trim().Length == 0)
                    _filename = UserDataPath + string.Format("{0}{1}", Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath) + ACTIVATION_FILE_EXT);
                return _filename;
            }
            set { _filename = value; }
        }

        private string _wsUrl = null;
        public string WebServiceUrl {
            get { return _wsUrl; }
            set { _wsUrl = value; }
        }
        
        /// <summary>
        /// The backup sits next to the activation file with .tmp appended, e.g. App.dfact.tmp, and
        /// holds the old activation while a new one is requested.
        /// </summary>
        public string ActivationBackupFilename {
            get {
                return this.ActivationFilename + ".tmp";
            }
        }

        /// <summary>
        /// With the default of 1, one match out of the three signature checks (product key, any
        /// drive serial, any MAC address) is enough; a value of 3 would require all three.
        /// </summary>
        private int _minActivationSimilarity = 1;

        protected int MinimumActivationSimilarity {
            get { return _minActivationSimilarity; }
            set { _minActivationSimilarity = value; }
        }

        /// <summary>
        /// False when no response is loaded; otherwise, e.g., a changed product key and MAC but one
        /// shared drive serial scores 1, which passes the default threshold of 1.
        /// </summary>
        public bool IsActivated {
            get {
                if (this.OriginalActivationResponse == null)
                    return false;
                int similarity = this.OriginalActivationResponse.Signature.GetSimilarityIndex(this.CurrentSignature);
                return similarity >= this.MinimumActivationSimilarity;
            }
        }
        private ActivationResponseMessage _origActivationResponse = null;
        protected ActivationResponseMessage OriginalActivationResponse {
            get { return _origActivationResponse; }
        }

        /// <summary>
        /// Computed once per instance on first use and reused, so hardware changes after that are
        /// not seen until a new ClientActivation is created.
        /// </summary>
        private MachineSignature _currentSignature = null;
        protected MachineSignature CurrentSignature {
            get {
                if (_currentSignature == null)
                    _currentSignature = MachineSignature.Calculate();
                return _currentSignature;
            }
        }

        public string ApplicationSerialNumber {
            get {
                if (this.OriginalActivationResponse != null)
                    return this.OriginalActivationResponse.ApplicationSerialNumber;
                return string.Empty;
            }
        }

        public AppLicense WorkingLicense {
            get {
                if (this.OriginalActivationResponse == null || this.OriginalActivationResponse.WorkingLicense == null)
                    return AppLicense.UnLicensed;
                return this.OriginalActivationResponse.WorkingLicense;
            }
        }

        public ClientActivation()
            : this(null) {
        }

        /// <summary>
        /// The path is stored before the load because ActivationFilename depends on it; after this
        /// call IsActivated and WorkingLicense reflect the saved file.
        /// </summary>
        public ClientActivation(string userDataPath) {
            _userDataPath = userDataPath;
            LoadCurrentActivation();
        }

        /// <summary>
        /// Keeps the decrypted message only if it is an ActivationResponseMessage with both a
        /// signature and a license. A missing file, another message type, a missing field or any
        /// logged exception all end in SetInvalid, so a response failing these checks is not left
        /// loaded.
        /// </summary>
        protected void LoadCurrentActivation() {
            try {
                if (File.Exists(ActivationFilename)) {
                    string encrypted = null;
                    using (StreamReader sr = new StreamReader(ActivationFilename)) {
                        encrypted = sr.ReadToEnd();
                    }
                    EncryptedMessage m = EncryptedMessage.CreateFromEncryptedText(encrypted);
                    if (m is ActivationResponseMessage) {
                        _origActivationResponse = (ActivationResponseMessage)m;
                        if (_origActivationResponse.Signature != null && _origActivationResponse.WorkingLicense != null) {
                            // success
                            return;
                        }
                    }
                }
            } catch (Exception ex) {
                Core.AppServices.LogService.Instance.Write(ex);
            }

            // in case anything went wrong...

            SetInvalid();
        }
        protected void SetInvalid() {
            _origActivationResponse = null;
        }
        
        public bool PerformActivation(string productID, bool autoClose) {
            return PerformActivation(productID, autoClose, false);
        }

        /// <summary>
        /// Returns false without contacting the server if the file cannot be moved aside; otherwise
        /// OnEndActivation runs in finally, so a failed request leaves the old file in place.
        /// Exceptions from the request or its handling are logged and reported as false, with a
        /// message box unless silent.
        /// </summary>
        public virtual bool PerformActivation(string productID, bool autoClose, bool silent) {
            bool success = OnBeginActivation(silent);
            if (!success)
                return false;

            try {
                ActivationRequestMessage request = new ActivationRequestMessage();
                request.ProductId = productID;
                ActivationResponseMessage response = OnMakeActivationRequest(request, silent);
                success = OnHandleActivationResponse(response, silent);
            } catch (Exception ex) {
                Core.AppServices.LogService.Instance.Write(ex);
                success = false;
                if (!silent) {
                    OnDisplayMessage(ex.Message, "Activation", MessageBoxIcon.Error);
                }
            }
            finally {
                OnEndActivation();
            }
            return success;
        }
        protected void OnDisplayMessage(string text, string title) {
            OnDisplayMessage(text, title, MessageBoxIcon.Information);
        }
        protected virtual void OnDisplayMessage(string text, string title, MessageBoxIcon icons) {
            MessageBoxProvider.Instance.Show(ParentWindow, text, title, MessageBoxButtons.OK, icons);
        }
        /// <summary>
        /// Deletes any stale backup first so the move has a free target, then moves the current
        /// file to the backup name; any IO or permission error yields false.
        /// </summary>
        protected virtual bool OnBeginActivation(bool silent) {
            try {
                if (File.Exists(this.ActivationBackupFilename))
                    File.Delete(this.ActivationBackupFilename);
                if (File.Exists(this.ActivationFilename))
                    File.Move(this.ActivationFilename, this.ActivationBackupFilename);
                return true;
            } catch (Exception) {
                if (!silent) {
                    OnDisplayMessage("You must have read/write permissions to the application root directory. Please check your permissions and try again.", "Check Permissions", MessageBoxIcon.Error);
                }
            }
            return false;
        }
        /// <summary>
        /// If handling wrote no new file, the backup goes back under the original name; any backup
        /// still left is then deleted, so a saved activation replaces the old file.
        /// </summary>
        protected virtual void OnEndActivation() {
            if (!File.Exists(this.ActivationFilename) && File.Exists(this.ActivationBackupFilename)) {
                File.Move(this.ActivationBackupFilename, this.ActivationFilename);
            }
            if (File.Exists(this.ActivationBackupFilename))
                File.Delete(this.ActivationBackupFilename);
        }
        /// <summary>
        /// Always assigns WebServiceUrl to the proxy and stamps a freshly computed signature into
        /// the request before encrypting it. An empty reply, or one that decrypts to anything but
        /// an ActivationResponseMessage, throws, and PerformActivation logs that and reports false.
        /// </summary>
        public virtual ActivationResponseMessage OnMakeActivationRequest(ActivationRequestMessage request, bool silent) {
            DFWebService.Activation ws = new DFWebService.Activation();
            ws.Url = WebServiceUrl;

            if (this.ProxyServer != null && this.ProxyServer.Enabled)
                ws.Proxy = this.ProxyServer.Create();

            request.Signature = MachineSignature.Calculate();

            string responseText = ws.Activate(request.ToEncryptedText());

            if (responseText == null || responseText.Trim().Length == 0) {
                throw new Exception("Invalid activation server response. Please try again.");
            }

            EncryptedMessage response = EncryptedMessage.CreateFromEncryptedText(responseText);

            if (!(response is ActivationResponseMessage)) {
                throw new Exception("Invalid activation server response. Please try again.");
            }

            return ((ActivationResponseMessage)response);
        }

        /// <summary>
        /// Failure results only show the server message; any other result is written to disk and
        /// reloaded, so success still depends on IsActivated and a saved response whose signature
        /// does not match this machine returns false.
        /// </summary>
        public virtual bool OnHandleActivationResponse(ActivationResponseMessage response, bool silent) {

            bool success = false;
            if (response.Result == ActivationResponseMessage.ResultType.FailedActivation ||
                response.Result == ActivationResponseMessage.ResultType.Error || 
                response.Result == ActivationResponseMessage.ResultType.Unknown) {
                if (!silent) {
                    OnDisplayMessage(response.Message, "Activation Failed", MessageBoxIcon.Error);
                }
            } else {
                // Save the data to disk
                using (StreamWriter sw = new StreamWriter(ActivationFilename)) {
                    sw.Write(response.ToEncryptedText());
                }

                LoadCurrentActivation();
                success = IsActivated;
                if (!silent) {
                    OnDisplayMessage(response.Message, "Activation Success");
                }
            }
            return success;
        }
    }
}
