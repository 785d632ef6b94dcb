using System;

namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Type of margin line printing
  /// </summary>
  public enum PrintOption
  {
    /// <summary>
    /// These are the editor's print colour modes; Normal prints as the text appears on screen.
    /// </summary>
    Normal = 0,
    InvertLight = 1,
    BlackOnWhite = 2,
    ColorOnWhite = 3,
    ColorOnWhiteDefaultBackground = 4
  }
}
