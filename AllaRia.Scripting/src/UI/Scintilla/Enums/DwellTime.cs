namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of dwll tip time (before popping up)
  /// </summary>
  public enum DwellTime
  {
    /// <summary>
    /// Use default 500 ms delay time
    /// </summary>
    Default = 500,
    /// <summary>
    /// Infinite time
    /// </summary>
    Forever = 10000000,
    /// <summary>
    /// Switch dwell mode off
    /// </summary>
    Disabled = 10000000
  }
}
