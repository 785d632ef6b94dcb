namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of folding (code block ocllapsing) style
  /// </summary>
  public enum FoldFlag
  {
    LineBeforeExpanded = 2,
    LineBeforeContracted = 4,
    LineAfterExpanded = 8,
    LineAfterContracted = 16,
    LevelNumbers = 64,
    /// <summary>
    /// FoldFlag values combine as bits; Box is 1 even though it is listed last.
    /// </summary>
    Box = 1,
  }

  /// <summary>
  /// Enumeration of folding (code block ocllapsing) state
  /// </summary>
  public enum FoldLevel
  {
    Base = 1024,
    WhiteFlag = 4096,
    HeaderFlag = 8192,
    BoxHeaderFlag = 16384,
    BoxFooterFlag = 32768,
    Contracted = 65536,
    Unindent = 131072,
    /// <summary>
    /// NumberMask keeps the low 12 bits, the level number. For example, 1024|8192 masked gives
    /// 1024.
    /// </summary>
    NumberMask = 4095
  }
}
