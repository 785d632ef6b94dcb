/*
 * Lets the user pick a UDDI registry server, enter search criteria, run the search on a background
 * UDDISearchWorker and choose one of the matching services. The Search button builds
 * UDDISearchParams from the text boxes and check boxes, then starts the worker. Worker events
 * append matches, advance a count label and drive the progress bar. The match and progress
 * handlers re-invoke themselves on the UI thread. The fields _isSearching, _currentWorker and the
 * two counters tie these handlers together, and UpdateControls recomputes button states from them
 * plus the current selections. Callers read SelectedServiceMatch after the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using AllaRia.Core;
using AllaRia.Core.Controls;
using AllaRia.WebServices.Properties;

namespace AllaRia.WebServices.UDDI
{
    /// <summary>
    /// Dialog form allowing users to search a UDDI registry to locate WSDL documents
    /// for the lookup of remote Web Services.
    /// </summary>
    public class UDDISearchForm : Form
    {
        private IContainer components;
        private ImageListbox ilbServers;
        private Label label1;
        private Button btnSearch;
        private Button btnCancel;
        private Button btnSelect;
        private GroupBox groupBox1;
        private TextBox txtBusiness;
        private Label label2;
        private TextBox txtWebService;
        private Label label3;
        private ImageListbox ilbMatches;
        private Label lblServiceMatch;
        private CheckBox chkCaseSensitive;
        private CheckBox chkExactMatch;
        private ProgressBar progressBar1;
        private Button btnStop;
        private TextBox txtTModel;
        private Label label4;
        private Button btnManage;
        private CheckBox chkSort;

        /// <summary>
        /// Created on first read by the RegisteredLocations getter, so it is null only until that
        /// getter runs.
        /// </summary>
        private UDDIRegistryList _registry;

        /// <summary>
        /// Set and cleared only by EnableForSearch. It gates the Search and Stop buttons, label
        /// rewriting in UpdateControls, and the stop prompt when closing.
        /// </summary>
        private bool _isSearching;
        /// <summary>
        /// Assigned when a search starts and cleared in the completion handler. Stop and Close can
        /// only cancel a search while this is non-null.
        /// </summary>
        private UDDISearchWorker _currentWorker;
        /// <summary>
        /// Denominator of the progress label. It stays 0 until the worker raises
        /// ServiceListAvailable.
        /// </summary>
        private int _totalNumResults;
        /// <summary>
        /// Counts both listed and invalid matches, so it can reach _totalNumResults even when some
        /// matches are not shown.
        /// </summary>
        private int _currentResCount;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer added no components that need disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.btnCancel = new Button();
            this.btnSelect = new Button();
            this.groupBox1 = new GroupBox();
            this.txtTModel = new TextBox();
            this.label4 = new Label();
            this.chkCaseSensitive = new CheckBox();
            this.chkExactMatch = new CheckBox();
            this.txtWebService = new TextBox();
            this.label3 = new Label();
            this.txtBusiness = new TextBox();
            this.label2 = new Label();
            this.btnStop = new Button();
            this.btnSearch = new Button();
            this.lblServiceMatch = new Label();
            this.progressBar1 = new ProgressBar();
            this.ilbMatches = new ImageListbox();
            this.ilbServers = new ImageListbox();
            this.btnManage = new Button();
            this.chkSort = new CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(158, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "UDDI Registry Server Locations";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(496, 457);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSelect.Location = new Point(355, 457);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(135, 23);
            this.btnSelect.TabIndex = 10;
            this.btnSelect.Text = "Select";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.chkSort);
            this.groupBox1.Controls.Add(this.txtTModel);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.chkCaseSensitive);
            this.groupBox1.Controls.Add(this.chkExactMatch);
            this.groupBox1.Controls.Add(this.txtWebService);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtBusiness);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new Point(355, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(216, 176);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Search Options";
            // 
            // txtTModel
            // 
            this.txtTModel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtTModel.Location = new Point(10, 111);
            this.txtTModel.MaxLength = 512;
            this.txtTModel.MinimumSize = new Size(200, 4);
            this.txtTModel.Name = "txtTModel";
            this.txtTModel.Size = new Size(200, 20);
            this.txtTModel.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(7, 97);
            this.label4.Name = "label4";
            this.label4.Size = new Size(74, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "TModel Name";
            // 
            // chkCaseSensitive
            // 
            this.chkCaseSensitive.AutoSize = true;
            this.chkCaseSensitive.BackColor = Color.Transparent;
            this.chkCaseSensitive.Location = new Point(12, 155);
            this.chkCaseSensitive.Name = "chkCaseSensitive";
            this.chkCaseSensitive.Size = new Size(96, 17);
            this.chkCaseSensitive.TabIndex = 6;
            this.chkCaseSensitive.Text = "Case Sensitive";
            this.chkCaseSensitive.UseVisualStyleBackColor = false;
            // 
            // chkExactMatch
            // 
            this.chkExactMatch.AutoSize = true;
            this.chkExactMatch.BackColor = Color.Transparent;
            this.chkExactMatch.Location = new Point(12, 138);
            this.chkExactMatch.Name = "chkExactMatch";
            this.chkExactMatch.Size = new Size(86, 17);
            this.chkExactMatch.TabIndex = 5;
            this.chkExactMatch.Text = "Exact Match";
            this.chkExactMatch.UseVisualStyleBackColor = false;
            // 
            // txtWebService
            // 
            this.txtWebService.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtWebService.Location = new Point(10, 34);
            this.txtWebService.MaxLength = 512;
            this.txtWebService.MinimumSize = new Size(200, 4);
            this.txtWebService.Name = "txtWebService";
            this.txtWebService.Size = new Size(200, 20);
            this.txtWebService.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(7, 20);
            this.label3.Name = "label3";
            this.label3.Size = new Size(118, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Web Service Keywords";
            // 
            // txtBusiness
            // 
            this.txtBusiness.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtBusiness.Location = new Point(10, 72);
            this.txtBusiness.MaxLength = 512;
            this.txtBusiness.MinimumSize = new Size(200, 4);
            this.txtBusiness.Name = "txtBusiness";
            this.txtBusiness.Size = new Size(200, 20);
            this.txtBusiness.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(7, 58);
            this.label2.Name = "label2";
            this.label2.Size = new Size(122, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Business Provider Name";
            // 
            // btnStop
            // 
            this.btnStop.Enabled = false;
            this.btnStop.Image = Resources.Stop16;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(424, 198);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(56, 24);
            this.btnStop.TabIndex = 8;
            this.btnStop.Text = "Stop";
            this.btnStop.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Image = Resources.Magnifier16;
            this.btnSearch.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSearch.Location = new Point(355, 198);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(63, 24);
            this.btnSearch.TabIndex = 7;
            this.btnSearch.Text = "Search";
            this.btnSearch.TextAlign = ContentAlignment.MiddleRight;
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // lblServiceMatch
            // 
            this.lblServiceMatch.AutoSize = true;
            this.lblServiceMatch.Location = new Point(9, 236);
            this.lblServiceMatch.Name = "lblServiceMatch";
            this.lblServiceMatch.Size = new Size(95, 13);
            this.lblServiceMatch.TabIndex = 7;
            this.lblServiceMatch.Text = "Matching Services";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(195, 236);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(376, 13);
            this.progressBar1.TabIndex = 8;
            this.progressBar1.Visible = false;
            // 
            // ilbMatches
            // 
            this.ilbMatches.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ilbMatches.DescriptionFont = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ilbMatches.DrawMode = DrawMode.OwnerDrawVariable;
            this.ilbMatches.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.ilbMatches.FormattingEnabled = true;
            this.ilbMatches.ImageAlignment = ImageListbox.ItemImageAlign.Middle;
            this.ilbMatches.ImageMargin = new Padding(1, 0, 0, 0);
            this.ilbMatches.Images = null;
            this.ilbMatches.Location = new Point(12, 252);
            this.ilbMatches.Name = "ilbMatches";
            this.ilbMatches.OffsetDescription = new Size(0, -3);
            this.ilbMatches.OffsetImage = new Size(0, 0);
            this.ilbMatches.OffsetTitle = new Size(0, 0);
            this.ilbMatches.Size = new Size(559, 199);
            this.ilbMatches.TabIndex = 9;
            this.ilbMatches.TextMargin = new Padding(2, 4, 0, 0);
            this.ilbMatches.TitleSeparator = "\r\n";
            this.ilbMatches.ToolTip = null;
            this.ilbMatches.SelectedIndexChanged += new EventHandler(this.ilbMatches_SelectedIndexChanged);
            // 
            // ilbServers
            // 
            this.ilbServers.DescriptionFont = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ilbServers.DrawMode = DrawMode.OwnerDrawVariable;
            this.ilbServers.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.ilbServers.FormattingEnabled = true;
            this.ilbServers.ImageAlignment = ImageListbox.ItemImageAlign.Middle;
            this.ilbServers.ImageMargin = new Padding(1, 0, 6, 0);
            this.ilbServers.Images = null;
            this.ilbServers.Location = new Point(12, 32);
            this.ilbServers.Name = "ilbServers";
            this.ilbServers.OffsetDescription = new Size(0, -3);
            this.ilbServers.OffsetImage = new Size(0, 0);
            this.ilbServers.OffsetTitle = new Size(0, 0);
            this.ilbServers.Size = new Size(336, 160);
            this.ilbServers.TabIndex = 0;
            this.ilbServers.TextMargin = new Padding(2, 4, 0, 0);
            this.ilbServers.TitleSeparator = "\r\n";
            this.ilbServers.ToolTip = null;
            this.ilbServers.SelectedIndexChanged += new EventHandler(this.ilbServers_SelectedIndexChanged);
            // 
            // btnManage
            // 
            this.btnManage.Image = Resources.uddi_Manage16;
            this.btnManage.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnManage.Location = new Point(12, 198);
            this.btnManage.Name = "btnManage";
            this.btnManage.Size = new Size(169, 24);
            this.btnManage.TabIndex = 1;
            this.btnManage.Text = "Manage Server Locations...";
            this.btnManage.TextAlign = ContentAlignment.MiddleRight;
            this.btnManage.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnManage.UseVisualStyleBackColor = true;
            this.btnManage.Click += new EventHandler(this.btnManage_Click);
            // 
            // chkSort
            // 
            this.chkSort.AutoSize = true;
            this.chkSort.BackColor = Color.Transparent;
            this.chkSort.Location = new Point(127, 138);
            this.chkSort.Name = "chkSort";
            this.chkSort.Size = new Size(83, 17);
            this.chkSort.TabIndex = 8;
            this.chkSort.Text = "Sort Results";
            this.chkSort.UseVisualStyleBackColor = false;
            // 
            // UDDISearchForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(583, 484);
            this.Controls.Add(this.btnManage);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.lblServiceMatch);
            this.Controls.Add(this.ilbMatches);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.ilbServers);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UDDISearchForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "UDDI Search";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Creates a new UDDI search form and initialises all GUI components.
        /// </summary>
        public UDDISearchForm()
        {
            InitializeComponent();
            // Sorting is on by default. The box is read at the start of each search, so changing
            // it mid-search has no effect until the next one.
            chkSort.Checked = true;
        }

        /// <summary>
        /// Gets or sets the name of the action performed when selecting a result.
        /// </summary>
        /// <remarks>
        /// This defaults to "Select" but can be changed to another name if this dialog
        /// wishes to be used for a different purpose, such as downloading the WSDL file.
        /// </remarks>
        public string ActionName
        {
            // The Select button's caption doubles as the action name, so renaming the action
            // relabels the button directly.
            get { return btnSelect.Text; }
            set { btnSelect.Text = value; }
        }

        /// <summary>
        /// Gets or sets the list of registered UDDI servers.
        /// </summary>
        public UDDIRegistryList RegisteredLocations
        {
            get
            {
                // Creates the list lazily, so callers that never assign one still get a bindable
                // list.
                if (_registry == null)
                    _registry = new UDDIRegistryList(true);
                return _registry;
            }
            set
            {
                _registry = value;
                // Clearing DataSource first forces the list box to rebind even when the same list
                // instance is assigned again. Because the next line reads through the getter,
                // assigning null binds a fresh list.
                ilbServers.DataSource = null;
                ilbServers.DataSource = RegisteredLocations;
            }
        }

        /// <summary>
        /// Gets the currently selected service match.
        /// </summary>
        /// <value>Selected <see cref="UDDIMatchingService"/> record, or <c>null</c>
        /// if no match found or selection is of an invalid type.</value>
        /// <seealso cref="UDDINullMatchingService"/>
        /// <seealso cref="UDDIMatchError"/>
        public UDDIMatchingService SelectedServiceMatch
        {
            get
            {
                // Any selected item that is not a UDDIMatchingService, such as an error entry,
                // yields null rather than an invalid cast.
                return (ilbMatches.SelectedItem != null &&
                    ilbMatches.SelectedItem is UDDIMatchingService) ?
                    (UDDIMatchingService)ilbMatches.SelectedItem : null;
            }
        }

        /// <summary>
        /// Updates Enabled status of all child controls on the form.
        /// </summary>
        public void UpdateControls()
        {
            bool serverSelected = ilbServers.SelectedIndex >= 0;
            btnSearch.Enabled = serverSelected && !_isSearching;
            btnStop.Enabled = _isSearching;

            // Select is enabled only for a real match whose WSDL URL is non-empty. The null
            // placeholder is excluded before the cast on the next line.
            bool matchedWSDL = ilbMatches.SelectedIndex >= 0 &&
                !(ilbMatches.SelectedItem is UDDINullMatchingService);
            if (matchedWSDL) matchedWSDL = !string.IsNullOrEmpty(
                ((UDDIMatchingService)ilbMatches.SelectedItem).WSDLUrl);
            btnSelect.Enabled = matchedWSDL;

            // The label is rewritten only when idle, so the "Processing Match" text shown during a
            // search is not overwritten. For example, 12 listed matches give "12 Matching
            // Services", while a lone placeholder gives plain "Matching Services".
            if (!_isSearching)
            {
                if (ilbMatches.Items.Count > 0 &&
                    !(ilbMatches.Items[0] is UDDINullMatchingService))
                {
                    lblServiceMatch.Text = string.Format(
                        "{0} Matching Services", ilbMatches.Items.Count);
                }
                else
                {
                    lblServiceMatch.Text = "Matching Services";
                }
            }
        }

        private void ilbServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Yes cancels the worker and closes, No closes and leaves the worker running, and
            // Cancel keeps the dialog open.
            if (_isSearching)
            {
                DialogResult res = MessageBoxProvider.Instance.Show(
                    "Do you wish to stop the current search operation?",
                    "Stop Searching", MessageBoxButtons.YesNoCancel);
                if (res == DialogResult.Cancel) return;
                if (res == DialogResult.Yes && _currentWorker != null)
                    _currentWorker.CancelAsync();
            }
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Ignores clicks while a search is running, so two workers never share the counters or
            // the result list.
            if (_isSearching) return;

            EnableForSearch(true);
            lblServiceMatch.Text = "Initializing Search...";
            ilbMatches.Items.Clear();
            // Sorted is set after the list is cleared, so it applies to every match this search
            // inserts.
            ilbMatches.Sorted = chkSort.Checked;
            // The Search button is enabled only when a server is selected, so SelectedItem is
            // expected to be a location here.
            UDDIRegistryLocation location = (UDDIRegistryLocation)ilbServers.SelectedItem;
            UDDISearchParams parms = new UDDISearchParams();
            parms.BusinessProvider = txtBusiness.Text.Trim();
            parms.WebService = txtWebService.Text.Trim();
            parms.TModelKeys = txtTModel.Text.Trim();
            parms.ExactMatch = chkExactMatch.Checked;
            parms.CaseSensitive = chkCaseSensitive.Checked;

            _currentWorker = new UDDISearchWorker();
            _currentWorker.RunWorkerCompleted += worker_RunWorkerCompleted;
            _currentWorker.ProgressChanged += worker_ProgressChanged;
            _currentWorker.MatchFound += worker_MatchFound;
            _currentWorker.InvalidMatchFound += worker_InvalidMatchFound;
            _currentWorker.ServiceListAvailable += worker_ServiceListAvailable;

            UDDISearchWorkerParams wParams = new UDDISearchWorkerParams(
                location, parms, null, null);
            _currentWorker.RunWorkerAsync(wParams);
            // EnableForSearch has already set _isSearching, so this call disables Search and
            // enables Stop.
            UpdateControls();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            if (_currentWorker == null) return;
            _currentWorker.CancelAsync();
            // Cancellation is only requested here; the search state is reset later in
            // worker_RunWorkerCompleted.
            lblServiceMatch.Text = "Stop requested...";
        }

        private void worker_ServiceListAvailable(object sender,
            UDDISearchWorker.ServiceListAvailableEventArgs e)
        {
            // Fixes the total used by IncrementSearchCount for the rest of the search.
            _totalNumResults = e.List.ServiceInfos.Count;
        }

        /// <summary>
        /// For example, the third match out of 20 services shows "Processing Match 3/20".
        /// </summary>
        private void IncrementSearchCount()
        {
            _currentResCount++;
            lblServiceMatch.Text = string.Format(
                "Processing Match {0}/{1}", _currentResCount, _totalNumResults);
        }

        /// <summary>
        /// Only resets state and the progress bar. Button enabling is left to UpdateControls, which
        /// callers run afterwards.
        /// </summary>
        protected void EnableForSearch(bool enabled)
        {
            if (enabled)
            {
                _currentResCount = 0;
                _totalNumResults = 0;
                _isSearching = true;
            }
            else
            {
                progressBar1.Visible = false;
                _isSearching = false;
            }
        }

        private void worker_MatchFound(object sender,
            UDDISearchWorker.MatchFoundEventArgs e)
        {
            // Worker events may arrive off the UI thread. The handler re-invokes itself
            // synchronously on the form's thread and returns, so the body runs once there.
            if (this.InvokeRequired)
            {
                UDDISearchWorker.MatchFoundEventHandler mfeh =
                    new UDDISearchWorker.MatchFoundEventHandler(worker_MatchFound);
                this.Invoke(mfeh, sender, e);
                return;
            }
            ilbMatches.Items.Add(e.Match);
            IncrementSearchCount();
            // The progress bar appears at the first match and is hidden again by
            // EnableForSearch(false).
            if (!progressBar1.Visible)
                progressBar1.Visible = true;
        }

        private void worker_InvalidMatchFound(object sender,
            UDDISearchWorker.MatchFoundEventArgs e)
        {
            if (this.InvokeRequired)
            {
                UDDISearchWorker.MatchFoundEventHandler mfeh =
                    new UDDISearchWorker.MatchFoundEventHandler(worker_InvalidMatchFound);
                this.Invoke(mfeh, sender, e);
                return;
            }
            // Invalid matches are counted but never added to the list.
            IncrementSearchCount();
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                ProgressChangedEventHandler pcb =
                    new ProgressChangedEventHandler(worker_ProgressChanged);
                this.Invoke(pcb, sender, e);
                return;
            }
            // The percentage is assigned unchanged, relying on the bar's default 0 to 100 range.
            progressBar1.Value = e.ProgressPercentage;
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cleared first so that Stop and Close no longer try to cancel a finished worker.
            _currentWorker = null;
            // An exception thrown by the worker takes precedence; e.Result is read only when there
            // is none, and an error carried inside the result is used instead.
            Exception ex = e.Error;
            if (ex == null)
            {
                UDDISearchWorkerResult result = (UDDISearchWorkerResult)e.Result;
                ex = result.Error;
            }
            // An error entry is appended after any matches already listed. A successful search
            // that found nothing gets the placeholder, which UpdateControls treats as no matches.
            if (ex != null)
                ilbMatches.Items.Add(new UDDIMatchError(ex));
            else if (ilbMatches.Items.Count == 0)
                ilbMatches.Items.Add(new UDDINullMatchingService());
            EnableForSearch(false);
            UpdateControls();
        }

        private void ilbMatches_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void btnManage_Click(object sender, EventArgs e)
        {
            // The management dialog edits the current list. Its Servers value is then assigned
            // back through the setter, which rebinds the server list box.
            UDDIServerManagementForm frm = new UDDIServerManagementForm();
            frm.Servers = RegisteredLocations;
            frm.ShowDialog();
            ilbServers.DataSource = null;
            RegisteredLocations = frm.Servers;
            ilbServers.DataSource = RegisteredLocations;
            UpdateControls();
        }
    }
}
