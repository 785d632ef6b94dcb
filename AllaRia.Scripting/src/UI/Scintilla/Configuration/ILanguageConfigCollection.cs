using AllaRia.Scripting.UI.Scintilla.Configuration;
using AllaRia.Scripting.UI.Scintilla.Enums;

namespace AllaRia.Scripting.UI.Scintilla.Configuration
{
  /// <summary>
  /// Interface to a collection of string (Language) keyed ILanguageConfig instances. 
  /// </summary>
  public interface ILanguageConfigCollection
  {
    /// <summary>
    /// Keyed by language name; the result for an unknown name is up to the implementation.
    /// </summary>
    ILanguageConfig this[string name]
    {
      get;
    }
  }
}
