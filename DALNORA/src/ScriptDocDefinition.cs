#region Using directives

using System;
using AllaRia.Core;
using AllaRia.Scripting.UI;
using System.Windows.Forms;

#endregion

namespace DALNORA
{
    /// <summary>
    /// Doc definition for scripts: a new script from a template, or a script file, in a script
    /// editor whose Compile and Execute run through the main window.
    /// </summary>
	public class ScriptDocDefinition : DocTypeDefintion
	{
        /// <summary>
        /// Default Convenience constructor.
        /// </summary>
		public ScriptDocDefinition()
		{
            // Define the blank Doc
            this.Name = "Script";
            this.Description = "Creates a new script from a template";
            this.Image = Properties.Resources.script;

            // Create the extensions we'll handle.
            Extensions.Add(new FileExtensionDef("." + ScriptEditor.DEFAULT_SCRIPT_EXTENSION,
                String.Format("DALNORA Script (*.{0})|*.{0}", ScriptEditor.DEFAULT_SCRIPT_EXTENSION)));
        }

        /// <summary>
        /// When Called, asks for a template and opens the new script.
        /// </summary>
        /// <returns>The script editor, or null when the user cancelled.</returns>
        public override Control OnCreateNew(string filename)
        {
            return Program.MainWindow.OnNewScript();
        }

        /// <summary>
        /// When Called, opens the script file in a script editor.
        /// </summary>
        /// <param name="filename">The file to open</param>
        /// <returns>The script editor, or null on error.</returns>
        public override Control OnLoadFile(string filename)
        {
            return Program.MainWindow.OpenScript(filename);
        }
    }
}
