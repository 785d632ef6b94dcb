using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace AllaRia.Scripting.UI.Scintilla
{
  /// <summary>
  /// Outlines printing operation range, you could use it in pretty printing
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct RangeToFormat
  {
    /// <summary>
    /// Device context
    /// </summary>
    public IntPtr hdc;
    /// <summary>
    /// Target device context
    /// </summary>
    public IntPtr hdcTarget;
    /// <summary>
    /// Printing rectangle
    /// </summary>
    public IntPtr rc;
    /// <summary>
    /// Page rectangle
    /// </summary>
    public IntPtr rcPage;
    /// <summary>
    /// Range to print
    /// </summary>
    public CharacterRange chrg;
  };
}
