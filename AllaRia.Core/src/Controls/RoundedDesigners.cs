using System.Collections;
using System.Windows.Forms.Design;

namespace AllaRia.Core.Controls
{
	/// <summary>
	/// Design-time support for RoundedControl: the shape is computed, so Region is not offered.
	/// </summary>
	public class RoundedControlDesigner : ControlDesigner
	{
		protected override void PreFilterProperties(IDictionary properties)
		{
			base.PreFilterProperties(properties);
			properties.Remove("Region");
		}
	}

	/// <summary>
	/// Design-time support for RoundedButton: the shape is computed, so Region is not offered.
	/// </summary>
	public class RoundedButtonDesigner : ControlDesigner
	{
		protected override void PreFilterProperties(IDictionary properties)
		{
			base.PreFilterProperties(properties);
			properties.Remove("Region");
		}
	}
}
