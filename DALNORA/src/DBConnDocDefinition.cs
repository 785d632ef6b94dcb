#region Using directives

using AllaRia.Core;
using System.Windows.Forms;
using System.Drawing;

#endregion

namespace DALNORA
{
    /// <summary>
    /// Doc definition for creating a blank doc of this type.
    /// </summary>
	public class DBConnDocDefinition : DocTypeDefintion
	{
        /// <summary>
        /// Default Convenience constructor.
        /// </summary>
		public DBConnDocDefinition()
		{
            // Define the blank Doc
            this.Name = "Database Connection";
            // This type creates no document. OnCreateNew opens the connection manager on the main
            // window and returns null, so callers get no control to add.
            this.Description = "Edits and manages the application database connections";
            this.Image = Properties.Resources.dbconn_large;
        }

        /// <summary>
        /// When Called, opens the database connection manager.
        /// </summary>
        /// <returns>Always null; the main window handles the connections.</returns>
        public override Control OnCreateNew(string filename)
        {
            // Create the connect ionmanager.
            Program.MainWindow.OnDefineDBConnections();

            // Return not used.
            return null;
        }
 
    }
}
