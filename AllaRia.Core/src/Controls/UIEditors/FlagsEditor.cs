using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace AllaRia.Core.Controls.UIEditors
{
	/// <summary>
	/// Drop-down editor for [Flags] enums: one check box per named non-zero value; the checked
	/// values are combined when the drop-down closes.
	/// </summary>
	public class FlagsEditor : UITypeEditor
	{
		private class FlagItem
		{
			public readonly string Name;
			public readonly ulong Value;
			public FlagItem(string name, ulong value)
			{
				Name = name;
				Value = value;
			}
			public override string ToString()
			{
				return Name;
			}
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (provider == null) return value;
			IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// With a null value the enum type comes from the property's declared type.
			Type enumType = value != null ? value.GetType() : (context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.PropertyType : null);
			if (edSvc == null || enumType == null || !enumType.IsEnum) return value;

			ulong current = value == null ? 0 : ToUInt64(value);
			CheckedListBox list = new CheckedListBox();
			list.CheckOnClick = true;
			list.BorderStyle = BorderStyle.None;
			foreach (string name in Enum.GetNames(enumType))
			{
				ulong flag = ToUInt64(Enum.Parse(enumType, name));
				// Zero-valued names such as None get no box; they are what results when nothing is
				// checked.
				if (flag == 0) continue;
				// A name is checked only when all its bits are set, so a multi-bit name shows
				// checked only if every bit is present.
				list.Items.Add(new FlagItem(name, flag), (current & flag) == flag);
			}
			// At most 12 rows are shown; longer lists scroll.
			list.Height = Math.Min(list.Items.Count, 12) * list.ItemHeight + 4;

			edSvc.DropDownControl(list);

			ulong result = 0;
			foreach (FlagItem item in list.CheckedItems)
			{
				result |= item.Value;
			}
			list.Dispose();
			return Enum.ToObject(enumType, result);
		}

		private static ulong ToUInt64(object enumValue)
		{
			TypeCode code = Convert.GetTypeCode(enumValue);
			// Unsigned underlying types convert directly; signed ones go through Int64 and are
			// reinterpreted, so -1 becomes all bits set and still masks correctly.
			if (code == TypeCode.UInt64 || code == TypeCode.UInt32 || code == TypeCode.UInt16 || code == TypeCode.Byte)
				return Convert.ToUInt64(enumValue);
			return unchecked((ulong)Convert.ToInt64(enumValue));
		}
	}
}
