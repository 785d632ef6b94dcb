/*
 * Exposes a lexer's identity as an enum, an id and a name, alongside its styles.
 */
using System;
using System.Collections.Generic;

using AllaRia.Scripting.UI.Scintilla.Enums;

namespace AllaRia.Scripting.UI.Scintilla.Configuration
{
  /// <summary>
  /// Interface for lexer styling configuration.
  /// </summary>
  public interface ILexerConfig
  {
    Lexer Type { get; }
    int LexerID { get; }
    string LexerName { get; }

    /// <summary>
    /// The keys stay in ascending order while enumerating.
    /// </summary>
    SortedDictionary<int, ILexerStyle> Styles { get; }
  }
}
