using System;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using AllaRia.Core.AppServices;

namespace AllaRia.Core.Controls.UIEditors
{

	/// <summary>
	/// Drop-down property grid editor for DataSet values; closes itself as soon as the embedded
	/// editor reports a change.
	/// </summary>
	public class DataSetUIEditor : UITypeEditor
	{
		IWindowsFormsEditorService edSvc = null;

		/// <summary>
		/// You must override GetEditStyle to indicate that you are using a drop down editor.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Without a component instance the base style is returned, so the grid offers no
			// drop-down.
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.DropDown;
			}
			return base.GetEditStyle (context);
		}

		/// <summary>
		/// this the method need to be overridden to supply the visual bits of your editor
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if(context != null && context.Instance != null && provider != null)
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if(edSvc != null)
				{
					DataSetEditor uc = new DataSetEditor();

					uc.ValueChanged += new DataSetEditor.ValueChangedEventHandler(ValueChanged);

					// controls the contents of the editor

					DataSet ds = null;
					try
					{
						// A null value throws here and is caught, logged and treated as no data
						// set; subclasses of DataSet are accepted as well.
						if (typeof (DataSet).IsAssignableFrom(value.GetType())) ds = (DataSet)value;
					}
					catch (Exception exc)
					{
						LogService.Instance.Write(exc);
						ds = null;
					}

					uc.Value = ds;

					// Display dd editor
					edSvc.DropDownControl(uc);
					// DropDownControl blocks until the drop-down closes, so the edited value is
					// ready here.
					value = uc.Value;
				}
			}
			return value;
		}

		/// <summary>
		/// Kept in a field so this handler can close the drop-down that EditValue opened.
		/// </summary>
		private void ValueChanged(object sender, EventArgs e)
		{
			if (edSvc != null)
			{
				edSvc.CloseDropDown();
			}
		}
	}
}
