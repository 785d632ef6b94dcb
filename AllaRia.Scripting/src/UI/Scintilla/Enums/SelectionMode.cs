namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of kind of selection mode (selelection by char, selection rectangle)
  /// </summary>
  public enum SelectionMode
  {
    /// <summary>
    /// Stream is zero and so is the default; Lines selects whole lines.
    /// </summary>
    Stream = 0,
    Rectangle = 1,
    Lines = 2
  }
}
