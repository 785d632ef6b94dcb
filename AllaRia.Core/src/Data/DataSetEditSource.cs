/*
 * Carries an edited value back to a grid cell, either through the owning DataSetEditorControl or
 * by writing the cell directly. SetEditedValue stores the value first so Value reflects it. It
 * then returns the control's answer from OnSetCellValueFromEditor when a control is set, and
 * otherwise writes Cell.Value and reports true.
 */
using System.Windows.Forms;

namespace AllaRia.Core.Data
{
    public class DataSetEditSource: Viewers.IDataEditSource
    {
        DataSetEditorControl _control;
        public DataSetEditorControl Control
        {
            get { return _control; }
            set { _control = value; }
        }

        DataGridViewCell _cell;
        public DataGridViewCell Cell
        {
            get { return _cell; }
            set { _cell = value; }
        }

        /// <summary>
        /// Value stays null until SetEditedValue is called.
        /// </summary>
        public DataSetEditSource(DataSetEditorControl control, DataGridViewCell cell)
            : this(control, cell, (object)null)
        {}

        public DataSetEditSource(DataSetEditorControl control, DataGridViewCell cell, object value)
        {
            this.Control = control;
            this.Cell = cell;
            _value = value;
        }

        object _value;
        public object Value { get { return _value; } }

        public bool SetEditedValue(object editedValue)
        {
            _value = editedValue;
            if (Control != null)
            {
                return this.Control.OnSetCellValueFromEditor(this, this.Value);
            }
            else
            {
                Cell.Value = editedValue;
            }
            return true;
        }
    }
}
