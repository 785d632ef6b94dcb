using System;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;

namespace AllaRia.Core.Data
{
	/// <summary>
	/// A dialog that runs a SQL query and hands back the resulting table.
	/// </summary>
	public interface ISQLQueryForm
	{
		string InitialTableName { get; set; }
		DBConnectionDefList Connections { get; set; }
		/// <summary>
		/// The table the query returned, or null.
		/// </summary>
		DataTable Results { get; }
		DialogResult ShowDialog(IWin32Window owner);
	}

	public interface ISQLQueryFormProvider
	{
		ISQLQueryForm Create();
	}

	/// <summary>
	/// The default query dialog: pick a connection, name the table, type SQL and run it through
	/// the connection's provider factory.
	/// </summary>
	public class QueryForm : Form, ISQLQueryForm
	{
		private ComboBox cmboConnections;
		private TextBox txtTableName;
		private TextBox txtSQL;
		private Control ctlSQL;
		private Button btnOK;
		private Button btnCancel;

		private DBConnectionDefList _connections;
		private DataTable _results;

		public QueryForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			Label lblConn = new Label();
			Label lblTable = new Label();
			Label lblSQL = new Label();
			this.cmboConnections = new ComboBox();
			this.txtTableName = new TextBox();
			this.txtSQL = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			lblConn.Text = "Connection:";
			lblConn.SetBounds(12, 15, 80, 20);
			this.cmboConnections.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmboConnections.SetBounds(95, 12, 380, 21);
			this.cmboConnections.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cmboConnections.SelectedIndexChanged += new EventHandler(cmboConnections_SelectedIndexChanged);
			lblTable.Text = "Table name:";
			lblTable.SetBounds(12, 42, 80, 20);
			this.txtTableName.SetBounds(95, 39, 380, 20);
			this.txtTableName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lblSQL.Text = "SQL:";
			lblSQL.SetBounds(12, 68, 80, 20);
			this.txtSQL.Multiline = true;
			this.txtSQL.ScrollBars = ScrollBars.Both;
			this.txtSQL.AcceptsReturn = true;
			this.txtSQL.Font = new Font(FontFamily.GenericMonospace, 9F);
			this.txtSQL.SetBounds(12, 88, 463, 190);
			this.txtSQL.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.ctlSQL = this.txtSQL;
			this.btnOK.Text = "Run";
			this.btnOK.SetBounds(319, 288, 75, 23);
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Click += new EventHandler(btnOK_Click);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.SetBounds(400, 288, 75, 23);
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(487, 323);
			this.Controls.AddRange(new Control[] { lblConn, this.cmboConnections, lblTable, this.txtTableName, lblSQL, this.txtSQL, this.btnOK, this.btnCancel });
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "New Table from SQL Query";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public string InitialTableName
		{
			get { return txtTableName.Text; }
			set { txtTableName.Text = value; }
		}

		public DBConnectionDefList Connections
		{
			get
			{
				if (_connections == null) _connections = new DBConnectionDefList();
				return _connections;
			}
			set
			{
				_connections = value;
				FillConnections();
			}
		}

		public string SQL
		{
			get { return ctlSQL.Text; }
			set { ctlSQL.Text = value; }
		}

		/// <summary>
		/// The control the SQL is edited in (the text box by default). Setting another one puts it
		/// in the current one's place in the form and tab order (the current one is disposed); SQL then reads and writes its text.
		/// </summary>
		protected Control SQLEditor
		{
			get { return ctlSQL; }
			set
			{
				int index = this.Controls.GetChildIndex(ctlSQL);
				value.TabIndex = ctlSQL.TabIndex;
				ctlSQL.Dispose();
				ctlSQL = value;
				this.Controls.Add(value);
				this.Controls.SetChildIndex(value, index);
			}
		}

		/// <summary>
		/// Index into Connections of the chosen connection; -1 when none.
		/// </summary>
		public int SelectedConnectionIndex
		{
			get { return cmboConnections.SelectedIndex; }
			set { cmboConnections.SelectedIndex = value; }
		}

		public DataTable Results
		{
			get { return _results; }
		}

		private void FillConnections()
		{
			object selected = cmboConnections.SelectedItem;
			cmboConnections.Items.Clear();
			foreach (DBConnectionDef def in Connections)
				cmboConnections.Items.Add(def);
			if (selected != null && cmboConnections.Items.Contains(selected))
				cmboConnections.SelectedItem = selected;
			else if (cmboConnections.Items.Count > 0)
				cmboConnections.SelectedIndex = 0;
		}

		/// <summary>
		/// Runs SQL on the chosen connection into a table named after the table name box. On any
		/// problem (no connection, empty SQL, a provider or query error) the error is shown,
		/// Results is null and false is returned.
		/// </summary>
		public bool RunQuery()
		{
			_results = null;
			DBConnectionDef def = cmboConnections.SelectedItem as DBConnectionDef;
			if (def == null)
			{
				MessageBoxProvider.Instance.Show(this, "Please select a database connection.", "Query Error");
				return false;
			}
			if (SQL.Trim().Length == 0)
			{
				MessageBoxProvider.Instance.Show(this, "Please enter the SQL to run.", "Query Error");
				return false;
			}

			try
			{
				DbProviderFactory factory = DbProviderFactories.GetFactory(def.ProviderName);
				using (DbConnection conn = def.CreateConnection())
				using (DbCommand cmd = conn.CreateCommand())
				using (DbDataAdapter adapter = factory.CreateDataAdapter())
				{
					cmd.CommandText = SQL;
					adapter.SelectCommand = cmd;
					DataTable table = new DataTable();
					if (InitialTableName.Trim().Length > 0) table.TableName = InitialTableName.Trim();
					conn.Open();
					adapter.Fill(table);
					_results = table;
				}
			}
			catch (Exception ex)
			{
				AppServices.LogService.Instance.Write(ex);
				MessageBoxProvider.Instance.Show(this, ex.Message, "Query Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Called when another connection (or none, as null) is chosen.
		/// </summary>
		protected virtual void OnConnectionChanged(DBConnectionDef def)
		{
		}

		private void cmboConnections_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnConnectionChanged(cmboConnections.SelectedItem as DBConnectionDef);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (RunQuery())
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}
	}
}
