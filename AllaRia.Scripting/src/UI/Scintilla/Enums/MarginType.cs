namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of margin displayed (vertical div range between panes)
  /// </summary>
  public enum MarginType
  {
    /// <summary>
    /// Symbol is zero, so a default-initialised value shows symbols.
    /// </summary>
    Symbol = 0,
    Number = 1,
    Back = 2,
    Fore = 3
  }
}
