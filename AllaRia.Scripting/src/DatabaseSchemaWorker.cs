using System;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using AllaRia.Core;
using AllaRia.Core.Data;
using AllaRia.Scripting.UI.Scintilla;

namespace AllaRia.Scripting {
	/// <summary>
	/// Execution parameters for the DatabaseSchemaWorker class
	/// </summary>
	public class DatabaseSchemaWorkerParams {
		/// <summary>
		/// Connection definition for the database
		/// </summary>
		public DBConnectionDef ConnectionDefinition;

		/// <summary>
		/// Separator char when the word list is built from schema information
		/// </summary>
		public char ImageSeparator = '?';

		/// <summary>
		/// Image index for tables
		/// </summary>
		public int TableImageIndex = 1;

		/// <summary>
		/// Image index for views
		/// </summary>
		public int ViewImageIndex = 2;

		/// <summary>
		/// Image index for columns
		/// </summary>
		public int ColumnImageIndex = 3;

		/// <summary>
		/// Image index for the primary keys
		/// </summary>
		public int KeyImageIndex = 4;

		/// <summary>
		/// Image index for foreign keys
		/// </summary>
		public int ForeignKeyImageIndex = 5;

		/// <summary>
		/// True to include columns as sub items to the tables/views
		/// </summary>
		public bool IncludeColumns = true;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="connDef"></param>
		/// <param name="includeColumns"></param>
		public DatabaseSchemaWorkerParams(DBConnectionDef connDef, bool includeColumns) {
			ConnectionDefinition = connDef;
			IncludeColumns = includeColumns;
		}
	}

	/// <summary>
	/// Represents the result of a finished DatabaseSchemaWorker
	/// </summary>
	public class DatabaseSchemaWorkerResult {
		/// <summary>
		/// True if the Worker succeeded in extracting the schema information
		/// </summary>
		public bool Success;

		/// <summary>
		/// The connection definition that was used
		/// </summary>
		public DBConnectionDef ConnectionDefinition;

		/// <summary>
		/// Contains exception info if Success was false
		/// </summary>
		public Exception Error;

		/// <summary>
		/// Word source containing schema information
		/// </summary>
		public AutoCompleteWordSource WordSource;
	}

	/// <summary>
	/// Executes extraction of schema information from a database in the background
	/// a word source used for the auto complete word databases.
	/// </summary>
	public class DatabaseSchemaWorker : BaseWorker<DatabaseSchemaWorkerParams> {
		/// <summary>
		/// Execution procedure
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnDoWork(object sender, DoWorkEventArgs e) {
			DatabaseSchemaWorkerResult result = new DatabaseSchemaWorkerResult();

			result.WordSource = new AutoCompleteWordSource();
			AutoCompeleteWords wordsCatalog = new AutoCompeleteWords();
			// The catalog list is added first and holds at most one entry, whose sub items are the
			// table list, so completion goes from the schema name to its tables.
			result.WordSource.Add(wordsCatalog);
			AutoCompeleteWords wordsTables = new AutoCompeleteWords();
			result.WordSource.Add(wordsTables);
			// Updates are held for the whole run and released in the outer finally, so the table
			// list is closed even when the connection or the schema query fails.
			wordsTables.BeginUpdates();

			try {
				string providerName = ExecParams.ConnectionDefinition.ProviderName;
				// Throws when the provider name is not registered; the outer catch then records it
				// as the result's Error and Success stays false.
				DbProviderFactory factory = DbProviderFactories.GetFactory(providerName);

				using (DbConnection dbConn = factory.CreateConnection()) {
					dbConn.ConnectionString = ExecParams.ConnectionDefinition.ConnectionString;
					dbConn.Open();

					DataTable schemaTables = dbConn.GetSchema("Tables");

					for(int i = 0; i < schemaTables.Rows.Count; i++) {
						//	Add the schema of the first row as the catalog entry
						if(i == 0) {
							// Only the first row's schema becomes the catalog entry, so tables
							// from other schemas still appear under that one name. A null schema
							// adds no catalog entry, but tables are still listed.
							object catalog = schemaTables.Rows[i]["TABLE_SCHEMA"];
							if(catalog != DBNull.Value) {
								AutoCompleteItem catalogItem = new AutoCompleteItem();

								catalogItem.DisplayWord = catalog.ToString();
								catalogItem.MatchWord = catalogItem.DisplayWord.ToUpper();
								catalogItem.SubItems = wordsTables;
								catalogItem.DwellTip = new DwellTipItem(String.Format("Catalog: {0}",
									schemaTables.Rows[i]["TABLE_CATALOG"]));
								wordsCatalog.Add(catalogItem);
							}
						}

						//	Add tables first
						string tableName = schemaTables.Rows[i]["TABLE_NAME"].ToString();
						AutoCompleteItem itemTable = new AutoCompleteItem();
						itemTable.DisplayWord = tableName.ToString();
						itemTable.MatchWord = itemTable.DisplayWord.ToUpper();
						// Only a TABLE_TYPE of VIEW, in any case, gets the view image; every other
						// type, such as system tables, gets the table image.
						itemTable.ImageIndex = (schemaTables.Rows[i]["TABLE_TYPE"].ToString().ToUpper() == "VIEW") ?
							ExecParams.ViewImageIndex : ExecParams.TableImageIndex;

						StringBuilder sb = new StringBuilder();
						sb.Append(String.Format("Catalog: {0}\nTable: {1}.{2}\nType: {3}",
							schemaTables.Rows[i]["TABLE_CATALOG"],
							schemaTables.Rows[i]["TABLE_SCHEMA"],
							schemaTables.Rows[i]["TABLE_NAME"],
							schemaTables.Rows[i]["TABLE_TYPE"]));

						itemTable.DwellTip = new DwellTipItem(sb.ToString());
						wordsTables.Add(itemTable);

						//	Add table sub items
						if(ExecParams.IncludeColumns) {
							itemTable.SubItems = new AutoCompeleteWords();
							itemTable.SubItems.BeginUpdates();
							try {
								// The restriction array filters on table name only, in the third
								// position, so same-named tables in different schemas return their
								// columns together.
								DataTable schemaColumns = dbConn.GetSchema("Columns",
									new string[] { null, null, tableName, null});
								for(int j = 0; j < schemaColumns.Rows.Count; j++) {
									string columnName = schemaColumns.Rows[j]["COLUMN_NAME"].ToString();
									AutoCompleteItem itemColumn = new AutoCompleteItem();
									itemColumn.DisplayWord = columnName.ToString();
									itemColumn.MatchWord = itemColumn.DisplayWord.ToUpper();
									itemColumn.ImageIndex = ExecParams.ColumnImageIndex;

									StringBuilder sbc = new StringBuilder();
									sbc.Append(String.Format("Column: {0}\nNullable: {1}\nData Type: {2}",
										schemaColumns.Rows[j]["COLUMN_NAME"],
										schemaColumns.Rows[j]["IS_NULLABLE"],
										schemaColumns.Rows[j]["DATA_TYPE"]));

									object objMaxLen = schemaColumns.Rows[j]["CHARACTER_MAXIMUM_LENGTH"];
									if(objMaxLen != DBNull.Value) {
										// Text length is appended to the data type line, e.g.
										// "Data Type: varchar (50)".
										sbc.Append(String.Format(" ({0})", objMaxLen));
									}
									object objPrecision = schemaColumns.Rows[j]["NUMERIC_PRECISION"];
									if(objPrecision != DBNull.Value) {
										sbc.Append(String.Format("\nPrecision: {0}", objPrecision));
									}
									itemColumn.DwellTip = new DwellTipItem(sbc.ToString());
									itemTable.SubItems.Add(itemColumn);
								}
							}
							catch(Exception) {

							}
							finally {
								itemTable.SubItems.EndUpdates();
							}
						}
					}
				}
				// Success is set only after every table is read; a failure on the table query
				// leaves it false with any tables already added kept in the word source.
				result.Success = true;
			}
			catch (Exception ex) {
				result.Error = ex;
			}
			finally {
				wordsTables.EndUpdates();
				// The result is set in finally so the completion handler always gets an object,
				// with Error filled on failure.
				e.Result = result;
			}
		}
	}
}
