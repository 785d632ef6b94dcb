using System.Drawing;

namespace AllaRia.Scripting.UI.Scintilla
{
    /// <summary>
    /// Helpers for the values Scintilla takes.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Scintilla colours are BGR integers: red in the low byte, blue in the third.
        /// </summary>
        public static int ColorToRgb(Color color)
        {
            return color.R | (color.G << 8) | (color.B << 16);
        }
    }
}
