using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using System.Xml;

namespace AllaRia.Core.Data
{
	/// <summary>
	/// Conversions between objects, DataSets and files.
	/// </summary>
	public static class DataXForm
	{
		/// <summary>
		/// Turns an object, or an array/list of objects, into a DataSet with one table named
		/// after the element type: one row per object, one column per public property (and per
		/// public field when includeFields is true).
		/// When allowObjectColumns is false, a member whose type is not a simple framework type
		/// (string, number, date, Guid, byte[] ...) is stored as its text, so the DataSet refers
		/// to no custom type (what a result leaving the proxy domain needs); when true, the column
		/// keeps the member's type and value.
		/// </summary>
		public static DataSet ClassArrayToDataSet(object data, bool allowObjectColumns, bool includeFields)
		{
			DataSet ds = new DataSet("Results");
			if (data == null) return ds;

			List<object> items = new List<object>();
			Type elementType;
			if (data is IEnumerable && !(data is string))
			{
				foreach (object o in (IEnumerable)data) items.Add(o);
				elementType = data.GetType().IsArray ? data.GetType().GetElementType() : null;
			}
			else
			{
				items.Add(data);
				elementType = data.GetType();
			}
			if (elementType == null || elementType == typeof(object))
			{
				// Untyped arrays take the type of their first item.
				elementType = typeof(object);
				foreach (object o in items)
					if (o != null) { elementType = o.GetType(); break; }
			}

			DataTable table = new DataTable(elementType.Name);
			ds.Tables.Add(table);

			List<MemberInfo> members = new List<MemberInfo>();
			if (IsSimple(elementType))
			{
				AddColumn(table, "Value", elementType, allowObjectColumns);
			}
			else
			{
				foreach (PropertyInfo pi in elementType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				{
					if (!pi.CanRead || pi.GetIndexParameters().Length > 0) continue;
					members.Add(pi);
					AddColumn(table, pi.Name, pi.PropertyType, allowObjectColumns);
				}
				if (includeFields)
				{
					foreach (FieldInfo fi in elementType.GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						if (table.Columns.Contains(fi.Name)) continue;
						members.Add(fi);
						AddColumn(table, fi.Name, fi.FieldType, allowObjectColumns);
					}
				}
			}

			if (table.Columns.Count == 0)
				AddColumn(table, "Value", typeof(string), false);

			foreach (object item in items)
			{
				DataRow row = table.NewRow();
				if (members.Count == 0)
				{
					row[0] = ToCell(item, table.Columns[0]);
				}
				else if (item != null)
				{
					for (int i = 0; i < members.Count; i++)
					{
						object value;
						try
						{
							// Items of a derived type may not carry every member of the element type.
							if (!members[i].DeclaringType.IsInstanceOfType(item)) continue;
							value = (members[i] is PropertyInfo)
								? ((PropertyInfo)members[i]).GetValue(item, null)
								: ((FieldInfo)members[i]).GetValue(item);
						}
						catch (Exception ex)
						{
							value = (table.Columns[i].DataType == typeof(string)) ? ex.Message : null;
						}
						row[i] = ToCell(value, table.Columns[i]);
					}
				}
				table.Rows.Add(row);
			}
			return ds;
		}

		private static bool IsSimple(Type t)
		{
			Type u = Nullable.GetUnderlyingType(t) ?? t;
			return u.IsPrimitive || u.IsEnum || u == typeof(string) || u == typeof(decimal) || u == typeof(DateTime)
				|| u == typeof(TimeSpan) || u == typeof(Guid) || u == typeof(byte[]);
		}

		private static void AddColumn(DataTable table, string name, Type type, bool allowObjectColumns)
		{
			Type u = Nullable.GetUnderlyingType(type) ?? type;
			Type colType;
			if (u.IsEnum) colType = typeof(string);
			else if (IsSimple(u) || allowObjectColumns) colType = u;
			else colType = typeof(string);
			table.Columns.Add(name, colType);
		}

		private static object ToCell(object value, DataColumn col)
		{
			if (value == null) return DBNull.Value;
			if (col.DataType == typeof(string) && !(value is string)) return value.ToString();
			return value;
		}

		/// <summary>
		/// Writes the DataSet as an Excel XML spreadsheet (one worksheet per table, header row of
		/// column names), which Excel opens as a workbook.
		/// </summary>
		public static void ExportToExcel(DataSet ds, string fileName)
		{
			const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter w = XmlWriter.Create(fileName, settings))
			{
				w.WriteStartDocument();
				w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
				w.WriteStartElement("Workbook", ss);
				w.WriteAttributeString("xmlns", "ss", null, ss);
				foreach (DataTable table in ds.Tables)
				{
					w.WriteStartElement("Worksheet", ss);
					w.WriteAttributeString("Name", ss, SheetName(table.TableName));
					w.WriteStartElement("Table", ss);

					w.WriteStartElement("Row", ss);
					foreach (DataColumn col in table.Columns)
						WriteCell(w, ss, "String", col.ColumnName);
					w.WriteEndElement();

					foreach (DataRow row in table.Rows)
					{
						if (row.RowState == DataRowState.Deleted) continue;
						w.WriteStartElement("Row", ss);
						foreach (DataColumn col in table.Columns)
						{
							object v = row[col];
							if (v == DBNull.Value)
								WriteCell(w, ss, null, null);
							else if (v is bool)
								WriteCell(w, ss, "Boolean", (bool)v ? "1" : "0");
							else if (v is DateTime)
								WriteCell(w, ss, "DateTime", ((DateTime)v).ToString("yyyy-MM-ddTHH:mm:ss.fff"));
							else if (v is byte[])
								WriteCell(w, ss, "String", Convert.ToBase64String((byte[])v));
							else if (v is IConvertible && IsNumber(v))
								WriteCell(w, ss, "Number", Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
							else
								WriteCell(w, ss, "String", Convert.ToString(v));
						}
						w.WriteEndElement();
					}

					w.WriteEndElement();
					w.WriteEndElement();
				}
				w.WriteEndElement();
				w.WriteEndDocument();
			}
		}

		private static bool IsNumber(object v)
		{
			switch (Type.GetTypeCode(v.GetType()))
			{
				case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return true;
			}
			return false;
		}

		private static void WriteCell(XmlWriter w, string ss, string type, string text)
		{
			w.WriteStartElement("Cell", ss);
			if (type != null)
			{
				w.WriteStartElement("Data", ss);
				w.WriteAttributeString("Type", ss, type);
				w.WriteString(text);
				w.WriteEndElement();
			}
			w.WriteEndElement();
		}

		/// <summary>
		/// Excel sheet names: at most 31 characters, none of : \ / ? * [ ].
		/// </summary>
		private static string SheetName(string name)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in string.IsNullOrEmpty(name) ? "Sheet" : name)
				sb.Append(":\\/?*[]".IndexOf(c) >= 0 ? '_' : c);
			return sb.Length > 31 ? sb.ToString(0, 31) : sb.ToString();
		}
	}
}
