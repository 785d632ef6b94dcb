/*
 * Property-grid editor that shows a TextEditor drop-down for any value. GetEditStyle asks for a
 * drop-down whenever the context has an instance. EditValue fetches the editor service, loads the
 * value's text into a new TextEditor and blocks in DropDownControl until the drop-down closes. The
 * editor's ValueChanged event closes the drop-down through the shared edSvc field, and the edited
 * text becomes the returned value.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using AllaRia.Core.AppServices;

namespace AllaRia.Core.Controls.UIEditors
{
    public class TextUIEditor : UITypeEditor
    {
        IWindowsFormsEditorService edSvc;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null && provider != null)
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService)); ;

                if (edSvc != null)
                {
                    TextEditor editor = new TextEditor();
                    editor.ValueChanged += new TextEditor.ValueChangedEventHandler(this.ValueChanged);
                    string valueToEdit = string.Empty;
                    // A null value makes ToString throw; the error is logged and editing starts
                    // from an empty string.
                    try { valueToEdit = value.ToString(); }
                    catch (Exception ex) { LogService.Instance.Write(ex); valueToEdit = string.Empty; }
                    editor.Value = valueToEdit;
                    edSvc.DropDownControl(editor);
                    value = editor.Value;
                }
            }

            // Without a context instance, a provider or an editor service, the original value
            // comes back unchanged.
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.DropDown;
            }
            return base.GetEditStyle(context);
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            if (edSvc != null)
                edSvc.CloseDropDown();
        }
    }
}
