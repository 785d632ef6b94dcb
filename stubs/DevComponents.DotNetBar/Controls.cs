// Stand-in for DevComponents DotNetBar: the styled controls are the framework's own controls.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class ButtonX : Button
    {
    }

    public class LabelX : Label
    {
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class ListViewEx : ListView
    {
        private readonly ElementStyle _border = new ElementStyle();

        public ElementStyle Border
        {
            get { return _border; }
        }
    }

    /// <summary>A ComboBox that paints its own items when set to an owner-draw mode.</summary>
    public class ComboBoxEx : ComboBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font ?? Font, e.Bounds,
                    e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    public class ProgressBarX : ProgressBar
    {
        public eProgressItemType ProgressType
        {
            get { return Style == ProgressBarStyle.Marquee ? eProgressItemType.Marquee : eProgressItemType.Standard; }
            set { Style = value == eProgressItemType.Marquee ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous; }
        }

        /// <summary>The bar position, kept within Minimum..Maximum.</summary>
        public new int Value
        {
            get { return base.Value; }
            set { base.Value = System.Math.Max(Minimum, System.Math.Min(Maximum, value)); }
        }
    }
}
