using System.Drawing;

using AllaRia.Scripting.UI.Scintilla.Configuration;

namespace AllaRia.Scripting.UI.Scintilla.TextStyling
{
    /// <summary>
    /// Values given to one style number (StyleSetFore, StyleSetBack, StyleSetFont, StyleSetSize).
    /// </summary>
    public class TextStyle : ILexerStyle
    {
        /// <summary>
        /// Fixed when the style is created; every other value can be changed afterwards.
        /// </summary>
        private int _styleNumber;
        /// <summary>
        /// Until assigned, the colors stay Color.Empty, FontName null and FontSize zero.
        /// </summary>
        private Color _foreColor = Color.Empty;
        private Color _backColor = Color.Empty;
        private string _fontName;
        private int _fontSize;

        /// <summary>
        /// Any int is accepted; the number is not checked here.
        /// </summary>
        public TextStyle(int styleNumber)
        {
            _styleNumber = styleNumber;
        }

        public int StyleNumber
        {
            get { return _styleNumber; }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        public string FontName
        {
            get { return _fontName; }
            set { _fontName = value; }
        }

        public int FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }
    }
}
