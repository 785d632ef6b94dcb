namespace AllaRia.Core.Data
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using AllaRia.Core.Controls;
    using AllaRia.Core.Data;
    using AllaRia.Core.Viewers;
    using AllaRia.Core.Properties;

    #endregion Using Directives

    #region DataSetEditorControl class

    /// <summary>
    /// Editor for a dataset
    /// </summary>
    [Description("Editor for a dataset.")]
    public class DataSetEditorControl : 
        UserControl,
        IDocTypeSaveable
    {
        #region Other types

        /// <summary>
        /// Specifies the behaviour of editing data
        /// </summary>
        [Category("DataSet")]
        [Description("Types of editing behaviour")]
        public enum EditModeType
        {
            /// <summary>
            /// Treat editing of dataset as something that must be backed by a disk file.
            /// </summary>
            [Description("Editing is file-based and saving brings up a file save dialog")]
            FileEditing = 0,

            /// <summary>
            /// Treat editing of dataset as just for memory and clicking a save operation does
            /// not bring up the save file dialog
            /// </summary>
            [Description("Editing is memeory based and a Save operation does not bring up the file save dialog")]
            MemoryEditing = 1
        }

        #endregion Other types

        #region Constants

        /// <summary>
        /// Common file extension for dataset files
        /// </summary>
        public const string DEFAULT_XML_FILE_EXTENSION = ".xmlds"; 

        #endregion Constants

        #region Class level storage

        /// <summary>
        /// Image viewer for resizeable control
        /// </summary>
        static AllaRia.Core.Viewers.ImageDisplayForm _imgViewer = null;

        /// <summary>
        /// Text display for string content viewing
        /// </summary>
        static AllaRia.Core.Viewers.StringDisplayForm _txtViewer = null;

        /// <summary>
        /// Text to display for a null
        /// </summary>
        static string _nullText = "<null>";

        /// <summary>
        /// Dialog for opening a file from a cell content menu
        /// </summary>
        static OpenFileDialog _cmsOpenFileDlg = null;

        /// <summary>
        /// Bitmap used to represent a generic binary of unknown type
        /// </summary>
        static Bitmap _binaryImage = null;

        #endregion Class level storage

        #region Private Members

        /// <summary>
        /// Allow open from file
        /// </summary>
        private bool _allowOpen;

        /// <summary>
        /// Allow save to disk
        /// </summary>
        private bool _allowSave = true;

        /// <summary>
        /// Indicates the editing mode
        /// </summary>
        private EditModeType _editType = EditModeType.FileEditing;

        /// <summary>
        /// Location for initial open/save
        /// </summary>
        private string _fileLocation = "";

        /// <summary>
        /// Filename of the current dataset if known
        /// </summary>
        private string _filename;

        /// <summary>
        /// Indicates whether the file has been saved to disk or not
        /// </summary>
        private bool _existsOnDisk = false;

        /// <summary>
        /// Current index of the selected table
        /// </summary>
        private int _selectedTableIndex = -1;

        /// <summary>
        /// Database connection objects by connection name
        /// </summary>
        [NonSerialized]
        private DBConnectionDefList _availConnections = null;

        /// <summary>
        /// Show/hide table tools
        /// </summary>
        private bool _showTableTools = true;

        /// <summary>
        /// Contained dataset
        /// </summary>
        private System.Data.DataSet _dataSet = null;

        /// <summary>
        /// Displayed when DataSet is empty
        /// </summary>
        private string _emptyDSMessage = "[ The DataSet is Empty ]";

        #endregion Private Members

        #region Storage Members

        /// <summary>
        /// Event storage for DataSetSaved event
        /// </summary>
        private EventHandler DataSetSavedEvent = null;

        /// <summary>
        /// Dialog for open files
        /// </summary>
        private OpenFileDialog _opendlg = null;

        /// <summary>
        /// Dialog for SQL queries
        /// </summary>
        private ISQLQueryForm _queryDlg = null;

        /// <summary>
        /// New table so we can see what query we executed
        /// </summary>
        protected Utils.UniqueNamer _tableNamer = 
            new Utils.UniqueNamer("Table_{0:000}");

        #endregion Storage Members

        #region Context menu code

        /// <summary>
        /// Context menus for cells with certain types that need custom commands
        /// </summary>
        ContextMenuStrip _cmsByteArray, _cmsGuid;

        #endregion Context menu code

        /// <summary>
        /// Active cell for cell context menu
        /// </summary>
        protected DataGridViewCell _menuCell = null;

        #region Component designer variables

        /// <summary>
        /// Menu item for saving a binary file from a byte array cell context menu
        /// </summary>
        private ToolStripMenuItem _tsmiSaveBinary;

        /// <summary>
        /// Saveing from an open file dialog
        /// </summary>
        private SaveFileDialog _savedlg = null;

        /// <summary>
        /// Menu item for resizing cell to image size
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem _tsmiResize;

        /// <summary>
        /// Menu item for resizing column and rows to cell size
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem _tsmiResizeAll;

        #endregion Component designer variables

        #region Constructor and Properties

        /// <summary>
        /// Construct the editor
        /// </summary>
        public DataSetEditorControl()
        {
            // InitializeComponent must run first. The designer sets AllowUserToAddRows and
            // AllowUserToDeleteRows to false, and the lines below override those values, so
            // swapping the order would leave the grid unable to add or delete rows.
            InitializeComponent();

            // Allow user to add rows
            dgvGrid.AllowUserToAddRows = true;
            dgvGrid.AllowUserToDeleteRows = true;
            dgvGrid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
        }

        /// <summary>
        /// Whether or not to show/hide open dataset button on toolstrip
        /// </summary>
        [Description("Whether or not to show the open dataset button")]
        [Category("DataSet")]
        public bool AllowOpenOfDatasets
        {
            get { return _allowOpen;  }
            set { _allowOpen = value; }
        }

        /// <summary>
        /// Whether or not to show/hide save dataset button on toolstrip
        /// </summary>
        [Description("Whether or not to show the save dataset button")]
        [Category("DataSet")]
        public bool AllowSaveOfDatasets
        {
            get { return _allowSave;  }
            set { _allowSave = value; }
        }

        /// <summary>
        /// How to treat dataset editing
        /// </summary>
        [Category("DataSet")]
        [Description("How editing is treated, as in-memory or file based")]
        public EditModeType EditMode
        {
            get { return _editType;  }
            set { _editType = value; }
        }

        /// <summary>
        /// Filename of the current dataset
        /// </summary>
        [Category("DataSet")]
        [Description("Filename of the current dataset")]
        public string FileName
        {
            get 
            {
                if (this._filename == null)
                {
                    // With no known file name, one is built from the dataset name. A new DataSet
                    // is named "NewDataSet", which gives "NewDataSet.xmlds".
                    return (DataSet != null? DataSet.DataSetName : "DataSet") + 
                        DEFAULT_XML_FILE_EXTENSION;
                }
                return this._filename;
            }
            set { this._filename = value; }
        }

        /// <summary>
        /// Whether or not the current dataset exists on disk
        /// </summary>
        public bool ExistsOnDisk
        {
            get { return this._existsOnDisk; }
        }

        /// <summary>
        /// Default location for open/save dialogs file location
        /// </summary>
        [Category("DataSet")]
        [Description("Location of where files are saved/loaded")]
        public string FileLocation
        {
            get { return _fileLocation;  }
            set { _fileLocation = value; }
        }

        /// <summary>
        /// Sql connections available
        /// </summary>
        [XmlIgnore()]
        [Description("Database connection list")]
        [Category("DataSet")]
        public DBConnectionDefList Connections
        {
            get 
            {
                if (this._availConnections == null)
                {
                    this._availConnections = new DBConnectionDefList();
                }
                // The getter never returns null. Setting null only means an empty list is created
                // at the next read.
                return this._availConnections; 
            }
            set { this._availConnections = value; }
        }

        /// <summary>
        /// Currently edited dataset
        /// </summary>
        [Category("DataSet")]
        [Description("The currently edited dataset")]
        public System.Data.DataSet DataSet
        {
            get 
            {
                // The getter never returns null. It builds an empty DataSet on first read, so
                // every DataSet != null test in this class holds whenever it is evaluated.
                if (this._dataSet == null)
                {
                    // _dataSet is assigned before OnDataSetChanged runs. OnDataSetChanged reads
                    // DataSet again, and if the field were still null that read would land back in
                    // this branch.
                    this._dataSet = new DataSet();
                    this.OnDataSetChanged();
                }
                return this._dataSet; 
            }
            set
            {
                // Assigning null does not leave the editor without a dataset. OnDataSetChanged
                // reads DataSet, which creates a fresh empty one, so the change handler runs
                // twice.
                _dataSet = value;
                this.OnDataSetChanged();
            }
        }

        /// <summary>
        /// Currently selected table
        /// </summary>
        [Category("DataSet")]
        [Description("Index of the currently selected data table")]
        public int SelectedTableIndex
        {
            get { return this._selectedTableIndex;  }
            set { this._selectedTableIndex = value; }
        }

        /// <summary>
        /// Currently selected table
        /// </summary>
        [Description("The currently selected data table")]
        [Category("DataSet")]
        public System.Data.DataTable SelectedTable
        {
            get
            {
                if (this.SelectedTableIndex < 0 ||
                    this.DataSet == null ||
                    this.SelectedTableIndex >= this.DataSet.Tables.Count)
                {
                    return null;
                }
                else
                {
                    return this.DataSet.Tables[this.SelectedTableIndex];
                }
            }
        }

        /// <summary>
        /// Whether or not to show the toolbar
        /// </summary>
        [Category("DataSet")]
        [Description("Whether or not to display the integrated toolbar")]
        public bool ShowToolbar
        {
            get { return this.tsDataset.Visible; }
            set { this.tsDataset.Visible = value; }
        }

        /// <summary>
        /// Whether or not to show the table tools on the toolbar
        /// </summary>
        [Category("DataSet")]
        [Description("Whether or not to display the table editing tools on the toolbar")]
        public bool ShowTableTools
        {
            get { return this._showTableTools; }
            set { this._showTableTools = value; this.OnUpdateControls(); }
        }

        /// <summary>
        /// The message to display when the dataset is empty
        /// </summary>
        [Description("Message to display when the dataset is empty")]
        [Category("DataSet")]
        public string EmptyMessage
        {
            get { return this._emptyDSMessage; }
            set { this._emptyDSMessage = value; }
        }

        #endregion Constructor and Properties

        #region Events

        /// <summary>
        /// Fired after a save operation succeeds
        /// </summary>
        [Description("Fired after a save operation occurs")]
        [Category("DataSet")]
        public event EventHandler DataSetSaved
        {
            // Synchronized on an instance accessor locks the control itself while a handler is
            // added or removed.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                DataSetSavedEvent += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                DataSetSavedEvent -= value;
            }
        }

        /// <summary>
        /// Raise the DataSetSaved event
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected virtual void OnDataSetSaved(EventArgs e)
        {
            if (DataSetSavedEvent != null) DataSetSavedEvent(this, e);
        }

        #endregion Events

        #region Class level methods

        /// <summary>
        /// Force all data tables in a dataset to be editable and clear the AutoIncrement
        /// flag(s) while we're at it
        /// </summary>
        /// <param name="ds">Dataset to make editable</param>
        /// <param name="editable">Whether or not we are allowing editing</param>
        public static void MakeDataSetEditable(DataSet ds, bool editable)
        {
            // A null dataset is ignored, but each table must be non-null.
            if (ds == null) return;
            foreach (DataTable dt in ds.Tables) MakeDataTableEditable(dt, editable);
        }

        /// <summary>
        /// Force all data columns in a table to be editable and clear the AutoIncrement
        /// flag(s) while we're at it
        /// </summary>
        /// <param name="table">Table to make editable</param>
        /// <param name="editable">Whether or not we are allowing editing</param>
        public static void MakeDataTableEditable(System.Data.DataTable table, bool editable)
        {
            // Remove the autoincrement flags and set ReadOnly so we can edit
            foreach(System.Data.DataColumn col in table.Columns)
            {
                // Auto-increment is cleared so values typed by the user or loaded from elsewhere
                // are kept as entered.
                if (col.AutoIncrement) col.AutoIncrement = false;
                // Nulls are always allowed, whatever the editable flag, so incomplete rows can be
                // entered without constraint errors.
                col.AllowDBNull  = true;
                // With editable false, every column becomes read-only. A null table is not guarded
                // here and fails on table.Columns.
                col.ReadOnly = !editable;
            }
        }

        #endregion Class level methods

        #region Protected methods

        /// <summary>
        /// Change of the current dataset
        /// </summary>
        protected virtual void OnDataSetChanged()
        {
            this.tstxtName.TextBox.Text = this.DataSet.DataSetName;
            this.OnListTables();
        }

        /// <summary>
        /// Update the list of tables
        /// </summary>
        protected virtual void OnListTables()
        {
            // The items are plain table-name strings, so the selection is restored by name. If
            // that name no longer exists, the first table is selected instead.
            object curSel = null;

            // Save old selection
            if (this.tscmboTables.SelectedIndex >= 0)
            {
                curSel = this.tscmboTables.SelectedItem;
            }

            // Rebuild list
            tscmboTables.Items.Clear();

            if (this.DataSet == null)
            {
                return;
            }

            for (int i=0; i<DataSet.Tables.Count; i++)
            {
                tscmboTables.Items.Add(DataSet.Tables[i].TableName);
            }

            if (curSel != null)
            {
                // Set selection back
                try
                {
                    tscmboTables.SelectedItem = curSel;
                }
                catch (System.Exception)
                {
                }
            }

            // Setting SelectedIndex raises SelectedIndexChanged, which rebinds the grid to the
            // chosen table.
            if (tscmboTables.Items.Count > 0 && tscmboTables.SelectedIndex < 0)
            {
                tscmboTables.SelectedIndex = 0;
            }

            this.OnUpdateControls();
        }

        /// <summary>
        /// Update the enabled state of the controls
        /// </summary>
        protected virtual void OnUpdateControls()
        {
            // SelectedTable is null whenever the stored index is negative or beyond the table
            // count, so a stale index after a removal turns into a disabled state rather than an
            // exception.
            bool tableHasSelected = (this.SelectedTable != null);
            bool datasetHasTables = (this.DataSet != null && 
                this.DataSet.Tables.Count > 0);

            if (!datasetHasTables)
            {
                tscmboTables.Items.Clear();
            }

            this.tscmboTables.Enabled = datasetHasTables;
            this.tsbDelTable.Enabled = tableHasSelected;
            this.tsbColumns.Enabled = tableHasSelected;
            // Save follows IsDirty, which is true whenever the dataset has any table.
            this.tsbSave.Enabled = this.IsDirty();
            this.tsbClearTable.Enabled = tableHasSelected;
            this.tsbOpen.Visible = this.AllowOpenOfDatasets;
            this.tsbSave.Visible = this.AllowSaveOfDatasets;
            this.tsSep1.Visible = (this.AllowOpenOfDatasets || 
                this.AllowSaveOfDatasets);

            // Visible states
            this.dgvGrid.Visible = datasetHasTables;
            this.lblEmptyDS.Visible = !datasetHasTables;
            if (this.lblEmptyDS.Visible) this.lblEmptyDS.Text = this.EmptyMessage;

            // Table tools
            this.tsbDelTable.Visible = this.ShowTableTools;
            this.tsbColumns.Visible = this.ShowTableTools;
            this.tsbClearTable.Visible = this.ShowTableTools;
            this.tsbNewTable.Visible = this.ShowTableTools;
            this.tsbSQL.Visible = this.ShowTableTools;
            this.tsep3.Visible = this.ShowTableTools;

            // Update the record count
            this.OnUpdateRecordCount();
        }

        /// <summary>
        /// Update the record count in the status bar
        /// </summary>
        protected virtual void OnUpdateRecordCount()
        {
            bool tableHasSelected = (this.SelectedTable != null);
            bool datasetHasTables = (this.DataSet != null && 
                this.DataSet.Tables.Count > 0);

            // The count is shown only when a table is selected.
            this.tslRecordCount.Visible = (!datasetHasTables)? false :
                tableHasSelected;
            if (this.tslRecordCount.Visible)
            {
                // DataTable.Rows.Count includes rows marked deleted that have not been accepted
                // yet.
                this.tslRecordCount.Text = 
                    string.Format("{0} records", this.SelectedTable.Rows.Count);
            }
        }

        /// <summary>
        /// Event for open from file dataset
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void tsbOpen_Click(object sender, EventArgs e)
        {
            this.DoOpenDataset();
        }

        /// <summary>
        /// Do XmlDataSet opening code
        /// </summary>
        /// <returns>True if ok, False if not</returns>
        public bool DoOpenDataset()
        {
            // Create dialog on demand
            if (this._opendlg == null)
            {
                this._opendlg = new OpenFileDialog();
                this._opendlg.Multiselect = false;

                // Persist extension
                this._opendlg.DefaultExt = "*" + DEFAULT_XML_FILE_EXTENSION;
                // With the default extension this yields "Binary Dataset (*.binobj)|*.binobj|XML
                // Dataset (*.xmlds)|*.xmlds;*.xml|All (*.*)|*.*". FilterIndex is 1-based, so index
                // 2 is the XML entry.
                this._opendlg.Filter = 
                    string.Format("Binary Dataset (*{0})|*{0}|XML Dataset (*{1})|*{1};*.xml|All (*.*)|*.*",
                    ".binobj", DEFAULT_XML_FILE_EXTENSION);

                // Show the XML dataset filter first
                this._opendlg.FilterIndex = 2;
                // InitialDirectory and FileName are taken only when the dialog is first created.
                // Later opens start from wherever the dialog was last left.
                this._opendlg.InitialDirectory = this.FileLocation;
                this._opendlg.FileName = this.FileName;
            }

            if (this._opendlg.ShowDialog(this) != DialogResult.OK)
            {
                return false;
            }
            // Remember filename on an open to allow default saving
            this._filename = this._opendlg.FileName;

            // _filename is set before loading, so a file that fails to load still becomes the
            // default name for the next save.
            return this.LoadFromFile(this._opendlg.FileName);
        }

        /// <summary>
        /// Load the dataset content from a file
        /// </summary>
        /// <param name="filename">Filename to load</param>
        public bool LoadFromFile(string filename)
        {
            // On failure the current dataset, file name and ExistsOnDisk are left as they were.
            System.Data.DataSet set = 
                DataSetEditorControl.LoadDataSetFromFile(filename);
            
            bool loaded = set != null;
            if (loaded)
            {
                this.DataSet = set;
                this._filename = filename;
                this._existsOnDisk = true;
            }
            return loaded;
        }

        /// <summary>
        /// Read a dataset from file, accepting multiple types of formats.
        /// </summary>
        /// <param name="filename">Filename of binary or dataset xml file</param>
        /// <returns>DataSet encapsulating file</returns>
        public static System.Data.DataSet LoadDataSetFromFile(string filename)
        {
            DataSet ds = null;
            
            // Check for content type first by trying to read a datset XML file
            // .xmlds == our file extension
            string upperName = filename.Trim().ToUpper();
            // Files matched here are read as DataSet XML. Everything else goes through the binary
            // path below.
            if (upperName.EndsWith(DEFAULT_XML_FILE_EXTENSION) ||
                upperName.EndsWith(".XML"))
            {
                try
                {
                    ds = new DataSet();
                    ds.ReadXml(filename);
                }
                catch (System.Exception eLoad)
                {
                    AppServices.LogService.Instance.Write(eLoad);
                    MessageBoxProvider.Instance.Show(eLoad.Message);
                    ds = null;
                }
            }

            // Otherwise treat it as binary
            else
            {
                object contents = null;
                bool loaded = false;
                // BasicObjectFile is tried first. Only if it throws is the older XML object loader
                // tried, and its exception is caught by the outer handler.
                try
                {
                    // New way FIRST
                    contents = BasicObjectFile.Load(filename);
                    loaded = true;
                }
                catch (Exception) { loaded = false; }

                try
                {
                    // Old way SECOND, because they will quietly upgrade to new type
                    if (!loaded) { contents = AllaRia.Core.Utils.XML.LoadFromFile(filename); loaded = true; }

                    // Only load it up if it's a dataset
                    if (contents is DataSet)
                    {
                        ds = (DataSet)contents;
                    }
                    else
                    {
                        MessageBoxProvider.Instance.Show(
                            "The file did not contain DataSet data and could not be loaded.",
                            "Invalid Content");
                        // Content that loads but is not a DataSet is reported to the user and
                        // yields null, the same as a load failure.
                        loaded = false;
                    }
                }

                catch (System.Exception eLoad)
                {
                    AppServices.LogService.Instance.Write(eLoad);
                    MessageBoxProvider.Instance.Show(eLoad.Message);
                    loaded = false;
                }
                
                // Discard the result when loading failed
                if (!loaded) ds = null;

            }

            // Null means the file could not be read as a dataset. The user has already been shown
            // a message by this point.
            return ds;
        }

        /// <summary>
        /// Event for switching tables in tool menu selector
        /// </summary>
        /// <param name="sender">Eveng source</param>
        /// <param name="e">Event arguments</param>
        private void tscmboTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedTableIndex mirrors the combo's index. The combo items are table names in the
            // same order as DataSet.Tables, and both DoDeleteTable and AddAndSelect rely on that
            // correspondence.
            this.SelectedTableIndex = tscmboTables.SelectedIndex;
            this.dgvGrid.DataSource = this.SelectedTable;

            // The designer creates the grid read-only. It is opened for editing only once a table
            // is selected and bound.
            this.dgvGrid.ReadOnly = false;
        }

        /// <summary>
        /// Event for a data grid error
        /// </summary>
        /// <param name="sender">Eveng source</param>
        /// <param name="anError">Event arguments</param>
        private void dgvGrid_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        {
            MessageBoxProvider.Instance.Show(anError.Exception.Message, "Editor Error");
        }

        /// <summary>
        /// Event for deleting a table from a dataset
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void tsbDelTable_Click(object sender, EventArgs e)
        {
            this.DoDeleteTable();
        }

        /// <summary>
        /// Do code for deleting a table
        /// </summary>
        public void DoDeleteTable()
        {
            // The combo index and SelectedTableIndex are kept equal by the SelectedIndexChanged
            // handler, so the combo item removed below is the same table removed from the dataset.
            if (this.SelectedTableIndex < 0 ||
                this.SelectedTableIndex >= this.DataSet.Tables.Count)
            {
                // Bail if something went wrong
                return;
            }

            if (MessageBoxProvider.Instance.Show(this,
                string.Format("Are you sure you want to delete table '{0}'?",
                this.SelectedTable.TableName),
                "Delete Table",
                MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            //  Delete the table
            this.DataSet.Tables.Remove(this.SelectedTable);

            // Remove from the display
            this.tscmboTables.Items.RemoveAt(this.tscmboTables.SelectedIndex);

            // Switch to topmost table on the way out (if there is one)
            if (tscmboTables.Items.Count > 0)
            {
                // Selecting index 0 rebinds the grid through SelectedIndexChanged. When no tables
                // remain, the grid is unbound by hand instead.
                this.tscmboTables.SelectedIndex = 0;
            }
            else
            {
                this.dgvGrid.DataSource = null;
            }

            this.OnUpdateControls();
        }

        /// <summary>
        /// Event for clearing a table of content
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void tsbClearTable_Click(object sender, EventArgs e)
        {
            this.DoClearTable();
        }

        /// <summary>
        /// Do code for clearing content 
        /// </summary>
        public void DoClearTable()
        {
            if (this.SelectedTableIndex < 0 ||
                this.SelectedTableIndex >= this.DataSet.Tables.Count)
            {
                // Bail if something went wrong
                return;
            }

            // Warn once
            if (MessageBoxProvider.Instance.Show(this,
                string.Format("Are you sure you want to clear all the data in table '{0}'?",
                this.SelectedTable.TableName),
                "Clear Table Data",
                MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            this.SelectedTable.Rows.Clear();

            this.OnUpdateControls();
        }

        /// <summary>
        /// Event for adding a new table using the design dialog
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void tsbNewTable_Click(object sender, EventArgs e)
        {
            this.DoNewTable();
        }

        /// <summary>
        /// Do code for managing a new table
        /// </summary>
        public void DoNewTable()
        {
            DataTableEditForm form = new DataTableEditForm();

            // Setup a unique name
            form.Table.TableName = _tableNamer.GetUniqueName(this.DataSet.Tables);

            // Invoke fresh with default table settings
            if (form.ShowDialog(this) != DialogResult.OK) 
            {
                // Don't take space in table index when user cancels out
                _tableNamer.UndoLast();
                // UndoLast releases the name handed out above, so the next attempt offers the same
                // name again. With the "Table_{0:000}" pattern a count of 7 formats as
                // "Table_007".
                return;
            }

            // Add the table
            this.AddAndSelect(form.Table);
        }

        /// <summary>
        /// Event for adding a new table using a SQL Server query
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void tsbSQL_Click(object sender, EventArgs e)
        {
            this.DoNewTableFromSQL();
        }

        /// <summary>
        /// Do work for adding a new table from SQL query
        /// </summary>
        public void DoNewTableFromSQL()
        {
            // Reuse the existing dialog if already created
            if (this._queryDlg == null) 
            {
                // The query form is created once per editor and reused. Its initial name and
                // connection list are refreshed before every showing.
                this._queryDlg = SQLQueryFormFactory.CreateInstance();
            }

            // Unique initial name
            this._queryDlg.InitialTableName = _tableNamer.GetUniqueName(this.DataSet.Tables);

            // Pass on the connection list
            this._queryDlg.Connections = this.Connections;

            // If it's a dialog and returns Ok, bring up the table
            if ((this._queryDlg.ShowDialog( this) == DialogResult.OK) &&
                (this._queryDlg.Results != null))
            {
                // A dialog that returns OK with null Results is treated like a cancel and also
                // releases the reserved name.
                this.AddAndSelect(this._queryDlg.Results);
            }
            else
            {
                // Don't take space in table index when user cancels out
                _tableNamer.UndoLast();
            }

        }

        /// <summary>
        /// Make sure a data table is ready and add it to our dataset
        /// </summary>
        /// <param name="dt">Table to make ready</param>
        protected void AddAndSelect(System.Data.DataTable dt)
        {
            // Undo all the restrictive junk
            DataSetEditorControl.MakeDataTableEditable(dt, true);
            // The table is made editable before it is added, so the grid never binds to read-only
            // or auto-increment columns.
            this.DataSet.Tables.Add(dt);

            // Add to the combo
            tscmboTables.Items.Add(dt.TableName);

            // Select the last one, which is the new table
            tscmboTables.SelectedIndex = tscmboTables.Items.Count - 1;

            // The new name is appended to the combo in the same position the table takes in
            // DataSet.Tables, which keeps combo indexes and table indexes aligned.
            this.OnUpdateControls();
        }

        /// <summary>
        /// Event for modifying a table's fields and such
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void tsbColumns_Click(object sender, EventArgs e)
        {
            this.DoEditTable();
        }

        /// <summary>
        /// Do work for managing a table and editing its columns
        /// </summary>
        public void DoEditTable()
        {
            DataTableEditForm form = new DataTableEditForm();
            // The Modify button is enabled only when a table is selected, so SelectedTable is
            // non-null when this runs from the toolbar.
            form.Table = this.SelectedTable;
            // Only the combo entry's text needs refreshing, because the combo holds names, not
            // tables.
            if (form.ShowDialog(this) != DialogResult.OK) return;

            // Update name in the list
            tscmboTables.Items[tscmboTables.SelectedIndex] = form.Table.TableName;
        }

        /// <summary>
        /// Event for changed name of dataset
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void tstxtName_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only names are rejected. Accepted names are stored exactly as typed,
            // without trimming.
            if (this.tstxtName.Text.Trim().Length == 0)
            {
                MessageBoxProvider.Instance.Show(
                    "The DataSet name cannot be empty", "Invalid Name");
                // Restoring the text raises TextChanged again. That pass takes the else branch and
                // writes back the same name.
                this.tstxtName.TextBox.Text = this.DataSet.DataSetName;
                this.tstxtName.SelectAll();
                this.tstxtName.Focus();
            }
            else
            {
                this.DataSet.DataSetName = this.tstxtName.Text;
            }
        }

        /// <summary>
        /// Event handler for load
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void DataSetEditorControl_Load(object sender, EventArgs e)
        {
            this.tstxtName.TextBox.Text = this.DataSet.DataSetName;
        }

        /// <summary>
        /// Event handler for double mouse clicks
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void dgvGrid_CellDoubleClick(
            object sender, DataGridViewCellEventArgs e)
        {
            this.DoDoubleClick(e);
        }

        /// <summary>
        /// Code for a double click event
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected void DoDoubleClick(DataGridViewCellEventArgs e)
        {
            // Double-clicking a header gives a row or column index of -1, and the indexer below
            // throws for it. That exception is caught and only logged.
            try
            {
                // See if cell content is image
                DataGridViewCell cel = this.dgvGrid[e.ColumnIndex, e.RowIndex];
                DataGridViewColumn col = this.dgvGrid.Columns[cel.ColumnIndex];
                // The grid column index is used directly as the table column index. Reordering
                // columns by the user changes only display order, so the two stay aligned.
                DataColumn dataCol = this.SelectedTable.Columns[e.ColumnIndex];

                // Use edited data so we get the new value for dirty cell
                object vl = cel.EditedFormattedValue;

                // Do image viewer
                if (vl is Image)
                {
                    Image img = (Image)vl;
					bool show = true;

                    // Don't show nulls or files
                    if (img.Tag is SpecializedImageTag)
                    {
                        SpecializedImageTag tag = (SpecializedImageTag)img.Tag;
                        if (tag.TagType == SpecializedImageTagType.Null ||
                            tag.TagType == SpecializedImageTagType.File)
                        {
                            show = false;
						}
                    }

					if (show)
					{
						// The viewers are static, so they are shared by every editor instance. The
						// client size is set only when the viewer is first created, not for each
						// image.
						if (_imgViewer == null)
						{
							_imgViewer = new ImageDisplayForm();
							// The viewer's starting client size is capped at 100 pixels per side.
							_imgViewer.ClientSize = 
								new Size(Math.Min(100, img.Size.Width),
									Math.Min(100, img.Size.Width));
						}

						// Not formatted, since we only display bitmaps
						_imgViewer.SetImage((byte[])cel.Value);
						// The viewer is handed the raw bytes from the cell, not the formatted
						// bitmap. CellFormatting only swaps the displayed value, so cel.Value
						// still holds the byte array.
						_imgViewer.ShowDialog(this);
					}
                }
                // Do string viewer/editor
                else if (vl is string && dataCol.DataType.FullName == "System.String")
                {
                    // The pending grid edit is committed before the editor opens, so a value
                    // written back through EditSource is not overwritten when the grid later ends
                    // its own edit.
                    if (this.dgvGrid.IsCurrentCellInEditMode) this.dgvGrid.EndEdit();
                    string content = (string)vl;

                    if (_txtViewer == null)
                    {
                        _txtViewer = new StringDisplayForm();
                    }
                    else
                    {
                        // From the second showing onward the form keeps the position it last had,
                        // instead of being placed again by its default start position.
                        _txtViewer.StartPosition = FormStartPosition.Manual;
                    }

                    // Make it editable
                    _txtViewer.AllowEdit = !col.ReadOnly;

                    // Content
                    _txtViewer.ContentText = content;

                    // Title
                    _txtViewer.Text = string.Format("{0} - Cell Editor", col.Name);

                    // Length
                    _txtViewer.SetMaxLength(dataCol.MaxLength);

                    // Edit callback
                    _txtViewer.EditSource = new DataSetEditSource(this, cel);

                    _txtViewer.ShowDialog(this);
                }
            }
            catch (Exception exc)
            {
                AppServices.LogService.Instance.Write(exc);
            }
        }

        /// <summary>
        /// Callback function for cell setting from the standalone editors that rely on it
        /// </summary>
        /// <param name="source">Object that contains the cell to edit</param>
        /// <param name="value">Value to set it to</param>
        /// <returns>True if edit succeeded</returns>
        public bool OnSetCellValueFromEditor(DataSetEditSource source, object value)
        {
            // The value is written to the grid cell, and the cell pushes it to the bound row. The
            // result is always true.
            source.Cell.Value = value;
            return true;
        }

        /// <summary>
        /// Event for adding a row
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void dgvGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // All of these grid row events only refresh the record count label.
            this.OnUpdateRecordCount();
        }

        /// <summary>
        /// Event for removing a row
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void dgvGrid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            this.OnUpdateRecordCount();
        }

        /// <summary>
        /// Event for adding a user row
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void dgvGrid_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            this.OnUpdateRecordCount();
        }

        /// <summary>
        /// Event for user deleting a row
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void dgvGrid_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            this.OnUpdateRecordCount();
        }

        /// <summary>
        /// Event for row entering
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void dgvGrid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            this.OnUpdateRecordCount();
        }

        /// <summary>
        /// Event handler for a tooltip needed
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void dgvGrid_CellToolTipTextNeeded(
            object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // Bail on headers
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;

            // Get type
            DataGridViewColumn col = this.dgvGrid.Columns[e.ColumnIndex];
            // The tooltip always ends with the column's value type: "abc (System.String)", or just
            // "(System.Int32)" when no text came before it.
            Type t = col.ValueType;

            // See which type to generate a tool tip for
            DataGridViewCell dgvc = this.dgvGrid[e.ColumnIndex, e.RowIndex];
            object value = dgvc.Value;
            object edited = dgvc.EditedFormattedValue;

            // Do byte array content handling
            if (t == typeof(byte[]))
            {
                if (edited == null)
                {
                    e.ToolTipText = _nullText;
                }

                else if (edited is Bitmap)
                {
                    Bitmap bmp = edited as Bitmap;
                    if (bmp.Tag is SpecializedImageTag)
                    {
                        SpecializedImageTag tag = (SpecializedImageTag)bmp.Tag;

                        switch (tag.TagType)
                        {
                            case SpecializedImageTagType.Null:
                                e.ToolTipText = _nullText;
                                break;

                            case SpecializedImageTagType.File:
                                e.ToolTipText = string.Format("Data: {0}",
                                    Core.Utils.FormatByteSize((long)tag.DataSize));
                                break;

                            default:
                                // Placeholder {2} is the extension from GetExtension. For a
                                // 640x480 PNG the text reads "Image (.png):  640x480 (" followed
                                // by the formatted size and ")".
                                e.ToolTipText = string.Format("Image ({2}):  {0}x{1} ({3})",
                                    bmp.Width, bmp.Height, tag.FileType,
                                    Core.Utils.FormatByteSize((long)tag.DataSize, false));
                                break;
                        }
                    }
                    else
                    {
                        e.ToolTipText = string.Format("Image  {0}x{1}",
                            bmp.Width, bmp.Height);
                    }
                }
                else
                {
                    e.ToolTipText = edited.ToString();
                }
            }

            // Do long string content handling
            else if (t == typeof(string) && value != null)
            {
                // Strings of 100 characters or more get no preview, only the type suffix.
                if (edited.ToString().Length < 100)
                e.ToolTipText = edited.ToString();
            }

            // Do indicator for null
            else if (value == null)
            {
                e.ToolTipText = _nullText;
            }

            // Add type
            e.ToolTipText = string.Format("{0}({1})", 
                e.ToolTipText == ""? "" : e.ToolTipText + " ",
                col.ValueType.ToString());
        }

        /// <summary>
        /// Event for deciding which cell context menu to show
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void dgvGrid_CellContextMenuStripNeeded(
            object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            // Bail on headers
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;

            // Get type
            DataGridViewColumn col = this.dgvGrid.Columns[e.ColumnIndex];
            Type t = col.ValueType;

            // See which type to generate a menu for
            _menuCell = this.dgvGrid[e.ColumnIndex, e.RowIndex];
            // The clicked cell is recorded for every non-header cell, even one that gets no custom
            // menu. The menu item handlers act on this last recorded cell.
            object edited = _menuCell.EditedFormattedValue;

            // Do byte array menu
            ContextMenuStrip cms = null;

            if (t == typeof(byte[]))
            {
                if (_cmsByteArray == null)
                {
                    // Each menu is built once per editor and shared by every cell of that type.
                    _cmsByteArray = this.OnCreateByteArrayMenu();
                }
                cms = _cmsByteArray;
            }
            // Do a GUID menu
            else if (t == typeof(Guid))
            {
                if (_cmsGuid == null)
                {
                    _cmsGuid = this.OnCreateGuidArrayMenu();
                }
                cms = _cmsGuid;
            }

            // Assign the menu
            if (cms != null)
            {
                // Columns other than byte[] and Guid get no per-cell menu, so the grid's own
                // context menu is used for them.
                e.ContextMenuStrip = cms;
            }
        }

        /// <summary>
        /// Create a cell content menu for a byte arrays
        /// </summary>
        /// <returns>Context menu for byte arrays</returns>
        protected virtual ContextMenuStrip OnCreateByteArrayMenu()
        {
            ContextMenuStrip cms = new ContextMenuStrip();
            cms.Opening += new CancelEventHandler(cms_Opening);

            ToolStripMenuItem mnuNull = new ToolStripMenuItem(
                // Our red X image
                "Set Null", Resources.nullValue);
            mnuNull.Click+= new EventHandler(tsmiNull_Click);

            ToolStripMenuItem mnuOpen = new ToolStripMenuItem(
                // Our page with blue arrow
                "Load from file...", Resources.openfile);
            mnuOpen.Click += new EventHandler(tsmiOpen_Click);

            // These items are kept in fields so cms_Opening can enable and disable them each time
            // the menu opens.
            _tsmiSaveBinary = new ToolStripMenuItem(
                // Our diskette
                "Save to file...", Resources.save);
            _tsmiSaveBinary.Click += new EventHandler(tsmiSave_Click);

            _tsmiResize = new ToolStripMenuItem(
                // Our Grid
                "Size cell to image", Resources.grid1);
            _tsmiResize.Click += new EventHandler(tsmiResize_Click);

            _tsmiResizeAll = new ToolStripMenuItem(
                // Our Grid 2
                "Size column to image", Resources.grid2);
            _tsmiResizeAll.Click += new EventHandler(tsmiResizeAll_Click);

            // Add the items to the menu in order
            cms.Items.Add(mnuOpen);
            cms.Items.Add(_tsmiSaveBinary);
            cms.Items.Add(new ToolStripSeparator());
            cms.Items.Add(_tsmiResize);
            cms.Items.Add(_tsmiResizeAll);
            cms.Items.Add(new ToolStripSeparator());
            cms.Items.Add(mnuNull);

            return cms;
        }

        /// <summary>
        /// Resize the current column to the image size
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void tsmiResizeAll_Click(object sender, EventArgs e)
        {
            if (_menuCell == null) return;

            Cursor oldCsr = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // A null or DBNull cell fails the cast, and that failure lands in the catch below
                // as a resize error.
                Bitmap bmp = Utils.Bytes2Bitmap((byte[])_menuCell.Value);
                // Resize All rows
                foreach (DataGridViewRow row in this.dgvGrid.Rows)
                {
                    // Every row takes the image height, not just the row of the clicked cell.
                    row.Height = bmp.Height;
                }
                // Resize Column
                this.dgvGrid.Columns[_menuCell.ColumnIndex].Width = bmp.Width;
            }
            catch(System.Exception)
            {
                MessageBoxProvider.Instance.Show("There was a problem resizing to the image size.");
            }
            finally
            {
                // The cursor is restored in finally, so a failed resize does not leave the wait
                // cursor showing.
                this.Cursor = oldCsr;
            }
        }

        /// <summary>
        /// Resize the current cell to the image size
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void tsmiResize_Click(object sender, EventArgs e)
        {
            if (_menuCell == null) return;
            try
            {
                Bitmap bmp = Utils.Bytes2Bitmap((byte[])_menuCell.Value);
                this.dgvGrid.Rows[_menuCell.RowIndex].Height = bmp.Height;
                this.dgvGrid.Columns[_menuCell.ColumnIndex].Width = bmp.Width;
            }
            catch(System.Exception)
            {
                MessageBoxProvider.Instance.Show("There was a problem resizing to the image size.");
            }
        }

        /// <summary>
        /// Event for a context ment opening
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void cms_Opening(object sender, CancelEventArgs e)
        {
            // Disable based on whether we have a byte array currently in cell or not
            bool hasBinary = _menuCell != null && _menuCell.Value != null &&
                _menuCell.Value is byte[];

            if (_tsmiSaveBinary != null) _tsmiSaveBinary.Enabled = hasBinary;

            // Save is enabled only when the cell holds a byte array. Resizing is enabled only when
            // that array is detected as an image. Load and Set Null are always enabled.
            ContentDetector cd = new ContentDetector();
            bool isImage = hasBinary && cd.IsImage((byte[])_menuCell.Value);
            if (this._tsmiResize != null) this._tsmiResize.Enabled = isImage;
            if (this._tsmiResizeAll != null) this._tsmiResizeAll.Enabled = isImage;
        }

        /// <summary>
        /// Create a cell content menu for a Guids
        /// </summary>
        /// <returns>Context menu for Guids</returns>
        protected virtual ContextMenuStrip OnCreateGuidArrayMenu()
        {
            ContextMenuStrip cms = new ContextMenuStrip();

            ToolStripMenuItem mnuNull = new ToolStripMenuItem(
                // Our red X image
                "Set Null", Resources.nullValue);
            mnuNull.Click+= new EventHandler(tsmiNull_Click);

            ToolStripMenuItem mnuNewGuid = new ToolStripMenuItem(
                // Our Guid icon
                "New Guid", Resources.guid_new);
            mnuNewGuid.Click += new EventHandler(tsmiNewGuid_Click);

            ToolStripMenuItem mnuEmptyGuid = new ToolStripMenuItem(
                // Our X Guid icon
                "Empty Guid", Resources.guid_empty);
            mnuEmptyGuid.Click += new EventHandler(tsmiEmptyGuid_Click);

            // Add the items to the menu in order
            cms.Items.Add(mnuNewGuid);
            cms.Items.Add(mnuEmptyGuid);
            cms.Items.Add(new ToolStripSeparator());
            cms.Items.Add(mnuNull);

            return cms;
        }

        /// <summary>
        /// Event for adding an empty guid into a cell
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void tsmiEmptyGuid_Click(object sender, EventArgs e)
        {
            if (_menuCell == null) return;
            // Just assign empty guid
            _menuCell.Value = Guid.Empty;
        }

        /// <summary>
        /// New Guid handler
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void tsmiNewGuid_Click(object sender, EventArgs e)
        {
            if (_menuCell == null) return;
            // Assign new guid
            _menuCell.Value = Guid.NewGuid();
        }

        /// <summary>
        /// Event for clearing content of cell and making it null
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void tsmiNull_Click(object sender, EventArgs e)
        {
            // DataSourceNullValue defaults to DBNull.Value, so this writes a database null rather
            // than a CLR null.
            if (_menuCell == null) return;

            // Just assign null
            _menuCell.Value = _menuCell.Style.DataSourceNullValue;
        }

        /// <summary>
        /// Event for binary open file
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void tsmiOpen_Click(object sender, EventArgs e)
        {
            if (_menuCell == null) return;

            // The dialog is static, so every editor shares it, along with the last folder and file
            // chosen.
            if (_cmsOpenFileDlg == null)
            {
                _cmsOpenFileDlg = new OpenFileDialog();
                _cmsOpenFileDlg.Multiselect = false;
                _cmsOpenFileDlg.DefaultExt = "*.*";
                _cmsOpenFileDlg.Filter = "All files (*.*)|*.*";
            }
            // Only Cancel aborts the load.
            if (_cmsOpenFileDlg.ShowDialog(this) == DialogResult.Cancel)
                return;

            try
            {
                _menuCell.Value = Utils.LoadByteArray(_cmsOpenFileDlg.FileName);
            }
            catch(System.Exception exc)
            {
                AppServices.LogService.Instance.Write(exc);

                MessageBoxProvider.Instance.Show(exc.Message, "Open File Error");
            }
        }

        /// <summary>
        /// Event for saving binary file
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void tsmiSave_Click(object sender, EventArgs e)
        {
            if (_menuCell == null) return;

            // A new save dialog is built on every call, so no earlier choice carries over.
            SaveFileDialog _cmsOpenFileDlg = new SaveFileDialog();
            _cmsOpenFileDlg.DefaultExt = "*.*";
            _cmsOpenFileDlg.Filter = "All (*.*)|*.*";
            _cmsOpenFileDlg.InitialDirectory = this.FileLocation;

            // The file name is made from the row, the column and the detected content. Row 3,
            // column 2 holding PNG data gives "Data_r3_c2.png".
            byte[] current = (byte[])_menuCell.Value;

            // Try to use correct extension
            _cmsOpenFileDlg.FileName = 
                string.Format("{0}_r{1}_c{2}{3}", "Data", _menuCell.RowIndex, _menuCell.ColumnIndex, GetExtension(current));
        

            if (_cmsOpenFileDlg.ShowDialog(this) != DialogResult.OK)
                return;

            try
            {
				// FileMode.Create truncates any existing file of that name before the bytes are
				// written.
				using (FileStream fs = new FileStream(_cmsOpenFileDlg.FileName, FileMode.Create))
				{
					fs.Write(current, 0, current.Length);
				}
            }
            catch(System.Exception exc)
            {
                AppServices.LogService.Instance.Write(exc);
                MessageBoxProvider.Instance.Show(exc.Message, "Save to File Error");
            }
        }
	
        protected string GetExtension(byte[] data)
        {
			ContentDetector cd = new ContentDetector();
			ContentType ext = cd.GetContentType(data);

			// The checks run in order and the first match wins. Image formats not listed here, and
			// all non-image content, fall through to ".bin".
			if (cd.IsContentType(ext, ContentType.Image)) 
			{
				if (cd.IsImageOfType(data, ImageContentType.Bmp))	 return ".bmp";
				if (cd.IsImageOfType(data, ImageContentType.Gif))    return ".gif";
				if (cd.IsImageOfType(data, ImageContentType.Ico))    return ".ico";
				if (cd.IsImageOfType(data, ImageContentType.Jpeg))   return ".jpg";
				if (cd.IsImageOfType(data, ImageContentType.Png))    return ".png";
			}
            // The result always starts with a dot. It is used both in file names and in the tag's
            // FileType.
            return ".bin";        
        }

        /// <summary>
        /// Handler for converting byte arrays into images
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void dgvGrid_CellFormatting(
            object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Just convert data blobs to bitmaps if we can
            DataGridViewColumn col = this.dgvGrid.Columns[e.ColumnIndex];
            if (col.ValueType == typeof(byte[]))
            {
                Bitmap output = null;

                // Only actual byte arrays are converted. A DBNull value in a byte[] column is left
                // for the grid to format.
                if (e.Value is byte[])
                {
                    byte[] data = (byte[])e.Value;
                    string ext = this.GetExtension(data);

                    ContentDetector cd = new ContentDetector();
                    bool isImage = cd.IsImage(data);
                    if (isImage)
                    {
                        // A new bitmap is decoded each time the cell is formatted. Its tag carries
                        // the blob length and the extension for tooltips.
                        output = Utils.Bytes2Bitmap(data);
                        output.Tag = new SpecializedImageTag(SpecializedImageTagType.Bitmap, 
                            data.Length, ext);
                    }
                    else
                    {
                        // We only need one instance
                        if (_binaryImage == null)
                        {
                            // One shared bitmap stands in for every non-image blob. DoDoubleClick
                            // skips any image tagged File, so this icon never opens in the image
                            // viewer.
                            _binaryImage = Resources.binaryfile;
                            _binaryImage.Tag = new SpecializedImageTag(
                                SpecializedImageTagType.File, data.Length, ext);
                        }
                        output = _binaryImage;
                    }
                    e.Value = output;
                }

                // Do the new value if we need it
                if (output != null) e.Value = output;
            }
        }

		#endregion Protected methods
		
		#region IDocTypeSaveable Members
		
		/// <summary>
        /// Whether or not the document is dirty, 
        /// which indicates we have unsaved data
        /// </summary>
        /// <returns>True if there are changes awaiting saving</returns>
		public bool IsDirty()
		{
			// Dirtiness depends only on the dataset having at least one table; row and cell edits
			// are not tracked. A dataset with one table counts as dirty straight after being
			// loaded or saved, so the Save button stays enabled.
			bool output = (this.DataSet != null && this.DataSet.Tables.Count > 0);
			return output;
		}

		/// <summary>
		/// Save myself, the method to implement
		/// </summary>
		/// <param name="saveAs">When true, the user is asked for a new file</param>
		/// <returns>True if the save failed</returns>
		public bool DoSave(bool saveAs)
		{
			// The return value means failure: true is failed, false is succeeded. In MemoryEditing
			// mode nothing is written, fail stays false, and DataSetSaved is still raised.
			bool fail = false;
			// Only save if we're in the right mode to
			if (this.EditMode != EditModeType.MemoryEditing)
			{
				fail = this.OnSaveToFile();
			}

			// A cancelled save dialog counts as a failure, because OnSaveToFile returns true, so
			// DataSetSaved is only raised after a write that did not throw, or in MemoryEditing
			// mode.
			if (!fail) OnDataSetSaved(new EventArgs());
			
			return fail;
		}

        #endregion IDocTypeSaveable Members

        #region Private methods

		/// <summary>
		/// Event for saving a table from a dataset
		/// </summary>
		/// <param name="sender">Event source</param>
		/// <param name="e">Event arguments</param>
		private void tsbSave_Click(object sender, EventArgs e)
		{
			this.DoSave(false);
		}

		/// <summary>
		/// Event for saving to an xml file
		/// </summary>
		/// <returns>True if it failed</returns>
		public bool OnSaveToFile()
		{
			// Create save dialog
			if (this._savedlg == null)
			{
				// The filter and directory are set once. The file name is reset on every call so
				// the dialog always proposes the current FileName.
				this._savedlg = new SaveFileDialog();
				// Persist extension
				this._savedlg.DefaultExt = "*" + DEFAULT_XML_FILE_EXTENSION;
                this._savedlg.Filter = 
                    string.Format("Binary Dataset (*{0})|*{0}|XML Dataset (*{1})|*{1};*.xml|All (*.*)|*.*",
                    ".binobj", DEFAULT_XML_FILE_EXTENSION);
                // Show the XML dataset filter first
                this._savedlg.FilterIndex = 2;
                this._savedlg.InitialDirectory = this.FileLocation;
			}

            // Allow reset to source path
            this._savedlg.FileName = this.FileName;

			if (this._savedlg.ShowDialog(this) != DialogResult.OK)
			{
				// Cancelling returns true, which callers treat as a failed save.
				return true;
			}
			else
			{
                // Remember name on a save to allow easy re-saving
                this._filename = this._savedlg.FileName;
                
                // _filename is already updated at this point, so the chosen name is remembered
                // even when SaveToFile fails.
                return this.SaveToFile(this._savedlg.FileName);
			}
		}

        /// <summary>
        /// Save the dataset to the specified filename
        /// </summary>
        /// <param name="filename">Name of file</param>
        /// <returns>True if the save failed</returns>
        public bool SaveToFile(string filename)
        {
            bool fail = false;

            try
            {
                // The extension is compared upper-cased, so "data.xml" and "DATA.XML" both take
                // the XML branch. Every other extension, including .binobj, is written by
                // BasicObjectFile.
                string thisExtension = System.IO.Path.GetExtension(
                    filename.Trim().ToUpper());

                // Handle the XML extension
                if (thisExtension == ".XML")
                {
                    // WriteSchema stores the table schema alongside the rows, so column types
                    // survive a ReadXml round trip.
                    this.DataSet.WriteXml(filename,
                        System.Data.XmlWriteMode.WriteSchema);
                    fail = false;
                }

                // Handle new extension for excel
                else if (thisExtension == ".XLS")
                {
                    DataXForm.ExportToExcel(this.DataSet, filename);
                    fail = false;
                }
                else
                {
                    BasicObjectFile.Save(filename, this.DataSet);
                    fail = false;
                }
            }
            catch (Exception exc)
            {
                fail = true;
                AppServices.LogService.Instance.Write(exc);
                MessageBoxProvider.Instance.Show(exc.Message, "Save error");
            }

            // A failed save clears ExistsOnDisk, even for a dataset that was loaded from disk
            // earlier.
            this._existsOnDisk = !fail;
            return fail;
        } 

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tsDataset = new System.Windows.Forms.ToolStrip();
            this.tsbOpen = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.tstxtName = new System.Windows.Forms.ToolStripTextBox();
            this.tsep2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tscmboTables = new System.Windows.Forms.ToolStripComboBox();
            this.tslRecordCount = new System.Windows.Forms.ToolStripLabel();
            this.tsbNewTable = new System.Windows.Forms.ToolStripButton();
            this.tsbSQL = new System.Windows.Forms.ToolStripButton();
            this.tsep3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbColumns = new System.Windows.Forms.ToolStripButton();
            this.tsbDelTable = new System.Windows.Forms.ToolStripButton();
            this.tsbClearTable = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lblEmptyDS = new System.Windows.Forms.Label();
            this.dgvGrid = new AllaRia.Core.Controls.DFGrid();
            this.tsDataset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // tsDataset
            // 
            this.tsDataset.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsDataset.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbOpen,
            this.tsbSave,
            this.tsSep1,
            this.toolStripLabel2,
            this.tstxtName,
            this.tsep2,
            this.toolStripLabel1,
            this.tscmboTables,
            this.tslRecordCount,
            this.tsbNewTable,
            this.tsbSQL,
            this.tsep3,
            this.tsbColumns,
            this.tsbDelTable,
            this.tsbClearTable});
            this.tsDataset.Location = new System.Drawing.Point(0, 0);
            this.tsDataset.Name = "tsDataset";
            this.tsDataset.Size = new System.Drawing.Size(563, 25);
            this.tsDataset.TabIndex = 0;
            this.tsDataset.Text = "Dataset";
            // 
            // tsbOpen
            // 
            this.tsbOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbOpen.Image = global::AllaRia.Core.Properties.Resources.openfile;
            this.tsbOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOpen.Name = "tsbOpen";
            this.tsbOpen.Size = new System.Drawing.Size(23, 22);
            this.tsbOpen.Text = "Open";
            this.tsbOpen.ToolTipText = "Open from File";
            this.tsbOpen.Click += new System.EventHandler(this.tsbOpen_Click);
            // 
            // tsbSave
            // 
            this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSave.Enabled = false;
            this.tsbSave.Image = global::AllaRia.Core.Properties.Resources.save;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(23, 22);
            this.tsbSave.Text = "Save";
            this.tsbSave.ToolTipText = "Save the DataSet";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // tsSep1
            // 
            this.tsSep1.Name = "tsSep1";
            this.tsSep1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(82, 22);
            this.toolStripLabel2.Text = "DataSet Name";
            // 
            // tstxtName
            // 
            this.tstxtName.MaxLength = 255;
            this.tstxtName.Name = "tstxtName";
            this.tstxtName.Size = new System.Drawing.Size(100, 25);
            this.tstxtName.ToolTipText = "Name of the DataSet";
            this.tstxtName.TextChanged += new System.EventHandler(this.tstxtName_TextChanged);
            // 
            // tsep2
            // 
            this.tsep2.Name = "tsep2";
            this.tsep2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(41, 22);
            this.toolStripLabel1.Text = "Tables";
            // 
            // tscmboTables
            // 
            this.tscmboTables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscmboTables.Enabled = false;
            this.tscmboTables.Name = "tscmboTables";
            this.tscmboTables.Size = new System.Drawing.Size(121, 25);
            this.tscmboTables.SelectedIndexChanged += new System.EventHandler(this.tscmboTables_SelectedIndexChanged);
            // 
            // tslRecordCount
            // 
            this.tslRecordCount.Name = "tslRecordCount";
            this.tslRecordCount.Size = new System.Drawing.Size(55, 22);
            this.tslRecordCount.Text = "0 records";
            // 
            // tsbNewTable
            // 
            this.tsbNewTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNewTable.Image = global::AllaRia.Core.Properties.Resources.table_add;
            this.tsbNewTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNewTable.Name = "tsbNewTable";
            this.tsbNewTable.Size = new System.Drawing.Size(23, 22);
            this.tsbNewTable.Text = "New Table";
            this.tsbNewTable.ToolTipText = "Add New Table";
            this.tsbNewTable.Click += new System.EventHandler(this.tsbNewTable_Click);
            // 
            // tsbSQL
            // 
            this.tsbSQL.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSQL.Image = global::AllaRia.Core.Properties.Resources.table_from_query;
            this.tsbSQL.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSQL.Name = "tsbSQL";
            this.tsbSQL.Size = new System.Drawing.Size(23, 22);
            this.tsbSQL.Text = "SQL Query";
            this.tsbSQL.ToolTipText = "Add New Table From SQL Query";
            this.tsbSQL.Click += new System.EventHandler(this.tsbSQL_Click);
            // 
            // tsep3
            // 
            this.tsep3.Name = "tsep3";
            this.tsep3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbColumns
            // 
            this.tsbColumns.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbColumns.Enabled = false;
            this.tsbColumns.Image = global::AllaRia.Core.Properties.Resources.column_modify;
            this.tsbColumns.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbColumns.Name = "tsbColumns";
            this.tsbColumns.Size = new System.Drawing.Size(23, 22);
            this.tsbColumns.Text = "Modify";
            this.tsbColumns.ToolTipText = "Modify Table";
            this.tsbColumns.Click += new System.EventHandler(this.tsbColumns_Click);
            // 
            // tsbDelTable
            // 
            this.tsbDelTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelTable.Enabled = false;
            this.tsbDelTable.Image = global::AllaRia.Core.Properties.Resources.table_del;
            this.tsbDelTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelTable.Name = "tsbDelTable";
            this.tsbDelTable.Size = new System.Drawing.Size(23, 20);
            this.tsbDelTable.Text = "Delete Table";
            this.tsbDelTable.Click += new System.EventHandler(this.tsbDelTable_Click);
            // 
            // tsbClearTable
            // 
            this.tsbClearTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbClearTable.Enabled = false;
            this.tsbClearTable.Image = global::AllaRia.Core.Properties.Resources.table_clear;
            this.tsbClearTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClearTable.Name = "tsbClearTable";
            this.tsbClearTable.Size = new System.Drawing.Size(23, 20);
            this.tsbClearTable.Text = "Clear";
            this.tsbClearTable.ToolTipText = "Clear Table Data";
            this.tsbClearTable.Click += new System.EventHandler(this.tsbClearTable_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // lblEmptyDS
            // 
            this.lblEmptyDS.BackColor = System.Drawing.SystemColors.Control;
            this.lblEmptyDS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEmptyDS.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblEmptyDS.Location = new System.Drawing.Point(0, 0);
            this.lblEmptyDS.Name = "lblEmptyDS";
            this.lblEmptyDS.Size = new System.Drawing.Size(563, 360);
            this.lblEmptyDS.TabIndex = 2;
            this.lblEmptyDS.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dgvGrid
            // 
            this.dgvGrid.AllowDoubleClickViewing = false;
            this.dgvGrid.AllowUserToAddRows = false;
            this.dgvGrid.AllowUserToDeleteRows = false;
            this.dgvGrid.AllowUserToOrderColumns = true;
            this.dgvGrid.AllowUserToResizeRows = false;
            this.dgvGrid.AlwaysHideColumns = new string[0];
            this.dgvGrid.AlwaysShowColumns = new string[0];
            this.dgvGrid.AutoHideForeignKeys = false;
            this.dgvGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGrid.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvGrid.Location = new System.Drawing.Point(0, 25);
            this.dgvGrid.MultiSelect = false;
            this.dgvGrid.Name = "dgvGrid";
            this.dgvGrid.ReadOnly = true;
            this.dgvGrid.SelectOnRightClick = true;
            this.dgvGrid.Size = new System.Drawing.Size(563, 335);
            this.dgvGrid.SizeToContent = new string[0];
            this.dgvGrid.SizeToHeader = new string[0];
            this.dgvGrid.StretchLastColumn = false;
            this.dgvGrid.TabIndex = 1;
            this.dgvGrid.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvGrid_UserAddedRow);
            this.dgvGrid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvGrid_RowEnter);
            this.dgvGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvGrid_CellDoubleClick);
            this.dgvGrid.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvGrid_RowsAdded);
            this.dgvGrid.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dgvGrid_CellContextMenuStripNeeded);
            this.dgvGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvGrid_CellFormatting);
            this.dgvGrid.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvGrid_UserDeletedRow);
            this.dgvGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvGrid_DataError);
            this.dgvGrid.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dgvGrid_CellToolTipTextNeeded);
            this.dgvGrid.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgvGrid_RowsRemoved);
            // 
            // DataSetEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvGrid);
            this.Controls.Add(this.tsDataset);
            this.Controls.Add(this.lblEmptyDS);
            this.Name = "DataSetEditorControl";
            this.Size = new System.Drawing.Size(563, 360);
            this.Load += new System.EventHandler(this.DataSetEditorControl_Load);
            this.tsDataset.ResumeLayout(false);
            this.tsDataset.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        #region Private Members

		private System.Windows.Forms.ToolStrip tsDataset;
		private System.Windows.Forms.ToolStripButton tsbOpen;
		private System.Windows.Forms.ToolStripButton tsbSave;
		private System.Windows.Forms.ToolStripSeparator tsSep1;
		private System.Windows.Forms.ToolStripComboBox tscmboTables;
		private AllaRia.Core.Controls.DFGrid dgvGrid;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton tsbNewTable;
		private System.Windows.Forms.ToolStripButton tsbDelTable;
		private System.Windows.Forms.ToolStripSeparator tsep3;
		private System.Windows.Forms.ToolStripButton tsbColumns;
		private System.Windows.Forms.ToolStripButton tsbClearTable;
		private System.Windows.Forms.ToolStripButton tsbSQL;
		private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox tstxtName;
        private System.Windows.Forms.ToolStripSeparator tsep2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.Label lblEmptyDS;
		private ToolStripLabel tslRecordCount;

		private System.ComponentModel.IContainer components;
        #endregion		

        #region Other internal classes

        /// <summary>
        /// Info about special images we display in our content control
        /// </summary>
        public class SpecializedImageTag
        {
            /// <summary>
            /// Type of image it is
            /// </summary>
            public SpecializedImageTagType TagType;

            /// <summary>
            /// Size of the data
            /// </summary>
            public int DataSize;

            /// <summary>
            /// Type of file the image was, when known.  eg: jpeg, bmp, etc.  Empty
            /// when unknown.
            /// </summary>
            public string FileType = string.Empty;
    
            /// <summary>
            /// Construct attributed tag
            /// </summary>
            /// <param name="type">Type of image tag it is</param>
            /// <param name="size">Size of the structure it represents</param>
            /// <param name="fileType">Type of file the image was</param>
            public SpecializedImageTag(SpecializedImageTagType type, int size, string fileType)
            {
                // For non-image data, DataSize is the blob length in bytes and FileType is the
                // extension from GetExtension, ".bin" when no image type is recognised.
                this.TagType = type;
                this.DataSize = size;
                this.FileType = fileType;
            }
        }

        /// <summary>
        /// Descriptive type of tagged images
        /// </summary>
        public enum SpecializedImageTagType
        {
            /// <summary>
            /// Not a specialized image tag
            /// </summary>
            None = 0,
            /// <summary>
            /// Regular image
            /// </summary>
            Bitmap = 1,
            /// <summary>
            /// Null 
            /// </summary>
            Null = 2,
            /// <summary>
            /// Non image content
            /// </summary>
            File = 3
        }

        #endregion Other internal classes
	}

	#endregion DataSetEditorControl class
}
