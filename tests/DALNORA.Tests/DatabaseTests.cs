using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AllaRia.Core;
using AllaRia.Core.Data;
using AllaRia.Scripting.UI;
using AllaRia.Scripting.UI.Scintilla;
using Xunit;

namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.Method)]
	internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace DALNORA.Tests
{
	internal static class ProviderTable
	{
		// Mono reads <system.data> through System.Web's config system once a web service test has
		// touched it, and that one sees only machine.config; read the table from app.config first.
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Load()
		{
			DbProviderFactories.GetFactoryClasses();
		}
	}

	// Runs on the PostgreSQL server named by DALNORA_TEST_PG (.ci/run starts one), through the
	// Npgsql provider registered in app.config as the program registers it.
	public class DatabaseTests : IDisposable
	{
		private readonly RecordingMessageBox _messages = new RecordingMessageBox();
		private readonly string _table = "dalnora_" + Guid.NewGuid().ToString("N");
		private DBConnectionDef _def;
		private bool _created;

		public void Dispose()
		{
			_messages.Dispose();
			if (_created)
				Execute("DROP TABLE IF EXISTS " + _table);
		}

		private static string ConnectionString
		{
			get
			{
				string cs = Environment.GetEnvironmentVariable("DALNORA_TEST_PG");
				Assert.False(String.IsNullOrEmpty(cs), "DALNORA_TEST_PG is not set: it must hold an Npgsql connection string to a PostgreSQL database the tests may write to (.ci/run starts one).");
				return cs;
			}
		}

		// A table of two rows on the test database, and the connection entry a user would define for it.
		private DBConnectionDef CreateTable()
		{
			_def = new DBConnectionDef("test", "Npgsql", ConnectionString);
			Execute("CREATE TABLE " + _table + " (id integer PRIMARY KEY, name varchar(40) NOT NULL)");
			_created = true;
			Execute("INSERT INTO " + _table + " (id, name) VALUES (@id, @name)", 1, "first");
			Execute("INSERT INTO " + _table + " (id, name) VALUES (@id, @name)", 2, "second");
			return _def;
		}

		private void Execute(string sql, params object[] values)
		{
			using (DbConnection conn = _def.CreateConnection())
			using (DbCommand cmd = conn.CreateCommand())
			{
				cmd.CommandText = sql;
				string[] names = { "id", "name" };
				for (int i = 0; i < values.Length; i++)
				{
					DbParameter p = cmd.CreateParameter();
					p.ParameterName = names[i];
					p.Value = values[i];
					cmd.Parameters.Add(p);
				}
				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}

		// The dialog the DataSet editor gets from the factory runs the SQL as its Run button does
		// and hands back the rows as a table under the initial name.
		[Fact]
		public void QueryFormReturnsRowsOfTable()
		{
			DBConnectionDefList list = new DBConnectionDefList();
			list.Add(CreateTable());
			ISQLQueryForm dlg = SQLQueryFormFactory.CreateInstance();
			using (QueryForm form = Assert.IsType<QueryForm>(dlg))
			{
				dlg.InitialTableName = "People";
				dlg.Connections = list;
				form.SQL = "SELECT id, name FROM " + _table + " ORDER BY id";
				Assert.True(form.RunQuery(), String.Join("\n", _messages.Shown));

				DataTable t = dlg.Results;
				Assert.Equal("People", t.TableName);
				Assert.Equal(2, t.Rows.Count);
				Assert.Equal(2, t.Rows[1]["id"]);
				Assert.Equal("second", t.Rows[1]["name"]);
			}
		}

		// Setting the SQL editor's connection loads the schema in the background: the table is
		// offered under its schema, with its columns as sub items.
		[Fact]
		public void SQLEditorOffersTableAndColumns()
		{
			DBConnectionDef def = CreateTable();
			using (SQLCodeEditor editor = new SQLCodeEditor())
			{
				AutoCompleteWordSource source = LoadSchema(editor, () => editor.DBConnection = def);

				AutoCompeleteWords tables = source[0]["PUBLIC"].SubItems;
				Assert.Same(source[1], tables);
				AutoCompleteItem table = tables[_table.ToUpper()];
				Assert.Equal(_table, table.DisplayWord);
				Assert.True(table.SubItems.ContainsKey("ID"));
				Assert.Equal("name", table.SubItems["NAME"].DisplayWord);
				Assert.Equal(2, table.SubItems.Count);
			}
		}

		// Runs connect, which gives the editor a connection, and waits for the schema it loads.
		private static AutoCompleteWordSource LoadSchema(SQLCodeEditor editor, Action connect)
		{
			SynchronizationContext ui = SynchronizationContext.Current;
			// Mono posts WinForms completions to the thread that first made a control, which
			// pumps no messages here; the pool takes the worker's completion instead.
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			try
			{
				connect();
				Stopwatch sw = Stopwatch.StartNew();
				while (editor.AutoCompleteWordSource == null && sw.Elapsed < TimeSpan.FromSeconds(30))
					Thread.Sleep(20);
			}
			finally
			{
				SynchronizationContext.SetSynchronizationContext(ui);
			}
			Assert.True(editor.AutoCompleteWordSource != null, "the schema was not loaded");
			return editor.AutoCompleteWordSource;
		}

		// The program's query form edits the SQL in the SQL editor, which offers the chosen
		// connection's table and columns; the Run button's query reads the editor's text.
		[Fact]
		public void ProgramQueryFormEditsSQLWithSchema()
		{
			DBConnectionDefList list = new DBConnectionDefList();
			list.Add(CreateTable());
			SQLQueryFormFactory.Provider = new SQLCodeQueryFormProvider();
			try
			{
				using (QueryForm form = (QueryForm)SQLQueryFormFactory.CreateInstance())
				{
					SQLCodeEditor editor = Assert.Single(form.Controls.OfType<SQLCodeEditor>());
					AutoCompleteItem table = LoadSchema(editor, () => form.Connections = list)[1][_table.ToUpper()];
					Assert.True(table.SubItems.ContainsKey("ID") && table.SubItems.ContainsKey("NAME"));

					form.SQL = "SELECT name FROM " + _table + " ORDER BY id";
					Assert.Equal(form.SQL, editor.Text);
					Assert.True(form.RunQuery(), String.Join("\n", _messages.Shown));
					Assert.Equal(2, form.Results.Rows.Count);
					Assert.Equal("second", form.Results.Rows[1]["name"]);
				}
			}
			finally
			{
				SQLQueryFormFactory.Provider = null;
			}
		}

		// A server that is not there fails at once with the provider's error, shown to the user.
		[Fact]
		public void QueryOnClosedPortShowsProviderError()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			DbConnectionStringBuilder b = new DbConnectionStringBuilder();
			b.ConnectionString = ConnectionString;
			b["Port"] = port;
			DBConnectionDefList list = new DBConnectionDefList();
			list.Add(new DBConnectionDef("closed", "Npgsql", b.ConnectionString));

			using (QueryForm form = new QueryForm())
			{
				form.Connections = list;
				form.SQL = "SELECT 1";
				Stopwatch sw = Stopwatch.StartNew();
				Assert.False(form.RunQuery());
				Assert.True(sw.Elapsed < TimeSpan.FromSeconds(10), "the query on a closed port took " + sw.Elapsed);
				Assert.Null(form.Results);
				Assert.Contains("connecting", Assert.Single(_messages.Shown));
			}
		}
	}
}
