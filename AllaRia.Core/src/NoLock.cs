using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Xml;

namespace AllaRia.Core
{
	/// <summary>
	/// A copy of a custom class result that holds only framework types, so it can leave the
	/// shim AppDomain without keeping the proxy assembly loaded. Properties is a table of the
	/// object's public fields and properties (Name, Type, Value as text).
	/// </summary>
	[Serializable]
	public class NoLockCustomClass
	{
		private string _typeName;
		private DataTable _properties;

		public NoLockCustomClass(object obj)
		{
			_properties = new DataTable("Properties");
			_properties.Columns.Add("Name", typeof(string));
			_properties.Columns.Add("Type", typeof(string));
			_properties.Columns.Add("Value", typeof(string));
			if (obj == null) return;

			Type t = obj.GetType();
			_typeName = t.FullName;
			foreach (MemberInfo mi in t.GetMembers(BindingFlags.Public | BindingFlags.Instance))
			{
				Type memberType;
				object value;
				try
				{
					if (mi is FieldInfo)
					{
						memberType = ((FieldInfo)mi).FieldType;
						value = ((FieldInfo)mi).GetValue(obj);
					}
					else if (mi is PropertyInfo && ((PropertyInfo)mi).CanRead && ((PropertyInfo)mi).GetIndexParameters().Length == 0)
					{
						memberType = ((PropertyInfo)mi).PropertyType;
						value = ((PropertyInfo)mi).GetValue(obj, null);
					}
					else
						continue;
				}
				catch (Exception ex)
				{
					memberType = typeof(Exception);
					value = ex.Message;
				}
				_properties.Rows.Add(mi.Name, memberType.FullName, FormatValue(value));
			}
		}

		/// <summary>
		/// Full name of the copied object's type.
		/// </summary>
		public string TypeName
		{
			get { return _typeName; }
		}

		public DataTable Properties
		{
			get { return _properties; }
		}

		private static string FormatValue(object value)
		{
			if (value == null) return null;
			if (value is string) return (string)value;
			if (value is IEnumerable)
			{
				int n = 0;
				foreach (object o in (IEnumerable)value) n++;
				return string.Format("{0} [{1}]", value.GetType().Name, n);
			}
			return value.ToString();
		}

		public override string ToString()
		{
			return _typeName ?? string.Empty;
		}
	}

	/// <summary>
	/// An XML node result copied as text, so it leaves the shim AppDomain without references.
	/// </summary>
	[Serializable]
	public class NoLockXMLFragment
	{
		private string _xml;

		public NoLockXMLFragment(XmlNode node)
		{
			_xml = (node == null) ? null : node.OuterXml;
		}

		public string XML
		{
			get { return _xml; }
		}

		public override string ToString()
		{
			return _xml ?? string.Empty;
		}
	}
}
