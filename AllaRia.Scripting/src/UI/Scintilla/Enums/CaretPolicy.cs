namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of caret positioning (line strictness) policies
  /// </summary>
  public enum CaretPolicy
  {
    /// <summary>
    /// These values are combinable flags. Even is 8 even though it is listed last.
    /// </summary>
    Slop = 1,
    Strict = 4,
    Jumps = 16,
    Even = 8,
  }
}
