using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using AllaRia.Activation;
using AllaRia.Core;

namespace DALNORA.Activation
{
    /// <summary>
    /// Collects the registration data, sends it to the activation server through ActivationWorker
    /// and shows the server's answer. ActivationSuccess is true only when the server activated
    /// this machine; there is no other way through the wizard.
    /// </summary>
    public partial class ActivationWizard : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Fills the cancel prompt, giving "Are you sure you wish to cancel activation at this
        /// time?".
        /// </summary>
        private const string _wizardActionName = "activation";
        private ClientActivation _activator;
        private string _productId;
        /// <summary>
        /// Cleared at the start of every server call and set only from the worker's result. Finish
        /// maps it to DialogResult.OK.
        /// </summary>
        private bool _activationSuccess;
        /// <summary>
        /// True from just before the worker is started until its completion handler runs. While
        /// true, cancel is refused and AfterPageDisplayed leaves navigation to the completion
        /// handler.
        /// </summary>
        private bool _isProcessingJob;
        /// <summary>
        /// Null while a call runs. Afterwards it holds the worker's result, or, when the call could
        /// not be started, a result with only Error set.
        /// </summary>
        private ActivationWorkerResult _result;

        #region Public Properties
        public bool ActivationSuccess
        {
            get { return _activationSuccess; }
        }

        protected WizardPage FinishedPage
        {
            // The result page must stay last in WizardPages.
            get { return wizard1.WizardPages[wizard1.WizardPages.Count - 1]; }
        }
        #endregion

        #region Constructors
        public ActivationWizard(ClientActivation activator, string productID)
        {
            _activator = activator;
            _productId = productID;
            InitializeComponent();
        }
        #endregion

        #region Event Handlers
        #region General form controls
        private void ActivationWizard_Load(object sender, EventArgs e)
        {
            // Two lines: the product name, then "version " and the entry assembly's four-part
            // version.
            lblProductName.Text = string.Format("{0}\r\nversion {1}",
                Application.ProductName, Assembly.GetEntryAssembly().GetName().Version);
            // A re-activation starts from the data of the stored activation.
            txtSerial.Text = _activator.ApplicationSerialNumber;
            // WorkingLicense is read without a null check, so the activator must hold one before
            // the form loads.
            txtCompany.Text = _activator.WorkingLicense.CompanyName;
            txtUser.Text = _activator.WorkingLicense.ContactName;
        }

        private void ActivationWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user's close before the result page is routed through the cancel prompt.
            // FormClosingEventArgs is a CancelEventArgs, so the handler's e.Cancel also keeps the
            // form open. On the result page the form closes without asking.
            if (e.CloseReason == CloseReason.UserClosing && wizard1.SelectedPage != FinishedPage)
            {
                wizard1_CancelButtonClick(sender, e);
            }
        }

        private void wizard1_CancelButtonClick(object sender, CancelEventArgs e)
        {
            if (!_isProcessingJob)
            {
                if (MessageBoxProvider.Instance.Show(
                    String.Format("Are you sure you wish to cancel {0} at this time?", _wizardActionName),
                    "Cancel " + _wizardActionName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Tells the caller that the machine was not activated.
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    // None keeps the dialog open. e.Cancel stops the wizard's cancel, or the form
                    // close when called from FormClosing.
                    this.DialogResult = DialogResult.None;
                    e.Cancel = true;
                }
            }
            else
            {
                // Cancel is refused while the server call is running.
                this.DialogResult = DialogResult.None;
                e.Cancel = true;
            }
        }

        private void wizard1_FinishButtonClick(object sender, CancelEventArgs e)
        {
            // Finishing after a failed attempt still reports Cancel, so OK always means a
            // successful activation.
            this.DialogResult = ActivationSuccess ? DialogResult.OK : DialogResult.Cancel;
        }

        private void wizard1_WizardPageChanging(object sender, WizardCancelPageChangeEventArgs e)
        {
            // Back after a failed attempt returns to the registration page; landing on the server
            // page would send the same request again at once.
            if (e.OldPage == wizCompletePage && e.PageChangeSource == eWizardPageChangeSource.BackButton)
            {
                e.NewPage = wizInfoPage;
            }
        }
        #endregion

        #region Registration page
        private void wizInfoPage_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            UpdateInfoPage();
        }

        private void info_Changed(object sender, EventArgs e)
        {
            UpdateInfoPage();
        }

        private void UpdateInfoPage()
        {
            // A trial is requested from the server with the trial product id and serial number.
            txtSerial.Enabled = !chkTrial.Checked;
            // Whitespace-only counts as blank, matching the Trim applied when the request is
            // built.
            wizInfoPage.NextButtonEnabled = (chkTrial.Checked || txtSerial.Text.Trim().Length > 0)
                ? eWizardButtonState.True : eWizardButtonState.False;
        }

        private void lnkBuy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Program.APPLICATION_WEB_INFO_URL);
            }
            catch (Exception ex)
            {
                MessageBoxProvider.Instance.Show(this, ex.Message, "Activation", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Call server
        private void wizCallServer_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            // Next stays off while the call runs. DoEvents lets the page and the disabled button
            // paint before the request is sent, and also lets any queued input run at this point.
            wizCallServer.NextButtonEnabled = eWizardButtonState.False;
            Application.DoEvents();
            try
            {
                // Reset so a retry after Back never shows the previous attempt's outcome.
                _result = null;
                _activationSuccess = false;
                pbarContact.ProgressType = eProgressItemType.Marquee;
                // Must be set before RunWorkerAsync so that AfterPageDisplayed sees a running job
                // and does not navigate. The catch clears it again if the start fails.
                _isProcessingJob = true;

                ActivationRequestMessage request = new ActivationRequestMessage();
                // A trial sends the trial product id and serial from Program in place of this
                // product and the typed serial.
                request.ProductId = chkTrial.Checked ? Program.PRODUCT_TRIAL_IDENTIFIER : _productId;
                request.ApplicationSerialNumber = chkTrial.Checked ? Program.TRIAL_SERIAL_KEY : txtSerial.Text.Trim();
                request.CompanyName = txtCompany.Text.Trim();
                request.UserName = txtUser.Text.Trim();

                ActivationWorker worker = new ActivationWorker();
                // As with BackgroundWorker, completion is raised on the thread that started the
                // worker when it has a WinForms context, so the handler can touch the controls.
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                worker.RunWorkerAsync(new ActivationWorkerParams(_activator, request));
            }
            catch (Exception ex)
            {
                // A failure before the worker starts becomes a result carrying only Error, which
                // makes the result page show the contact-server message. Clearing the flag lets
                // AfterPageDisplayed move on by itself.
                pbarContact.ProgressType = eProgressItemType.Standard;
                _result = new ActivationWorkerResult();
                _result.Error = ex;
                _isProcessingJob = false;
            }
        }

        private void wizCallServer_AfterPageDisplayed(object sender, WizardPageChangeEventArgs e)
        {
            // Only when the worker never started; otherwise the completion handler moves on.
            if (!_isProcessingJob)
            {
                wizard1.NavigateNext();
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pbarContact.ProgressType = eProgressItemType.Standard;
            // The worker has to return its outcome, failures included, as an
            // ActivationWorkerResult. Reading e.Result when e.Error is set throws.
            _result = (ActivationWorkerResult)e.Result;
            _activationSuccess = _result.Success;
            _isProcessingJob = false;
            // The result and flags are stored before navigating, because the result page's
            // BeforePageDisplayed reads them.
            wizard1.NavigateNext();
        }
        #endregion

        #region Finish page
        private void wizCompletePage_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            // Null when there is no result or no server response, for example when the call never
            // started.
            string serverMessage = (_result != null && _result.Response != null) ? _result.Response.Message : null;
            if (ActivationSuccess)
            {
                wizCompletePage.PageTitle = "Activation Successful!";
                wizCompletePage.PageDescription = "Your application has been activated. Click Finish to continue.";
                lblResultTitle.Text = "Activated";
                lblResultDescription.Text = serverMessage;
                licenseInfoControl1.License = _activator.WorkingLicense;
                licenseInfoControl1.Visible = true;
                // Back is hidden after success, so no second request can be sent from this wizard.
                wizCompletePage.BackButtonEnabled = eWizardButtonState.False;
                wizCompletePage.BackButtonVisible = eWizardButtonState.False;
            }
            else
            {
                wizCompletePage.PageTitle = "Activation Failed.";
                wizCompletePage.PageDescription = "Please see the information below for more details.";
                lblResultTitle.Text = "The application was not activated.";
                // Priority: a transport or startup error first, then a non-blank server message,
                // then the generic text.
                if (_result != null && _result.Error != null)
                {
                    lblResultDescription.Text = "A problem occurred while attempting to contact the activation server.\r\n"
                        + _result.Error.Message;
                }
                else if (serverMessage != null && serverMessage.Trim().Length > 0)
                {
                    lblResultDescription.Text = serverMessage;
                }
                else
                {
                    lblResultDescription.Text = "The activation server did not activate this application.";
                }
                // Appended in every failure case, since Back leads to the registration page.
                lblResultDescription.Text += "\r\n\r\nPlease click the back button to check your information and try again.";
                licenseInfoControl1.Visible = false;
                wizCompletePage.BackButtonEnabled = eWizardButtonState.True;
                wizCompletePage.BackButtonVisible = eWizardButtonState.True;
            }
        }
        #endregion
        #endregion
    }
}
