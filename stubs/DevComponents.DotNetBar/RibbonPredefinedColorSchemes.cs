// Stand-in for DevComponents DotNetBar: colour schemes are look only; the last one is remembered.
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Rendering;

namespace DevComponents.DotNetBar
{
    public static class RibbonPredefinedColorSchemes
    {
        public static eOffice2007ColorScheme CurrentScheme { get; private set; }
        public static Color CurrentBaseColor { get; private set; }

        /// <summary>
        /// Only recorded here; DotNetBar applies the new colour table.
        /// </summary>
        public static void ChangeOffice2007ColorTable(eOffice2007ColorScheme scheme, Color baseColor)
        {
            CurrentScheme = scheme;
            CurrentBaseColor = baseColor;
        }

        public static void ChangeOffice2007ColorTable(Control target, eOffice2007ColorScheme scheme)
        {
            ChangeOffice2007ColorTable(scheme, Color.Empty);
        }

        public static void ChangeOffice2007ColorTable(Control target, eOffice2007ColorScheme scheme, Color baseColor)
        {
            ChangeOffice2007ColorTable(scheme, baseColor);
        }
    }
}
