using System.Windows.Forms;

namespace AllaRia.Core.Controls
{
	/// <summary>
	/// A control shown as a single cell; DefaultShapedRender outlines it with rounded corners.
	/// </summary>
	public class CellDisplay : Control
	{
		public CellDisplay()
		{
			this.SetStyle(ControlStyles.ResizeRedraw, true);
		}
	}
}
