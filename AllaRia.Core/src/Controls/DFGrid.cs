/*
 * Extends a DataGridView with column rules and cell viewers. The constructor sets a read-only grid
 * with single full-row selection and wires three handlers. Each time data binding completes,
 * columns whose names start with PK or FK may be hidden, then the show, hide and autosize name
 * lists are applied, then the last visible column is stretched, so later steps override earlier
 * ones. The name lists are kept as uppercased dictionary keys, so matching ignores case. A
 * right-click selects the row, and a double-click opens a modal image or text viewer held in
 * static fields shared by every grid, with any error only logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using AllaRia.Core.Viewers;
using AllaRia.Core.AppServices;

namespace AllaRia.Core.Controls
{
    /// <summary>
    /// An extension of the DataGridView that includes lots of extra behaviours
    /// </summary>
    public class DFGrid : DataGridView
    {
        [Description("Whether or not right-clicking on a row causes a selection")]
        [Category("Custom")]
        public bool SelectOnRightClick
        {
            get { return _selectOnRightClick; }
            set { _selectOnRightClick = value; }
        }
        bool _selectOnRightClick = true;

        [Category("Custom")]
        [Description("Whether or not the last column is stretches to fill the size of the grid")]
        public bool StretchLastColumn
        {
            get { return _stretchLastCol; }
            set { _stretchLastCol = value; }
        }
        bool _stretchLastCol = true;

        [Category("Custom")]
        [Description("Whether or not to hide foreign key columns after databinding")]
        public bool AutoHideForeignKeys
        {
            get { return _autoHideForeignKeys; }
            set { _autoHideForeignKeys = value; }
        }
        bool _autoHideForeignKeys = true;

        /// <summary>
        /// Enables/Disables showing the viewer when a cell is double-clicked in a grid
        /// </summary>
        [Description("Allows user to double-click a cell and pop up an editor")]
        [Category("Custom")]
        public bool AllowDoubleClickViewing
        {
            get { return _allowDoubleClickViewing; }
            set { _allowDoubleClickViewing = value; }
        }
        bool _allowDoubleClickViewing = true;

        /// <summary>
        /// columns to hide
        /// </summary>
        [Description("Names of columns to always hide")]
        [Category("Custom")]
        public string[] AlwaysHideColumns
        {
            get { return _alwaysHide; }
            set
            {
                // Value must not be null, since the loop below enumerates it; the map is cleared
                // first so names from a previous list stop matching.
                _alwaysHide = value;
                _alwaysHideMap.Clear();

                string colNameUpper;
                foreach (string name in _alwaysHide)
                {
                    // Keys are uppercased, so "OrderId" and "ORDERID" collapse to one entry and
                    // both match a column named "orderid" at binding time.
                    colNameUpper = name.ToUpper();
                    if (!_alwaysHideMap.ContainsKey(colNameUpper))
                        _alwaysHideMap[colNameUpper] = true;
                }
            }
        }
        /// <summary>
        /// Empty defaults let the binding handler run before any list has been set.
        /// </summary>
        string[] _alwaysHide = new string[0];
        Dictionary<string, bool> _alwaysHideMap = new Dictionary<string, bool>();

        /// <summary>
        /// columns to show at all times
        /// </summary>
        [Description("Names of columns to always show regardless of other rules")]
        [Category("Custom")]
        public string[] AlwaysShowColumns
        {
            get { return _alwaysShow; }
            set
            {
                // Rebuilt the same way as the hide map; a name in both lists ends up visible,
                // because the binding handler checks this map first.
                _alwaysShow = value;
                _alwaysShowMap.Clear();

                string colNameUpper;
                foreach (string name in _alwaysShow)
                {
                    colNameUpper = name.ToUpper();
                    if (!_alwaysShowMap.ContainsKey(colNameUpper))
                        _alwaysShowMap[colNameUpper] = true;
                }
            }
        }
        string[] _alwaysShow = new string[0];
        Dictionary<string, bool> _alwaysShowMap = new Dictionary<string, bool>();

        /// <summary>
        /// specific column size to header text
        /// </summary>
        [Description("Names of columns to size to the header width")]
        [Category("Custom")]
        public string[] SizeToHeader
        {
            get { return _sizeToHeader; }
            set
            {
                // A name in both sizing lists gets header sizing, because the binding handler
                // tests this map before the content map.
                _sizeToHeader = value;
                _sizeToHeaderMap.Clear();

                string colNameUpper;
                foreach (string name in _sizeToHeader)
                {
                    colNameUpper = name.ToUpper();
                    if (!_sizeToHeaderMap.ContainsKey(colNameUpper))
                        _sizeToHeaderMap[colNameUpper] = true;
                }
            }
        }
        string[] _sizeToHeader = new string[0];
        Dictionary<string, bool> _sizeToHeaderMap = new Dictionary<string, bool>();

        /// <summary>
        /// specific column size to cell content
        /// </summary>
        [Description("Names of columns to size to the width of the content in the displayed cells")]
        [Category("Custom")]
        public string[] SizeToContent
        {
            get { return _sizeToContent; }
            set
            {
                _sizeToContent = value;
                _sizeToContentMap.Clear();

                string colNameUpper;
                foreach (string name in _sizeToContent)
                {
                    colNameUpper = name.ToUpper();
                    if (!_sizeToContentMap.ContainsKey(colNameUpper))
                        _sizeToContentMap[colNameUpper] = true;
                }
            }
        }
        string[] _sizeToContent = new string[0];
        Dictionary<string, bool> _sizeToContentMap = new Dictionary<string, bool>();

        #region Construction
        public DFGrid()
        {
            // Users can't edit cells, select more than one row, add or delete rows, or resize
            // rows.
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ReadOnly = true;
            MultiSelect = false;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;

            // Column rules run only in the binding handler, so changing the name lists after
            // binding has no effect until the next binding completes.
            CellMouseDown += new DataGridViewCellMouseEventHandler(CustomGrid_CellMouseDown);
            DataBindingComplete += new DataGridViewBindingCompleteEventHandler(DFGrid_DataBindingComplete);
            CellDoubleClick += new DataGridViewCellEventHandler(DFGrid_CellDoubleClick);
        }
        #endregion

        #region Events Handlers
        private void DFGrid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            string colNameUpper;

            // Foreign-key hiding runs first, so the always-show list below can make a PK or FK
            // column visible again.
            if (AutoHideForeignKeys)
                HideForeignKeyColumns();


            // perform column size/display actions
            foreach (DataGridViewColumn col in Columns)
            {
                colNameUpper = col.Name.ToUpper();
                // Show is tested before hide, so a column named in both lists stays visible; a
                // column named in neither keeps whatever visibility it already had.
                if (_alwaysShowMap.ContainsKey(colNameUpper))
                {
                    col.Visible = true;
                }
                else if (_alwaysHideMap.ContainsKey(colNameUpper))
                {
                    col.Visible = false;
                }

                if (_sizeToHeaderMap.ContainsKey(colNameUpper))
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                else if (_sizeToContentMap.ContainsKey(colNameUpper))
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            }

            // autosize last column
            if (StretchLastColumn)
            {
                // Walks the columns in collection order from the end, not in display order, and
                // gives Fill to the first visible one it meets; this replaces any sizing set
                // above, so a last column listed in SizeToHeader still fills.
                for (int i = Columns.Count - 1; i >= 0; i--)
                {
                    if (Columns[i].Visible)
                    {
                        Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        break;
                    }
                }
            }
        }

        private void CustomGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Sets the selected row on a right-click if the SelectOnRightClick property is true.
            if (SelectOnRightClick && e.Button == MouseButtons.Right &&
                    this.Rows.Count >= 0 &&
                    e.RowIndex >= 0 && e.RowIndex <= this.Rows.Count)
            {
                // With MultiSelect off, selecting this row clears the previous selection.
                Rows[e.RowIndex].Selected = true;
            }
        }

        /// <summary>
        /// This method has to be called after the DataGridView is bound.
        /// Common ADO.Net practice to name primary key and foreign key
        /// columns with PK and FK prefix.
        /// By default, this method will hide any Columns that have a PK or FK prefix.
        /// </summary>
        public void HideForeignKeyColumns()
        {
            string colNameUpper;
            foreach (DataGridViewColumn col in Columns)
            {
                colNameUpper = col.Name.ToUpper();
                // Matching is on the uppercased name prefix only, so "fkCustomer" and "PKey" are
                // hidden, as is any other name that begins with those two letters.
                if (colNameUpper.StartsWith("FK") || colNameUpper.StartsWith("PK"))
                    col.Visible = false;
            }
        }

        private void DFGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The viewer opens only when this flag is on; OnViewSelectedCell is virtual, so a
            // subclass can change what the double-click shows.
            if (AllowDoubleClickViewing)
                OnViewSelectedCell(e);
        }
        #endregion

        #region Viewer Support
        /// <summary>
        /// Shared reference to an image viewer.
        /// </summary>
        private static ImageDisplayForm _imgViewer;
        /// <summary>
        /// Shared reference to a text editor.
        /// </summary>
        private static StringDisplayForm _txtViewer;

        /// <summary>
        /// Creates a new instance of an Image Viewer
        /// </summary>
        protected virtual ImageDisplayForm CreateImageViewer()
        {
            // Called only while the static viewer is still null, so across all grids this factory
            // runs once, and the override of the first grid to show an image decides the viewer
            // type.
            return new ImageDisplayForm();
        }

        /// <summary>
        /// Creates a new String display form
        /// </summary>
        protected virtual StringDisplayForm CreateTextViewer()
        {
            return new StringDisplayForm();
        }

        /// <summary>
        /// Determines what type of cell value is selected and pops up
        /// an appropriate viewer.
        /// </summary>
        protected virtual void OnViewSelectedCell(DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridViewCell selectedCell = this[e.ColumnIndex, e.RowIndex];
                DataGridViewColumn selectedCol = this.Columns[selectedCell.ColumnIndex];
                DataTable table = this.DataSource as DataTable;
                // dataCol is the table column at the clicked grid column's index, or null when the
                // DataSource is not a DataTable.
                DataColumn dataCol = (table != null) ? table.Columns[e.ColumnIndex] : null;

                // The formatted value is what the cell displays, so an image column yields an
                // Image; numbers and dates also format to strings, which is why the text branch
                // also requires the column's ValueType to be string.
                object selectedVal = selectedCell.EditedFormattedValue;

                Image img;
                string selectedText;
                if (selectedVal is System.Drawing.Image)
                {
                    img = (System.Drawing.Image)selectedVal;

                    // create the image viewer if it doesn't exist
                    if (_imgViewer == null)
                    {
                        _imgViewer = CreateImageViewer();
                        // The client size is set only when the viewer is created, from the first
                        // image shown, capped at 100 by 100 pixels; later images reuse that size.
                        _imgViewer.ClientSize = new Size(Math.Min(100, img.Size.Width),
                                Math.Min(100, img.Size.Height));
                    }

                    // The viewer gets the raw cell value cast to a byte array, not the formatted
                    // Image tested above.
                    _imgViewer.SetImage((byte[])selectedCell.Value);

                    // Modal with this grid as owner; nothing is written back for images.
                    _imgViewer.ShowDialog(this);
                }
                else if (selectedVal is System.String && selectedCol.ValueType.FullName == "System.String")
                {
                    selectedText = (string)selectedVal;

                    // create the text viewer if it doesn't exist
                    if (_txtViewer == null)
                        _txtViewer = CreateTextViewer();
                    else
                        _txtViewer.StartPosition = FormStartPosition.Manual;

                    // disable the OK button if the column is readonly
                    _txtViewer.AllowEdit = !selectedCol.ReadOnly;

                    _txtViewer.ContentText = selectedText;
                    // For a column named "Notes" the caption reads "Notes - Cell Editor".
                    _txtViewer.Text = string.Format("{0} - Cell Editor", selectedCol.Name);

                    // The max length is applied only for DataTable sources, the only case where
                    // dataCol was looked up.
                    if (this.DataSource is System.Data.DataTable)
                        // adjust the length of the textbox to account for maxlength property in datatable
                        _txtViewer.SetMaxLength(dataCol.MaxLength);

                    // The edited text is written back only when the dialog returns OK and the
                    // column is not read-only.
                    if (_txtViewer.ShowDialog(this) == DialogResult.OK && !selectedCol.ReadOnly)
                        selectedCell.Value = _txtViewer.ContentText;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the cell lookup, the casts or the viewers is logged and
                // swallowed, so a double-click never throws out of the grid.
                LogService.Instance.Write(ex);
            }
        }
        #endregion
    }
}
