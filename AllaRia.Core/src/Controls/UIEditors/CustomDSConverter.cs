/*
 * Shows a DataSet as a one-line summary. Anything that is not a DataSet, or has no tables, reads
 * "(empty)". Otherwise the table count, pluralised, is shown with the name before it when the name
 * is not blank, e.g. "(Orders : 2 tables)" or "(1 table)".
 */
using System;
using System.ComponentModel;
using System.Data;

namespace AllaRia.Core.Controls.UIEditors
{

	public class CustomDSConverter : StringConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			DataSet ds = null;
			if (value is DataSet)
			{
				ds = (DataSet)value;
			}

			if (ds == null || ds.Tables.Count == 0)
			{
				return "(empty)";
			}
			else
			{
				string s = ds.Tables.Count > 1 ? "s" : "";
				if (ds.DataSetName != null && ds.DataSetName.Trim().Length > 0)
				{
					return string.Format("({0} : {1} table{2})", ds.DataSetName, ds.Tables.Count, s);
				}
				else
				{
					return string.Format("({0} table{1})", ds.Tables.Count, s);
				}
			}
		}
	}

}
