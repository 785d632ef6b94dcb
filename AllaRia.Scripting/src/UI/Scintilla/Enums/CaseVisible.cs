namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of internal text change case visible styles
  /// </summary>
  public enum CaseVisible
  {
    /// <summary>
    /// These are the editor's case display modes; Mixed shows text as typed.
    /// </summary>
    Mixed = 0,
    Upper = 1,
    Lower = 2
  }
}
