using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace AllaRia.Scripting.UI.Scintilla
{
  /// <summary>
  /// Specifies find/replace operation range, search direction, target search string
  /// and result of operation.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct TextToFind
  {
    /// <summary>
    /// Search range
    /// </summary>
    public CharacterRange chrg;
    /// <summary>
    /// Search string
    /// </summary>
    public IntPtr lpstrText;
    /// <summary>
    /// Destination range of found text
    /// </summary>
    public CharacterRange chrgText;
  };
}
