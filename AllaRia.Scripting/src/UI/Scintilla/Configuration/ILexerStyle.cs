using System.Drawing;

namespace AllaRia.Scripting.UI.Scintilla.Configuration
{
  /// <summary>
  /// Interface for one lexer style (keyed by its number in ILexerConfig.Styles).
  /// </summary>
  public interface ILexerStyle
  {
    int StyleNumber { get; }
    Color ForeColor { get; }
    Color BackColor { get; }
    string FontName { get; }
    int FontSize { get; }
  }
}
