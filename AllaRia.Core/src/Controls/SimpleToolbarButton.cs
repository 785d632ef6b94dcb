using System;

namespace AllaRia.Core.Controls
{
	/// <summary>
	/// One button of a SimpleToolbar; the toolbar calls OnPress when its image is clicked.
	/// </summary>
	public class SimpleToolbarButton
	{
		private string _toolTipText;
		private bool _enabled = true;

		public event EventHandler Press;

		public SimpleToolbarButton()
		{
		}

		public string ToolTipText
		{
			get { return _toolTipText; }
			set { _toolTipText = value; }
		}

		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		/// <summary>
		/// Raises Press unless the button is disabled.
		/// </summary>
		public virtual void OnPress()
		{
			if (_enabled && Press != null)
				Press(this, EventArgs.Empty);
		}
	}
}
