/*
 * Wraps a nullable DataSet behind a toolbar of load, edit, create and null buttons. Each button
 * handler ends by assigning Value, whose setter raises ValueChanged when the reference changes and
 * then refreshes which buttons are enabled. The static DefaultFileLocation and DBConnections are
 * shared by all instances and feed both the file dialog and the edit form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AllaRia.Core.Data;

namespace AllaRia.Core.Controls.UIEditors {
    public partial class DataSetEditor : UserControl {
        public static string DefaultFileLocation = "";
        /// <summary>
        /// Edit stays disabled while this is null once UpdateControls has run; it is also handed to
        /// the edit form as its connection list.
        /// </summary>
        public static DBConnectionDefList DBConnections = null;

        public delegate void ValueChangedEventHandler(object sender, EventArgs e);

        public DataSetEditor() {
            InitializeComponent();
        }

        /// <summary>
        /// Only an empty string falls back to DefaultFileLocation; a null assigned here is returned
        /// as null.
        /// </summary>
        public string FileLocation {
            get {
                if (_fileLocation == string.Empty) {
                    return DefaultFileLocation;
                }
                return _fileLocation;
            }

            set {
                _fileLocation = value;
            }
        }

        private string _fileLocation = "";
        public DataSet Value {
            get {
                return _value;
            }

            // DataSet != compares references, so assigning the same instance raises no event but
            // still refreshes the buttons.
            set {
                if (_value != value) {
                    _value = value;
                    OnValueChanged(EventArgs.Empty);
                }
                UpdateControls();
            }
        }

        private System.Data.DataSet _value = null;
        /// <summary>
        /// Created once and shared by all instances, so its InitialDirectory comes from whichever
        /// instance first clicked Load.
        /// </summary>
        private static System.Windows.Forms.OpenFileDialog _opendlg = null;

        public event ValueChangedEventHandler ValueChanged;
        protected virtual void OnValueChanged(EventArgs e) {
            if (ValueChanged != null) {
                ValueChanged(this, e);
            }
        }

        private void UpdateControls() {
            bool enable = Value != null;
            tsbNull.Enabled = enable;
            tsbEdit.Enabled = (enable && (DBConnections != null));
            tsbCreate.Enabled = true;
        }

        private void tsbLoad_Click(object sender, EventArgs e) {
            if (_opendlg == null) {
                _opendlg = new OpenFileDialog();
                _opendlg.Multiselect = false;
                _opendlg.DefaultExt = "*.xmlds";
                _opendlg.Filter = String.Format("Binary Dataset (*{0})|*{0};*.obp|XML Dataset (*{1})|*{1};*.xml|All (*.*)|*.*",
                            ".binobj",
                            ".xmlds");
                // FilterIndex is 1-based: 1 is the binary pair, 2 selects the XML Dataset entry
                // (*.xmlds;*.xml), and 3 is All.
                _opendlg.FilterIndex = 2;
                _opendlg.InitialDirectory = FileLocation; ;
            }

            if (_opendlg.ShowDialog(this) != DialogResult.OK) {
                return;
            }
            DataSet ds = DataSetEditorControl.LoadDataSetFromFile(_opendlg.FileName);
            // A null result from the loader leaves the current Value in place.
            if (ds != null) {
                Value = ds;
            }
        }

        private void tsbNull_Click(object sender, EventArgs e) {
            Value = null;
            UpdateControls();
        }

        private void tsbCreate_Click(object sender, EventArgs e) {
            DataSetEditForm dlg = new DataSetEditForm();
            dlg.EditMode = DataSetEditorControl.EditModeType.MemoryEditing;
            dlg.DataSet = new System.Data.DataSet();
            dlg.Connections = DBConnections;
            dlg.FileLocation = FileLocation;
            if (dlg.ShowDialog(this) == DialogResult.OK) {
                Value = dlg.DataSet;
                UpdateControls();
            }
        }

        private void tsbEdit_Click(object sender, EventArgs e) {
            DataSet ds = Value;
            DataSetEditForm dlg = new DataSetEditForm();
            dlg.EditMode = DataSetEditorControl.EditModeType.MemoryEditing;
            // The form works on a copy, so cancelling the dialog leaves the current DataSet
            // unchanged.
            dlg.DataSet = ds.Copy();
            dlg.Connections = DBConnections;
            dlg.FileLocation = FileLocation;
            if (dlg.ShowDialog(this) == DialogResult.OK) {
                Value = dlg.DataSet;
                UpdateControls();
            }
        }
    }
}
