using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using AllaRia.Core.AppServices;

namespace AllaRia.Core.Controls.UIEditors
{
	/// <summary>
	/// Base for drop-down editors that offer a short list of actions; the chosen action gives the
	/// new value.
	/// </summary>
	public abstract class ChoiceUIEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// The drop-down is offered only while editing an actual instance; otherwise the base
			// style applies.
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.DropDown;
			}
			return base.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || context.Instance == null || provider == null) return value;
			IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (edSvc == null) return value;

			string[] choices = GetChoices(value);
			ListBox list = new ListBox();
			list.BorderStyle = BorderStyle.None;
			list.Items.AddRange(choices);
			// The list is made tall enough to show every choice without scrolling.
			list.Height = choices.Length * list.ItemHeight + 4;
			// DropDownControl blocks until the drop-down closes, so SelectedIndex read after it is
			// the clicked choice.
			list.Click += delegate { edSvc.CloseDropDown(); };
			edSvc.DropDownControl(list);
			int index = list.SelectedIndex;
			list.Dispose();
			// Closing the drop-down without a pick leaves SelectedIndex at -1 and keeps the old
			// value.
			return index < 0 ? value : OnChoice(index, value);
		}

		protected abstract string[] GetChoices(object value);
		protected abstract object OnChoice(int index, object value);
	}

	/// <summary>
	/// Editor for Guid values: a new Guid or the empty Guid.
	/// </summary>
	public class GuidUIEditor : ChoiceUIEditor
	{
		protected override string[] GetChoices(object value)
		{
			return new string[] { "New Guid", "Empty Guid" };
		}

		protected override object OnChoice(int index, object value)
		{
			// Index 0 gives a new Guid; any other index gives Guid.Empty.
			return index == 0 ? Guid.NewGuid() : Guid.Empty;
		}
	}

	/// <summary>
	/// Editor for byte arrays: load from a file, save to a file or clear to null.
	/// </summary>
	public class ByteArrayUIEditor : ChoiceUIEditor
	{
		protected override string[] GetChoices(object value)
		{
			// Save is offered only when there is a byte array to write; its index 2 falls to the
			// default case below.
			if (value is byte[])
				return new string[] { "Load from file...", "Null", "Save to file..." };
			return new string[] { "Load from file...", "Null" };
		}

		protected override object OnChoice(int index, object value)
		{
			try
			{
				switch (index)
				{
					case 0:
						using (OpenFileDialog dlg = new OpenFileDialog())
						{
							dlg.Filter = "All files (*.*)|*.*";
							// Cancelling the open dialog keeps the current value.
							if (dlg.ShowDialog() != DialogResult.OK) return value;
							return Utils.LoadByteArray(dlg.FileName);
						}
					case 1:
						return null;
					default:
						using (SaveFileDialog dlg = new SaveFileDialog())
						{
							dlg.Filter = "All (*.*)|*.*";
							if (dlg.ShowDialog() == DialogResult.OK)
								File.WriteAllBytes(dlg.FileName, (byte[])value);
						}
						return value;
				}
			}
			catch (Exception exc)
			{
				LogService.Instance.Write(exc);
				MessageBoxProvider.Instance.Show(exc.Message, "File Error");
				return value;
			}
		}
	}
}
