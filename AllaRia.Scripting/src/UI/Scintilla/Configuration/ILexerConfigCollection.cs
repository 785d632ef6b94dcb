using AllaRia.Scripting.UI.Scintilla.Configuration;
using AllaRia.Scripting.UI.Scintilla.Enums;

namespace AllaRia.Scripting.UI.Scintilla.Configuration
{
  /// <summary>
  /// Interface to a collection of string (lexer name) and integer (lexer id) keyed ILexerConfig instances. 
  /// </summary>
  public interface ILexerConfigCollection
  {
    /// <summary>
    /// Three indexers reach the same configs by numeric id, by Lexer enum value or by lexer name.
    /// </summary>
    ILexerConfig this[int lexerId]
    {
      get;
    }
    ILexerConfig this[Lexer lexer]
    {
      get;
    }
    ILexerConfig this[string lexerName]
    {
      get;
    }
  }
}
