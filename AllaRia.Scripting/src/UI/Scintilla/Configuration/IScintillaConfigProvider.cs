using AllaRia.Scripting.UI.Scintilla.Configuration;
using AllaRia.Scripting.UI.Scintilla.Enums;

namespace AllaRia.Scripting.UI.Scintilla.Configuration
{
  /// <summary>
  /// Interface for loading a AllaRia.Scripting.UI.Scintilla configuration setup.
  /// </summary>
  public interface IScintillaConfigProvider
  {
    /// <returns>False value will cause caller object (e.g. DocumentContainer) to reset it's DocID to -1</returns>
    bool PopulateScintillaConfig(IScintillaConfig config);

    /// <returns>False value will cause caller object (e.g. DocumentContainer) to reset it's DocID to -1</returns>
    bool PopulateLexerConfig(ILexerConfig config);

    /// <returns>False value will cause caller object (e.g. DocumentContainer) to reset it's DocID to -1</returns>
    bool PopulateLanguageConfig(ILanguageConfig config, ILexerConfigCollection lexers);
  }
}
