namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of line override algorithm (replace all line endings with)
  /// </summary>
  public enum EndOfLine
  {
    /// <summary>
    /// Crlf is zero, so it is the default value of this enum.
    /// </summary>
    Crlf = 0,
    CR = 1,
    LF = 2
  }
}
