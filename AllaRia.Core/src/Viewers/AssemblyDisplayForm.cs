using System;
using System.Reflection;
using System.Windows.Forms;

namespace AllaRia.Core.Viewers
{
	/// <summary>
	/// Lists the assemblies loaded in the current application domain (name, version, location).
	/// </summary>
	public class AssemblyDisplayForm : Form
	{
		private ListView lvAssemblies;

		public AssemblyDisplayForm()
		{
			lvAssemblies = new ListView();
			lvAssemblies.Dock = DockStyle.Fill;
			lvAssemblies.View = View.Details;
			lvAssemblies.FullRowSelect = true;
			lvAssemblies.Columns.Add("Assembly", 220);
			lvAssemblies.Columns.Add("Version", 90);
			lvAssemblies.Columns.Add("Location", 360);
			Controls.Add(lvAssemblies);
			Text = "Loaded Assemblies - " + AppDomain.CurrentDomain.FriendlyName;
			Size = new System.Drawing.Size(700, 400);
			StartPosition = FormStartPosition.CenterParent;

			// This is a snapshot taken at construction; assemblies loaded later are not listed.
			foreach( Assembly asm in AppDomain.CurrentDomain.GetAssemblies() )
			{
				AssemblyName name = asm.GetName();
				// A dynamic assembly has no file, and asking for its Location throws
				// NotSupportedException.
				string location = asm.IsDynamic ? "(dynamic)" : asm.Location;
				lvAssemblies.Items.Add(new ListViewItem(new string[] { name.Name, name.Version.ToString(), location }));
			}
		}
	}
}
