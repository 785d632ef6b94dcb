namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of lexer ids (SCLEX_*)
  /// </summary>
  public enum Lexer
  {
    Container = 0,
    Null = 1,
    Python = 2,
    Cpp = 3,
    Html = 4,
    Xml = 5,
    Perl = 6,
    Sql = 7,
    VB = 8,
    Properties = 9,
    ErrorList = 10,
    Makefile = 11,
    Batch = 12,
    Css = 38,
    VBScript = 28
  }
}
