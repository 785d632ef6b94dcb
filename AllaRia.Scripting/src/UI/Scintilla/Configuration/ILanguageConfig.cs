namespace AllaRia.Scripting.UI.Scintilla.Configuration
{
  /// <summary>
  /// Interface for the configuration of one language (keyed by its name in ILanguageConfigCollection).
  /// </summary>
  public interface ILanguageConfig
  {
    string Name { get; }
  }
}
