using System.Collections.Generic;
using System.Windows.Forms;

namespace AllaRia.Core.Controls
{
	/// <summary>
	/// A document area that hosts controls under titles (tabs or MDI windows).
	/// </summary>
	public interface IControlManager
	{
		bool AssignUniqueTitles { get; set; }
		List<Control> ManagedControls { get; }
		bool AddControl(string title, Control ctrl, string key);
		string GetUniqueName(string title);
		bool CloseSelectedControl();
		bool CloseAllControls();
		bool CloseAllControlsBut(Control ctrl);
		bool CloseControl(Control ctrl);
		Control GetSelectedControl();
	}

	/// <summary>
	/// A control that installs its own commands in a form's main menu.
	/// </summary>
	public interface IMenuProvider
	{
		void AddToMenu(MenuStrip menu);
		void RemoveFromMenu(MenuStrip menu);
		void UpdateMenu();
	}
}
