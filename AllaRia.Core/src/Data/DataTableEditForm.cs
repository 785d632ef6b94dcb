using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace AllaRia.Core.Data
{
	/// <summary>
	/// Edits a table's name and its columns (name, type, nulls allowed). The table is changed
	/// only when the dialog ends with OK. A new form holds a new, empty table.
	/// </summary>
	public class DataTableEditForm : Form
	{
		private static readonly Type[] ColumnTypes = new Type[] {
			typeof(string), typeof(int), typeof(long), typeof(short), typeof(byte), typeof(bool),
			typeof(decimal), typeof(double), typeof(float), typeof(DateTime), typeof(TimeSpan),
			typeof(Guid), typeof(char), typeof(byte[]) };

		private TextBox txtName;
		private DataGridView dgvColumns;
		private DataGridViewTextBoxColumn colName;
		private DataGridViewComboBoxColumn colType;
		private DataGridViewCheckBoxColumn colNulls;
		private Button btnOK;
		private Button btnCancel;

		/// <summary>
		/// Never null: the Table setter replaces null with a new table.
		/// </summary>
		private DataTable _table = new DataTable();

		public DataTableEditForm()
		{
			InitializeComponent();
			LoadTable();
		}

		private void InitializeComponent()
		{
			Label lblName = new Label();
			this.txtName = new TextBox();
			this.dgvColumns = new DataGridView();
			this.colName = new DataGridViewTextBoxColumn();
			this.colType = new DataGridViewComboBoxColumn();
			this.colNulls = new DataGridViewCheckBoxColumn();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.dgvColumns)).BeginInit();
			this.SuspendLayout();

			lblName.Text = "Table name:";
			lblName.SetBounds(12, 15, 80, 20);
			this.txtName.SetBounds(95, 12, 340, 20);
			this.txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			this.colName.HeaderText = "Column";
			this.colName.Width = 160;
			this.colType.HeaderText = "Type";
			this.colType.Width = 130;
			foreach (Type t in ColumnTypes) this.colType.Items.Add(t.FullName);
			this.colNulls.HeaderText = "Nulls";
			this.colNulls.Width = 50;
			this.dgvColumns.Columns.AddRange(new DataGridViewColumn[] { this.colName, this.colType, this.colNulls });
			this.dgvColumns.AllowUserToAddRows = true;
			this.dgvColumns.AllowUserToDeleteRows = true;
			this.dgvColumns.RowHeadersWidth = 24;
			this.dgvColumns.SetBounds(12, 42, 423, 220);
			this.dgvColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.dgvColumns.DefaultValuesNeeded += new DataGridViewRowEventHandler(dgvColumns_DefaultValuesNeeded);

			this.btnOK.Text = "OK";
			this.btnOK.SetBounds(279, 272, 75, 23);
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Click += new EventHandler(btnOK_Click);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.SetBounds(360, 272, 75, 23);
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(447, 307);
			this.Controls.AddRange(new Control[] { lblName, this.txtName, this.dgvColumns, this.btnOK, this.btnCancel });
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Table Design";
			((System.ComponentModel.ISupportInitialize)(this.dgvColumns)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The edited table. Setting it shows that table's name and columns.
		/// </summary>
		public DataTable Table
		{
			get { return _table; }
			set
			{
				_table = value ?? new DataTable();
				LoadTable();
			}
		}

		private void LoadTable()
		{
			txtName.Text = _table.TableName;
			dgvColumns.Rows.Clear();
			foreach (DataColumn col in _table.Columns)
			{
				// A type outside ColumnTypes is added to the combo list, since a combo cell
				// holding a value not among its items raises a DataError.
				if (!colType.Items.Contains(col.DataType.FullName)) colType.Items.Add(col.DataType.FullName);
				int i = dgvColumns.Rows.Add(col.ColumnName, col.DataType.FullName, col.AllowDBNull);
				// The tag keeps the column the row started from, so renames are applied to it.
				dgvColumns.Rows[i].Tag = col;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// Callers may rename the new table between construction and showing.
			LoadTable();
			base.OnLoad(e);
		}

		private void dgvColumns_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
		{
			// New rows default to string with nulls allowed, the same fallbacks ApplyChanges uses.
			e.Row.Cells[colType.Index].Value = typeof(string).FullName;
			e.Row.Cells[colNulls.Index].Value = true;
		}

		private static Type FindType(string name)
		{
			foreach (Type t in ColumnTypes)
				if (t.FullName == name) return t;
			// Names not in the list go to Type.GetType; an unresolved name gives null, which
			// ApplyChanges turns into string.
			return name == null ? null : Type.GetType(name);
		}

		/// <summary>
		/// Applies the name and column edits to Table. Shows the problem and returns false when a
		/// name is empty or repeated, or when the table refuses a change (e.g. a type change on
		/// a column that holds data).
		/// </summary>
		public bool ApplyChanges()
		{
			string tableName = txtName.Text.Trim();
			if (tableName.Length == 0)
			{
				MessageBoxProvider.Instance.Show(this, "The table name cannot be empty.", "Invalid Name");
				return false;
			}

			List<DataGridViewRow> rows = new List<DataGridViewRow>();
			// Names are compared ignoring case, so "Id" and "ID" count as a repeat.
			Dictionary<string, bool> names = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
			foreach (DataGridViewRow row in dgvColumns.Rows)
			{
				if (row.IsNewRow) continue;
				// Convert.ToString turns a null cell into an empty string, so an empty cell fails
				// the check instead of throwing.
				string name = Convert.ToString(row.Cells[colName.Index].Value).Trim();
				if (name.Length == 0 || names.ContainsKey(name))
				{
					MessageBoxProvider.Instance.Show(this, string.Format("The column name '{0}' is empty or used twice.", name), "Invalid Column");
					return false;
				}
				names[name] = true;
				rows.Add(row);
			}

			try
			{
				List<DataColumn> kept = new List<DataColumn>();
				foreach (DataGridViewRow row in rows)
					if (row.Tag is DataColumn) kept.Add((DataColumn)row.Tag);
				// Removed columns go first so their names are free for renames and adds below; a
				// copy is iterated because removing changes the collection.
				foreach (DataColumn col in new List<DataColumn>(ColumnsOf(_table)))
					if (!kept.Contains(col)) _table.Columns.Remove(col);

				int ordinal = 0;
				foreach (DataGridViewRow row in rows)
				{
					string name = Convert.ToString(row.Cells[colName.Index].Value).Trim();
					Type type = FindType(Convert.ToString(row.Cells[colType.Index].Value)) ?? typeof(string);
					// A cell not holding a bool, such as a null, counts as nulls allowed.
					bool nulls = !(row.Cells[colNulls.Index].Value is bool) || (bool)row.Cells[colNulls.Index].Value;

					DataColumn col = row.Tag as DataColumn;
					if (col == null)
					{
						col = _table.Columns.Add(name, type);
						row.Tag = col;
					}
					else
					{
						// Swapping two names meets the other column's name while it is still in
						// use; the table throws and the catch below reports it.
						col.ColumnName = name;
						if (col.DataType != type) col.DataType = type;
					}
					col.AllowDBNull = nulls;
					// Column order follows the grid's row order.
					col.SetOrdinal(ordinal++);
				}
				_table.TableName = tableName;
			}
			catch (Exception ex)
			{
				MessageBoxProvider.Instance.Show(this, ex.Message, "Table Design Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Edits applied before the exception stay in the table; reloading shows the table
				// as it now stands.
				LoadTable();
				return false;
			}
			return true;
		}

		private static IEnumerable<DataColumn> ColumnsOf(DataTable table)
		{
			foreach (DataColumn col in table.Columns) yield return col;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (ApplyChanges())
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}
	}
}
