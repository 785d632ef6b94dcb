using AllaRia.Core.Data;

namespace AllaRia.Scripting.UI
{
	/// <summary>
	/// The query dialog with its SQL in a SQLCodeEditor, whose auto-complete offers the tables and
	/// columns of the chosen connection.
	/// </summary>
	public class SQLCodeQueryForm : QueryForm
	{
		private SQLCodeEditor _editor;

		public SQLCodeQueryForm()
		{
			_editor = new SQLCodeEditor(SQLEditor);
			SQLEditor = _editor;
		}

		protected override void OnConnectionChanged(DBConnectionDef def)
		{
			_editor.DBConnection = def;
		}
	}

	/// <summary>
	/// Makes SQLQueryFormFactory create SQLCodeQueryForm.
	/// </summary>
	public class SQLCodeQueryFormProvider : ISQLQueryFormProvider
	{
		public ISQLQueryForm Create()
		{
			return new SQLCodeQueryForm();
		}
	}
}
