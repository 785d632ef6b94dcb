namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of inbuilt regular expression parser options
  /// </summary>
  public enum FindOption
  {
    /// <summary>
    /// Find whole words only
    /// </summary>
    WholeWord = 2,
    /// <summary>
    /// Perform a casesensitive search
    /// </summary>
    MatchCase = 4,
    /// <summary>
    /// Treat as a beginning of word
    /// </summary>
    WordStart = 1048576,
    /// <summary>
    /// Regular expression pternmatching
    /// </summary>
    RegularExpression = 2097152,
    /// <summary>
    /// POSIX style regular expression
    /// </summary>
    Posix = 4194304
  }
}
