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
	public class WebServiceDocDefinition : DocTypeDefintion
	{
        /// <summary>
        /// Default Convenience constructor.
        /// </summary>
		public WebServiceDocDefinition()
		{
            // Define the blank Doc
            this.Name = "Web Service";
            // This type creates no document. OnCreateNew asks the main window to register a new
            // service and returns null.
            this.Description = "Registers a new web service";
            this.Image = Properties.Resources.Compile_smaller;
        }

        /// <summary>
        /// When Called, starts the registration of a new web service.
        /// </summary>
        /// <returns>Always null; the main window handles the new service.</returns>
        public override Control OnCreateNew(string filename)
        {
            // Create the service.
            Program.MainWindow.OnNewService();

            // Return not used.
            return null;
        }
 
    }
}
