using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using AllaRia.Core.Controls.Collection;

namespace AllaRia.Core.Controls.UIEditors
{
	/// <summary>
	/// Opens the collection editor dialog from CollectionEditorProvider.Instance for list and array
	/// values. OK returns the edited collection, which may be a new array when items were added.
	/// </summary>
	public class CustomCollectionUIEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			Type collType = value != null ? value.GetType() : (context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.PropertyType : null);
			if (collType == null || !typeof(IList).IsAssignableFrom(collType)) return value;

			ICustomCollectionEditor editor = CollectionEditorProvider.Instance.Create();
			editor.CollectionType = collType;
			editor.AllowNullCollections = true;
			editor.Collection = value as IList;

			IWindowsFormsEditorService edSvc = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			DialogResult result;
			if (edSvc != null && editor is Form)
				result = edSvc.ShowDialog((Form)editor);
			else
				result = editor.ShowDialog(null);

			return result == DialogResult.OK ? editor.Collection : value;
		}
	}

	/// <summary>
	/// Shows a list or array as a summary, e.g. "(3 items)"; a null or empty list shows "(empty)".
	/// </summary>
	public class CustomCollConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType != typeof(string))
				return base.ConvertTo(context, culture, value, destinationType);
			ICollection coll = value as ICollection;
			if (coll == null || coll.Count == 0)
				return "(empty)";
			return string.Format("({0} item{1})", coll.Count, coll.Count > 1 ? "s" : "");
		}
	}
}
