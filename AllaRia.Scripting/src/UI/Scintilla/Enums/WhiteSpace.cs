namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of whitespace rendering style
  /// </summary>
  public enum WhiteSpace
  {
    /// <summary>
    /// Zero hides whitespace. VisibleAfterIndent shows it only past the leading indentation.
    /// </summary>
    Invisible = 0,
    VisibleAlways = 1,
    VisibleAfterIndent = 2,
  }
}
