/*
 * Displays the outcome of a web service call inside a WinForms user control. Callers set
 * Connection and MethodName, then assign Results or Exception; each setter runs OnUpdateResults,
 * which picks one of four overlapping views: a text box for exceptions and plain text, a web
 * browser for HTML, a data grid for tables, and a property grid for other objects. Byte arrays are
 * checked for text content, and XML is parsed into a DataSet that is fed back through Results.
 * Non-table results are converted to a DataSet and written back to _results, so the table combo
 * and the Save button work on the converted data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AllaRia.Core;
using System.Xml;
using AllaRia.Core.AppServices;
using AllaRia.Core.Data;
using AllaRia.Core.Viewers;
using AllaRia.Core.Controls.UIEditors;

namespace AllaRia.WebServices.UI
    {
    /// <summary>
    /// Viewer for WebService results
    /// </summary>
    /// <remarks>Provides data-dependent grids if the result is data-based, otherwise, it prints the text result.</remarks>
    public class ActionResultViewer : System.Windows.Forms.UserControl
        {

        #region Fields
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsReExec;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel tslblTable;
        private System.Windows.Forms.ToolStripComboBox tscmboTable;
        private System.Windows.Forms.DataGridView dgvResults;
        private System.Windows.Forms.TextBox txtInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel tslblRecordCount;
        private System.Windows.Forms.ContextMenuStrip cmsGrid;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.PropertyGrid pgClass;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.WebBrowser webBrowser1;

        /// <summary>
        /// Not read by any display path except DisplayActionException, which prints it as the
        /// service header. Setting it alone does not refresh the toolbar, because UpdateControls
        /// runs only on Load and after each results update.
        /// </summary>
        private IWSConnection _conn;
        private string _methodName;
        /// <summary>
        /// Can hold the caller's object, or the DataSet that TranslateResultsForGrid or
        /// DisplayXMLFormattedValue built from it.
        /// </summary>
        private object _results;
        private Exception _exception;
        private string _filelocParams;
        private string _tempXMLFileName;
        /// <summary>
        /// Maps each member name to its PropertyInfo or FieldInfo, so DynamicProps_GetValue can
        /// read the current Results on demand. When a property and a field share a name, the field
        /// is added second and wins.
        /// </summary>
        private Hashtable _classitems;
        /// <summary>
        /// Static, so one viewer form of each kind is shared by every instance of this control.
        /// </summary>
        private static ImageDisplayForm _imgViewer;
        private static StringDisplayForm _txtViewer;
        /// <summary>
        /// Created once and reused, so its InitialDirectory reflects FileLocParams only as it was
        /// on the first save.
        /// </summary>
        private SaveFileDialog _savedlg;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Connection used to retrieve Results
        /// </summary>
        public IWSConnection Connection
            {
            get { return _conn; }
            set { _conn = value; }
            }

        /// <summary>
        /// Method used to retrieve the Results
        /// </summary>
        public string MethodName
            {
            get { return _methodName; }
            set { _methodName = value; }
            }

        /// <summary>
        /// Results retrieved
        /// </summary>
        public object Results
            {
            get { return _results; }
            set
                {
                // Clearing the exception keeps at most one of Results and Exception non-null when
                // both are set through these setters.
                _results = value;
                _exception = null;
                OnUpdateResults();
                }
            }

        /// <summary>
        /// Gets or sets the exception. Setting the exception will also delete the results
        /// </summary>
        public Exception Exception
            {
            get { return _exception; }
            set
                {
                _exception = value;
                // Set to null before the redisplay, so OnUpdateResults takes its exception branch.
                _results = null;
                OnUpdateResults();
                }
            }

        /// <summary>
        /// Folder where saving/loading parameter sets will take place
        /// </summary>
        public string FileLocParams
            {
            get
                {
                if (_filelocParams == null)
                    {
                    // Built lazily from the application root, so the result is "<root>\ParamSets"
                    // unless a caller assigned a value first.
                    _filelocParams = AllaRia.Core.Utils.GetAppRootFolder() + @"\ParamSets";
                    }
                return _filelocParams;
                }
            set { _filelocParams = value; }
            }

        /// <summary>
        /// Temporary XML file name
        /// </summary>
        protected string TempXMLFileName
            {
            get
                {
                if (_tempXMLFileName == null)
                    {
                    // A new GUID makes each instance's name distinct. The name exists only once
                    // this getter has run, which is what OnHandleDestroyed checks.
                    _tempXMLFileName = Path.GetTempPath() + Guid.NewGuid() + ".xml";
                    }
                return _tempXMLFileName;
                }
            }

        #endregion Properties

        public ActionResultViewer()
            {
            InitializeComponent();
            }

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

        #region Component Designer generated code
        /// <summary>
        /// All four result views start hidden and the toolbar starts disabled. Their designer
        /// positions and sizes are overridden by the Fill docking in MoveControls.
        /// </summary>
        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionResultViewer));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsReExec = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tslblTable = new System.Windows.Forms.ToolStripLabel();
            this.tscmboTable = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tslblRecordCount = new System.Windows.Forms.ToolStripLabel();
            this.dgvResults = new System.Windows.Forms.DataGridView();
            this.cmsGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtInfo = new System.Windows.Forms.TextBox();
            this.pgClass = new System.Windows.Forms.PropertyGrid();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResults)).BeginInit();
            this.cmsGrid.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStrip1
            //
            this.toolStrip1.Enabled = false;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tsReExec,
                this.tsbSave,
                this.toolStripSeparator1,
                this.tslblTable,
                this.tscmboTable,
                this.toolStripSeparator2,
                this.tslblRecordCount});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(474, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            //
            // tsReExec
            //
            this.tsReExec.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsReExec.Image = ((System.Drawing.Image)(resources.GetObject("tsReExec.Image")));
            this.tsReExec.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsReExec.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsReExec.Name = "tsReExec";
            this.tsReExec.Size = new System.Drawing.Size(23, 22);
            this.tsReExec.Text = "Re-run";
            this.tsReExec.ToolTipText = "Re-execute the operation";
            this.tsReExec.Visible = false;
            this.tsReExec.Click += new System.EventHandler(this.tsReExec_Click);
            //
            // tsbSave
            //
            this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSave.Enabled = false;
            this.tsbSave.Image = global::AllaRia.WebServices.Properties.Resources.save;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(23, 22);
            this.tsbSave.Text = "Save";
            this.tsbSave.ToolTipText = "Save to File";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            //
            // tslblTable
            //
            this.tslblTable.Name = "tslblTable";
            this.tslblTable.Size = new System.Drawing.Size(33, 22);
            this.tslblTable.Text = "Table";
            //
            // tscmboTable
            //
            this.tscmboTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscmboTable.Name = "tscmboTable";
            this.tscmboTable.Size = new System.Drawing.Size(200, 25);
            this.tscmboTable.ToolTipText = "Select a dataset table to display";
            this.tscmboTable.SelectedIndexChanged += new System.EventHandler(this.tscmboTable_SelectedIndexChanged);
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            //
            // tslblRecordCount
            //
            this.tslblRecordCount.Name = "tslblRecordCount";
            this.tslblRecordCount.Size = new System.Drawing.Size(55, 22);
            this.tslblRecordCount.Text = "0 Records";
            //
            // dgvResults
            //
            this.dgvResults.AllowUserToAddRows = false;
            this.dgvResults.AllowUserToDeleteRows = false;
            this.dgvResults.AllowUserToOrderColumns = true;
            this.dgvResults.AllowUserToResizeRows = false;
            this.dgvResults.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvResults.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvResults.ContextMenuStrip = this.cmsGrid;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvResults.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvResults.Location = new System.Drawing.Point(21, 64);
            this.dgvResults.Name = "dgvResults";
            this.dgvResults.ReadOnly = true;
            this.dgvResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvResults.Size = new System.Drawing.Size(191, 141);
            this.dgvResults.TabIndex = 5;
            this.dgvResults.Visible = false;
            this.dgvResults.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvResults_CellContentDoubleClick);
            //
            // cmsGrid
            //
            this.cmsGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.copyToolStripMenuItem});
            this.cmsGrid.Name = "cmsGrid";
            this.cmsGrid.Size = new System.Drawing.Size(111, 26);
            //
            // copyToolStripMenuItem
            //
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            //
            // txtInfo
            //
            this.txtInfo.Enabled = false;
            this.txtInfo.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInfo.Location = new System.Drawing.Point(43, 231);
            this.txtInfo.Multiline = true;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.ReadOnly = true;
            this.txtInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtInfo.Size = new System.Drawing.Size(100, 20);
            this.txtInfo.TabIndex = 6;
            this.txtInfo.Visible = false;
            this.txtInfo.WordWrap = false;
            //
            // pgClass
            //
            this.pgClass.Location = new System.Drawing.Point(179, 211);
            this.pgClass.Name = "pgClass";
            this.pgClass.Size = new System.Drawing.Size(130, 130);
            this.pgClass.TabIndex = 7;
            this.pgClass.Visible = false;
            //
            // webBrowser1
            //
            this.webBrowser1.Location = new System.Drawing.Point(270, 62);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(160, 143);
            this.webBrowser1.TabIndex = 8;
            this.webBrowser1.Visible = false;
            //
            // ActionResultViewer
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.pgClass);
            this.Controls.Add(this.txtInfo);
            this.Controls.Add(this.dgvResults);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ActionResultViewer";
            this.Size = new System.Drawing.Size(474, 364);
            this.Load += new System.EventHandler(this.ActionResultViewer_Load);
            this.Resize += new System.EventHandler(this.ActionResultViewer_Resize);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResults)).EndInit();
            this.cmsGrid.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
            }
        #endregion

        /// <summary>
        /// Deletes any temporary files when destroyed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
            {
            base.OnHandleDestroyed(e);
            // Only a name that TempXMLFileName actually produced is deleted. File.Delete does
            // nothing if the file was never written.
            if (_tempXMLFileName != null)
                {
                File.Delete(_tempXMLFileName);
                }
            }

        /// <summary>
        /// Update all controls
        /// </summary>
        public void UpdateControls()
            {
            // Runs at the end of every OnUpdateResults, so it overrides the pgClass.Enabled value
            // that DisplayClass sets. With no connection, the property grid ends up disabled.
            toolStrip1.Enabled = (Connection != null);
            tsReExec.Enabled = Connection != null;
            tscmboTable.Enabled = this.IsDataSetResult;
            txtInfo.Enabled = Connection != null;
            pgClass.Enabled = Connection != null;

            // Save is enabled only for DataSet results, which the cast in tsbSave_Click relies on.
            tsbSave.Enabled = this.IsDataSetResult;
            }

        /// <summary>
        /// Is the result a dataset?
        /// </summary>
        public bool IsDataSetResult
            {
            get
                {
                // This is an exact type match, so a class derived from DataSet returns false.
                if (Results != null && Results.GetType() == typeof(DataSet))
                    return true;
                return false;
                }
            }

        public bool IsFileResult
            {
            get
                {
                // Like IsDataSetResult, this is an exact type check, so only a plain byte[] counts
                // as a file.
                return Results != null && Results.GetType() == typeof(byte[]);
                }
            }

        public void OnUpdateResults()
            {
            // The branch order sets priority: exception first, then raw bytes, then an XML or HTML
            // string, then grid or class display. With neither Results nor Exception set, every
            // view is hidden.
            if (this.Results != null || this.Exception != null)
                {
                if (Exception != null)
                    {
                    DisplayActionException(this.Exception);
                    }
                else if (IsFileResult)
                    {
                    DisplayFile((byte[])this.Results);
                    }
                else if ((Results is string) && IsXMLFormat((string)Results))
                    {
                    DisplayXMLFormattedValue((string)Results);
                    }
                else
                    {
                    // This can replace _results with a DataSet and reset the table combo. It runs
                    // before the grid is bound, so the combo's selection handler cannot leave the
                    // grid empty.
                    object v = TranslateResultsForGrid(this.Results);
                    // The result is null when the converted DataSet has no tables, or when a
                    // NoLockCustomClass has no Properties value.
                    if (v != null)
                        {
                        dgvResults.DataSource = v;
                        dgvResults.AutoResizeColumns();
                        dgvResults.Visible = true;
                        tslblRecordCount.Text = string.Format("{0} records", dgvResults.RowCount);
                        pgClass.Visible = false;
                        webBrowser1.Visible = false;
                        }
                    else
                        {
                        // This reads Results after translation, so it may receive the DataSet
                        // built from the original value rather than the original object.
                        DisplayClass(this.Results);
                        }
                    txtInfo.Visible = false;
                    }
                }
            else
                {
                dgvResults.Visible = false;
                pgClass.Visible = false;
                webBrowser1.Visible = false;
                txtInfo.Visible = false;

                dgvResults.DataSource = null;
                tslblRecordCount.Text = "0 records";
                }
            // Runs even after nested displays, so the toolbar state always follows the final
            // Results.
            UpdateControls();
            }

        /// <summary>
        /// The class is shown as a PropertyBag whose specs mirror every public property, then every
        /// public field, of the runtime type. Values are not copied here: the GetValue event pulls
        /// each one from Results when the grid asks for it.
        /// </summary>
        private void DisplayClass(object result)
            {
            tslblRecordCount.Text = "Class: " + result.GetType().FullName;
            dgvResults.Visible = false;
            webBrowser1.Visible = false;
            pgClass.Visible = true;
            pgClass.Enabled = true;

            try
                {
                // Rebuilt on each call, so entries from a previous result cannot answer for the
                // new one.
                _classitems = new Hashtable();

                // Create a property grid and fill it with our collection of custom properties...
                PropertyBag dynamicProps = new PropertyBag();
                dynamicProps.GetValue += new PropertySpecEventHandler(DynamicProps_GetValue);

                // Now that we have created the bag, we fill it with a few properties...
                Type t = result.GetType();
                PropertyInfo[] allProps = t.GetProperties();
                foreach (PropertyInfo pi in allProps)
                    {
                    // Category "Properties" or "Fields" splits the two member kinds into separate
                    // groups in the grid. Description shows the member's full type name.
                    PropertySpec ps = new PropertySpec(pi.Name, pi.PropertyType, "Properties", null, null);
                    if (pi.PropertyType == typeof(System.Guid))
                        {
                        // Members of type Guid are given GuidUIEditor as their editor.
                        ps.EditorTypeName = typeof(GuidUIEditor).FullName;
                        }
                    ps.Description = pi.PropertyType.FullName;
                    dynamicProps.Properties.Add(ps);
                    _classitems[pi.Name] = pi;
                    }

                FieldInfo[] allFields = t.GetFields();
                foreach (FieldInfo fi in allFields)
                    {
                    PropertySpec ps = new PropertySpec(fi.Name, fi.FieldType, "Fields", null, null);
                    if (fi.FieldType == typeof(System.Guid))
                        {
                        ps.EditorTypeName = typeof(GuidUIEditor).FullName;
                        }
                    ps.Description = fi.FieldType.FullName;
                    dynamicProps.Properties.Add(ps);
                    _classitems[fi.Name] = fi;
                    }

                // Set the object to the property grid...
                pgClass.SelectedObject = dynamicProps;
                }
            catch (Exception ex)
                {
                // On failure the grid is cleared and disabled, so a partially built bag is never
                // shown.
                pgClass.Enabled = false;
                pgClass.SelectedObject = null;
                MessageBoxProvider.Instance.Show(ex.Message, "Class Display Error");
                }
            }

        /// <summary>
        /// Looks up the member by the spec's name and reads it from the current Results. A name
        /// missing from _classitems leaves e.Value unchanged.
        /// </summary>
        private void DynamicProps_GetValue(object sender, PropertySpecEventArgs e)
            {
            if (_classitems == null) return;
            object mi = _classitems[e.Property.Name];
            if (mi != null)
                {
                if (mi is PropertyInfo)
                    {
                    // A null index argument means only non-indexed properties can be read this
                    // way.
                    e.Value = ((PropertyInfo)mi).GetValue(Results, null);
                    }
                else
                    {
                    e.Value = ((FieldInfo)mi).GetValue(Results);
                    }
                }
            }


        private void ActionResultViewer_Load(object sender, EventArgs e)
            {
            // MoveControls must run before the first display, because every view relies on Fill
            // docking to cover the area below the toolbar.
            MoveControls();
            UpdateControls();
            }

        protected void MoveControls()
            {
            // All four views fill the same area, so at any moment only their Visible flags decide
            // which one the user sees.
            txtInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvResults.Dock = System.Windows.Forms.DockStyle.Fill;
            pgClass.Dock = System.Windows.Forms.DockStyle.Fill;
            webBrowser1.Dock = DockStyle.Fill;
            }

        /// <summary>
        /// Translate the data results for the grid
        /// </summary>
        /// <param name="res"></param>
        /// <returns></returns>
        /// <remarks>
        /// The constructed dataset should be stored in the Results property
        /// If Results is a dataset then tscmboTable should be set to enable it's navigation via DisplayDatasetTable.
        /// </remarks>
        public object TranslateResultsForGrid(object res)
            {
            // Null and zero-length object arrays become a one-column, one-row table, so the grid
            // shows a message instead of nothing.
            if (res == null || (res is object[] && ((object[])res).Length == 0))
                {
                DataTable dtRes = new DataTable();
                dtRes.Columns.Add("Null Results", typeof(string));
                dtRes.Rows.Add(new object[] { "Null results returned." });
                return dtRes;
                }

            object ret = res;

            string resType = res.GetType().FullName;
            bool resIsArray = res.GetType().IsArray;
            // Byte arrays skip conversion and are returned unchanged. Their type name, such as
            // "System.Byte[]", is matched as text.
            bool isByteArray = resType.Contains("System.Byte[]");
            bool resDataSet = (res.GetType() == typeof(DataSet));
            bool resIsDataTable = (res.GetType() == typeof(DataTable));
            if (resDataSet || resIsDataTable)
                {
                // Its a dataset - bind to it
                DataTable dtSelected = null;
                if (resDataSet)
                    {
                    DataSet ds = (DataSet)res;
                    // For a DataSet, the first table is shown and the combo lists every table
                    // name.
                    dtSelected = ListDataSetTables(ds, 0);
                    }
                else
                    {
                    dtSelected = (DataTable)res;
                    }
                ret = dtSelected;
                }
            else if (!isByteArray)
                {
                // Any array goes to DataXForm. For example, "System.Object[]" takes the cast
                // overload, while "System.String[]" is passed as a plain object.
                if (resIsArray || resType.Contains("Object[]"))
                    {
                    // Its a set - show the set
                    DataSet ds = null;
                    if (resType.Contains("Object[]"))
                        {
                        ds = DataXForm.ClassArrayToDataSet((object[])res, true, true);
                        }
                    else
                        {
                        ds = DataXForm.ClassArrayToDataSet(res, true, true);
                        }
                    DataTable dtSelected = ListDataSetTables(ds, 0);
                    // Written to the field, not the property, so OnUpdateResults is not
                    // re-entered. IsDataSetResult becomes true, which enables table navigation and
                    // Save.
                    _results = ds;
                    // Marking the result as a DataSet stops the final step from overwriting the
                    // table names with a single "Results" entry.
                    resDataSet = true;
                    ret = dtSelected;
                    }
                else if (res is NoLockCustomClass)
                    {
                    // A NoLockCustomClass is bound through its Properties value and keeps the
                    // single "Results" combo entry.
                    ret = ((NoLockCustomClass)res).Properties;
                    }
                else
                    {
                    // try and display it...
                    DataSet ds = DataXForm.ClassArrayToDataSet(res, true, true);
                    DataTable dtSelected = ListDataSetTables(ds, 0);
                    _results = ds;
                    resDataSet = true;
                    ret = dtSelected;
                    }
                }

            // DataTables, NoLockCustomClass values and byte arrays get a one-item combo. Setting
            // SelectedIndex raises DisplayDatasetTable, which clears the grid for non-DataSet
            // results until the caller binds the returned value.
            if (!resDataSet && !resIsDataTable)
                {
                tscmboTable.Items.Clear();
                tscmboTable.Items.Add("Results");
                tscmboTable.SelectedIndex = 0;
                }
            return ret;
            }

        /// <summary>
        /// selectedIndex must be a valid table index whenever the DataSet has tables; there is no
        /// range check. With no tables, the result is null and the combo is left empty and
        /// disabled.
        /// </summary>
        public DataTable ListDataSetTables(DataSet ds, int selectedIndex)
            {
            DataTable dt = null;
            if (ds.Tables.Count > 0)
                {
                dt = ds.Tables[selectedIndex];
                }

            tscmboTable.Items.Clear();
            tscmboTable.Enabled = ds.Tables.Count > 0;
            if (ds.Tables.Count > 0)
                {
                for (int i = 0; i < ds.Tables.Count; i++)
                    {
                    tscmboTable.Items.Add(ds.Tables[i].TableName);
                    }
                // Items.Clear has dropped the selection, so this assignment raises
                // SelectedIndexChanged and DisplayDatasetTable with this index.
                tscmboTable.SelectedIndex = selectedIndex;
                }
            return dt;
            }

        /// <summary>
        /// Rebinds the grid to the chosen table of a DataSet result. The combo calls it on every
        /// selection change.
        /// </summary>
        public void DisplayDatasetTable(int tableIndex)
            {
            if (!this.IsDataSetResult)
                {
                dgvResults.DataSource = null;
                return;
                }

            DataSet ds = (DataSet)Results;
            // An index past the last table clears the grid and leaves the record count label
            // unchanged.
            if (ds.Tables.Count > 0 && tableIndex < ds.Tables.Count)
                {
                dgvResults.DataSource = ds.Tables[tableIndex];
                tslblRecordCount.Text = string.Format("{0} records", ds.Tables[tableIndex].Rows.Count);
                }
            else
                {
                dgvResults.DataSource = null;
                }
            }

        public void DisplayFile(byte[] results)
            {
            // Bytes are shown as a web page, parsed XML, or plain text, chosen by the first
            // non-blank line. A NUL byte in the first 1024 bytes sends the data to the "cannot be
            // displayed" message.
            FileType ftype = FileType.Unknown;
            bool isXML = false;
            try
                {
                // Ensure its not a binary file ...
                int sampleSize = 1024;
                bool bad = false;
                int ci;
                // Only the first min(length, 1024) bytes are scanned. A 3000-byte array whose only
                // zero is at offset 2000 passes and is decoded as text.
                for (ci = 0; ci < Math.Min(results.Length, sampleSize); ci++)
                    {
                    if (results[ci] == 0)
                        {
                        bad = true;
                        break;
                        }
                    }
                if (bad)
                    {
                    // The throw only moves control into the catch below, which shows the
                    // non-displayable message.
                    throw new Exception();
                    }
                string txt = Utils.UTF8ByteArrayToString(results);
                StringReader sr = new StringReader(txt);
                string firstLine = string.Empty;

                // Skips blank lines. For an empty or all-whitespace array, ReadLine returns null,
                // firstLine stays null, and the type remains Unknown.
                while (firstLine != null && firstLine.Trim().Length == 0)
                    {
                    firstLine = sr.ReadLine();
                    }

                if (firstLine != null)
                    {
                    ftype = GetFileTypeFromSample(firstLine);
                    }

                // Is it XML?
                isXML = ftype == FileType.XMLFile || ftype == FileType.HTMLFile;
                // A first line such as "Content-Type: text/html" sends the whole text, header line
                // included, to the browser.
                if (ftype == FileType.HTMLFile)
                    {
                    webBrowser1.DocumentText = txt;

                    webBrowser1.Visible = true;
                    txtInfo.Visible = false;
                    dgvResults.Visible = false;
                    pgClass.Visible = false;
                    }
                else if (isXML)
                    {
                    // This replaces Results with the parsed DataSet, or shows the parse error.
                    // A leading content-type line is not part of the XML, so only the text after it, without
                    // the blank lines that may separate it, is parsed.
                    DisplayXMLFormattedValue(firstLine.Trim().StartsWith("<") ? txt : sr.ReadToEnd().TrimStart());
                    }
                else
                    {
                    // Unknown text is shown unchanged in the text box; the visibility block below
                    // makes that box visible.
                    txtInfo.Text = txt;
                    }

                }
            catch (Exception ex)
                {
                // Its not text...
                txtInfo.Text = "The results where a byte[] and are of a type that cannot be displayed.";
                // isXML stays false here unless it was already set, so the block below switches to
                // the text box message.
                ftype = FileType.Unknown;
                }


            // Show the word wrap text...
            if (!isXML)
                {
                // Skipped when isXML is true, which also covers HTML, so the browser made visible
                // above, or the view chosen by the nested Results update, stays shown.
                webBrowser1.Visible = false;
                txtInfo.Visible = !webBrowser1.Visible;
                dgvResults.Visible = false;
                pgClass.Visible = false;
                }
            // Set last, so it replaces any record count a nested XML display wrote.
            tslblRecordCount.Text = "File";
            }

        /// <summary>
        /// Parses the content into a DataSet and assigns it to Results, which re-enters
        /// OnUpdateResults and shows it in the grid with table navigation. A parse failure is
        /// logged and shown as an exception, leaving Results unchanged.
        /// </summary>
        public void DisplayXMLFormattedValue(string content)
            {
            DataSet ds = null;
            try
                {
                ds = new DataSet();

                // try and display it...
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are skipped and no resolver is set, so parsing never fetches external
                // entities or documents.
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(new StringReader(content), settings))
                    {
                    ds.ReadXml(reader);
                    }

                // We read the XML into a dataset - trigger the datagrid bit
                this.Results = ds;

                }
            catch (Exception ex)
                {
                // The failure is shown directly, without going through the Exception setter, so
                // Results keeps its current value.
                LogService.Instance.Write(ex);
                DisplayActionException(ex);
                }
            }

        public bool IsXMLFormat(string firstLine)
            {
            // Only XML and HTML count as parseable here, so text that matches no test returns
            // false.
            FileType ft = GetFileTypeFromSample(firstLine);
            return ft == FileType.HTMLFile || ft == FileType.XMLFile;
            }

        public enum FileType
            {
            Unknown, Binary, XMLFile, HTMLFile, ImageFile
            }

        /// <summary>
        /// Classifies one line, compared after trimming and upper-casing. "Content-Type: text/xml"
        /// gives XMLFile, "content-type: text/html" gives HTMLFile, and "&lt;?xml version=..."
        /// gives XMLFile. "&lt;html&gt;" gives Unknown because it has neither a content marker nor
        /// "&lt;?".
        /// </summary>
        public ActionResultViewer.FileType GetFileTypeFromSample(string firstLine)
            {
            ActionResultViewer.FileType ftype = ActionResultViewer.FileType.Unknown;

            // 'Is a XML or HTML file
            string fl = firstLine.Trim().ToUpper();
            // A line with both CONTENT and TEXT/ is treated as a header. If it mentions both /XML
            // and /HTML, HTML wins, because it is checked second.
            if (fl.Contains("CONTENT") && fl.Contains("TEXT/"))
                {
                // It's an XML file...
                if (fl.Contains("/XML") || fl.Contains("<?XML"))
                    {
                    ftype = FileType.XMLFile;
                    }
                if (fl.Contains("/HTML"))
                    {
                    ftype = FileType.HTMLFile;
                    }
                }
            else
                {
                // Look for the <? XML thingo...
                if (fl.StartsWith("<?") && fl.Contains("XML"))
                    {
                    // Without a header, only a line that starts with "<?" and mentions XML counts,
                    // so the result is never HTMLFile here.
                    ftype = FileType.XMLFile;
                    }
                }
            return ftype;
            }

        /// <summary>
        /// Writes a right-aligned Service, URL and Method header, followed by the full exception
        /// chain, into the text box, and hides the other views.
        /// </summary>
        public void DisplayActionException(Exception ex)
            {
            StringBuilder sb = new StringBuilder();

            if (Connection != null)
                {
                sb.Append("  Service: ");
                // The service header relies on the connection's ToString, and the URL line appears
                // only when SelectedUrl is set.
                sb.Append(Connection.ToString());
                sb.Append("\r\n");
                if (Connection.SelectedUrl != null)
                    {
                    sb.Append(string.Format("      URL: {0}\r\n", Connection.SelectedUrl.ToString()));
                    }
                }
            sb.Append("   Method: ");
            sb.Append(MethodName);
            sb.Append("\r\n\r\n");

            sb.Append(GetFullExceptionText(ex));

            txtInfo.Text = sb.ToString();
            txtInfo.Visible = true;
            tslblRecordCount.Text = "Exception";
            dgvResults.Visible = false;
            webBrowser1.Visible = false;
            pgClass.Visible = false;
            }

        /// <summary>
        /// Gets the exceptions stack
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public string GetFullExceptionText(Exception ex)
            {
            StringBuilder sb = new StringBuilder();
            sb.Append(GetText(ex));
            sb.Append("\r\n\r\n");

            // Each inner exception is appended in order from outermost to innermost, and every
            // block ends with a blank line, so an exception with two inner ones yields three
            // blocks.
            Exception inner = ex.InnerException;
            while (inner != null)
                {
                sb.Append(GetText(inner));
                sb.Append("\r\n\r\n");
                inner = inner.InnerException;
                }

            return sb.ToString();
            }

        public string GetText(Exception ex)
            {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("Exception: {0}\r\n", ex.GetType().FullName));
            // Continuation lines of a multi-line message are indented to sit under the message
            // text.
            sb.Append(string.Format("  Message: {0}\r\n", ex.Message.Replace("\r\n", "\r\n\t   ")));
            if (ex.StackTrace != null)
                {
                // Each "at " in the trace gets a tab and extra spaces in front, indenting the
                // frames under the Stack label.
                sb.Append(string.Format("    Stack: \r\n{0}", ex.StackTrace.Replace("at ", "\t   at ")));
                }

            return sb.ToString();
            }

        private void ActionResultViewer_Resize(object sender, EventArgs e)
            {
            MoveControls();
            // Column widths are recomputed on each resize, as well as when the data is bound.
            dgvResults.AutoResizeColumns();
            }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // The value is null when there is nothing to copy, in which case the clipboard is left
            // untouched.
            DataObject content = dgvResults.GetClipboardContent();
            if (content != null)
                {
                Clipboard.SetDataObject(content);
                }
            }

        private void tsReExec_Click(object sender, EventArgs e)
            {
            MessageBoxProvider.Instance.Show("Not re-implemented");
            }

        private void tscmboTable_SelectedIndexChanged(object sender, EventArgs e)
            {
            // Also runs when code sets SelectedIndex in TranslateResultsForGrid and
            // ListDataSetTables, not only on user choice.
            DisplayDatasetTable(tscmboTable.SelectedIndex);
            }

        private void dgvResults_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
            {
            try
                {
                // The formatted value is used, so an image column yields an Image and a text
                // column yields a string. Other values are ignored.
                object value = dgvResults[e.ColumnIndex, e.RowIndex].EditedFormattedValue;
                if (value is Image)
                    {
                    Image img = (Image)value;
                    if (_imgViewer == null)
                        {
                        _imgViewer = new ImageDisplayForm();
                        // The size is set only when the shared form is first created, so later
                        // images open at the first image's client size.
                        _imgViewer.ClientSize = img.Size;
                        }

                    _imgViewer.Image = img;
                    _imgViewer.ShowDialog(this);
                    }
                else if (value is String)
                    {
                    string s = (string)value;

                    if (_txtViewer == null)
                        {
                        _txtViewer = new StringDisplayForm();
                        }
                    else
                        {
                        // From the second use on, a manual start position keeps the shared form
                        // where it was last placed.
                        _txtViewer.StartPosition = FormStartPosition.Manual;
                        }

                    _txtViewer.ContentText = s;
                    _txtViewer.ShowDialog(this);
                    }
                }
            catch (Exception ex)
                {
                LogService.Instance.Write(ex);
                MessageBoxProvider.Instance.Show("A problem was encountered displaying the cell's data.", "Display Error");
                }
            }

        private void tsbSave_Click(object sender, EventArgs e)
            {
            if (_savedlg == null)
                {
                _savedlg = new SaveFileDialog();
                _savedlg.DefaultExt = "*.binobj";
                _savedlg.Filter = string.Format("Binary parameter file (*{0})|*{0};*.obp|XML File (*.xml)|*.xml|All (*.*)|*.*", ".binobj");
                _savedlg.InitialDirectory = this.FileLocParams;
                }
            // The file name is reset on every save to the method name plus "_results.binobj",
            // while the folder and filter come from the dialog's first setup.
            _savedlg.FileName = this.MethodName + "_results.binobj";

            if (_savedlg.ShowDialog(this) != DialogResult.OK)
                {
                return;
                }

            try
                {
                // This cast is valid because the button is enabled only while IsDataSetResult is
                // true.
                DataSet ds = (DataSet)this.Results;
                // An ".xml" extension in any case writes XML with its schema. Any other name goes
                // to BasicObjectFile.Save.
                if (_savedlg.FileName.Trim().ToUpper().EndsWith(".XML"))
                    {
                    ds.WriteXml(_savedlg.FileName, XmlWriteMode.WriteSchema);
                    }
                else
                    {
                    BasicObjectFile.Save(_savedlg.FileName, ds);
                    }
                }
            catch (Exception ex)
                {
                LogService.Instance.Write(ex);
                MessageBoxProvider.Instance.Show(ex.Message, "Save error");
                }

            }
        }
    }
