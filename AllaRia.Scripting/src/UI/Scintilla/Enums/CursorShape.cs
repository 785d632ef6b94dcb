namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of display (mouse) cursor style
  /// </summary>
  public enum CursorShape
  {
    /// <summary>
    /// Normal is -1 rather than 0, matching the editor's cursor codes.
    /// </summary>
    Normal = -1,
    Wait = 4
  }
}
