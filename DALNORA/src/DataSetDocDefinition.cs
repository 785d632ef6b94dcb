#region Using directives

using System;
using AllaRia.Core;
using System.Windows.Forms;
using System.Drawing;
using AllaRia.Core.Data;

#endregion

namespace DALNORA
{
    /// <summary>
    /// Doc definition for creating a blank doc of this type.
    /// </summary>
	public class DataSetDocDefinition : DocTypeDefintion
	{
        /// <summary>
        /// Default Convenience constructor.
        /// </summary>
		public DataSetDocDefinition()
		{
            // Define the blank Doc
            this.Name = "Blank DataSet";
            this.Description = "Creates a new empty DataSet for editing";
            this.Image = Properties.Resources.table_evensmaller;

            // Create the extensions we'll handle.
            Extensions.Add(new FileExtensionDef(".xmlds", String.Format("XML Dataset (*{0})|*{0}", ".xmlds")));
            Extensions.Add(new FileExtensionDef(".xml", "XML File (*.xml)|*.xml"));
            // The filter also matches *.obp, so both extensions open under this entry.
            Extensions.Add(new FileExtensionDef(".binobj", String.Format("Binary Dataset (*{0})|*{0};*.obp", ".binobj"), false, false)); // Dont save docs of this type
        }

        /// <summary>
        /// When Called, creates a new empty dataset document ready for editing.
        /// </summary>
        /// <returns>The new empty document for editing or null if it was not possible to create the doc.</returns>
        public override Control OnCreateNew(string filename)
        {

            // Create a new document.
            DataSetEditorControl editor = this.CreateNewDataSetEditor();

            // Add the control to the app.
            Program.MainWindow.ViewManager.AddControl("DataSet", editor, null);
            
            // If we are supposed to autoswitch the UI then do it.
            if (Program.AppSettings.AutoSwitchUI)
                Program.MainWindow.RibbonTabData.Checked = true;

            // Return it.
            return editor;
        }
 

        /// <summary>
        /// When Called, loads the specified file into the editor control and
        /// returns it to the client.
        /// </summary>
        /// <param name="filename">The file to open</param>
        /// <returns>The new empty document for editing or null on error.</returns>
        public override Control OnLoadFile(string filename)
        {
            // Create the editor.
            DataSetEditorControl editor = new DataSetEditorControl();
            
            // Setup the connections.
            editor.Connections = Program.AppSettings.DBConnections;
            // These settings must match CreateNewDataSetEditor, so editors opened and created
            // behave alike.
            editor.FileLocation = Program.AppSettings.FileLocParams;
            editor.AllowSaveOfDatasets = false;
            editor.ShowTableTools = false;

            // if the filename is null then it is a user request to load a file.
            bool result = false;
            // A null filename lets the editor show its own open dialog. If the user cancels, the
            // result is false, nothing is added and null is returned.
            if (filename == null)
            {
                result = editor.DoOpenDataset();
            }
            else
            {
                // Load the doc
                result = editor.LoadFromFile(filename);
            }

            // Setup the doc name.

            // Default to DataSet if the title is not supplied.
            string docName = editor.FileName == null || editor.FileName.Trim().Length == 0 ? "DataSet" : editor.FileName;


            // If the result was OK then show the editor.
            if (result)
            {
                // Add the control to the app.
                Program.MainWindow.ViewManager.AddControl(docName, editor, null);
            }

            // If we are supposed to autoswitch the UI then do it.
            if (result && Program.AppSettings.AutoSwitchUI)
                Program.MainWindow.RibbonTabData.Checked = true;


            // If the file was not loaded then return null.
            // else return the edior.
            if (!result) return null;
            return editor;
        }

        /// <summary>
        /// When called, tells the def to save the document held by the editor provided.
        /// </summary>
        /// <param name="editor">The dataset editor control holding the document to save.</param>
        public override void OnSaveFile(object editor)
        {
            // On this type of doc we cannot save this way, user must select command.
            // Command manager must get the control and call the specific command handler.

            if (editor.GetType() != typeof(DataSetEditorControl))
                throw new ArgumentException("Invalid editor sent for Save of document.");

            // The check above requires the exact type, so a subclass of DataSetEditorControl is
            // rejected. A null editor throws from GetType before that.
            DataSetEditorControl dsEditor = (DataSetEditorControl)editor;
            dsEditor.OnSaveToFile();
        }
        /// <summary>
        /// When Called, creates an editor control on the dataset editor.
        /// </summary>
        /// <returns>The new empty document for editing or null if it was not possible to create the doc.</returns>
        public DataSetEditorControl CreateNewDataSetEditor()
        {

            // Create the editor.
            DataSetEditorControl editor = new DataSetEditorControl();

            // Configure.
            editor.Connections = Program.AppSettings.DBConnections;
            editor.FileLocation = Program.AppSettings.FileLocParams;
            editor.AllowSaveOfDatasets = false;
            editor.ShowTableTools = false;

            // Return it.
            return editor;
        }

    }
}
