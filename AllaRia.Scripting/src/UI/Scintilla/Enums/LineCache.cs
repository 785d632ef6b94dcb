namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of screen position caching algorithms
  /// </summary>
  public enum LineCache
  {
    /// <summary>
    /// Each higher value caches layout for a larger span, from none up to the whole document.
    /// </summary>
    None = 0,
    Caret = 1,
    Page = 2,
    Document = 3,
  }
}
