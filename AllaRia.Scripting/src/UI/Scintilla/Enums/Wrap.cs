using System;

namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of text wrap (word granularity)
  /// </summary>
  public enum Wrap
  {
    /// <summary>
    /// None is zero, so a default-initialised value leaves wrapping off.
    /// </summary>
    None = 0,
    Word = 1,
    Char = 2
  }

  /// <summary>
  /// Enumeration of visual indicator on wrapped (overflowing) text positioning (start, end?)
  /// </summary>
  public enum WrapVisualFlag
  {
    /// <summary>
    /// These are flags: End and Start together give 3, marking both ends of wrapped lines.
    /// </summary>
    None = 0,
    End = 1,
    Start = 2
  }

  /// <summary>
  /// Enumeration of start point of wrapped (overflowing) text, end margin or start
  /// (inherited from text beginning indent)
  /// </summary>
  public enum WrapVisualLocation
  {
    /// <summary>
    /// These are also flags: 3 places both the start and end markers next to the text.
    /// </summary>
    Default = 0,
    EndByText = 1,
    StartByText = 2
  }
}
