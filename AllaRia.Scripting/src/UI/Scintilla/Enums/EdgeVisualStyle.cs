namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of the edge column indicator visual style
  /// </summary>
  public enum EdgeVisualStyle
  {
    /// <summary>
    /// Zero turns the edge marker off. Background colours text beyond the edge column.
    /// </summary>
    None = 0,
    Line = 1,
    Background = 2,
  }
}
