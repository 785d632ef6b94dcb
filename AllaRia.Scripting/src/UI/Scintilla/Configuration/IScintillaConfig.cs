using System.Collections;
using System.Drawing;

namespace AllaRia.Scripting.UI.Scintilla.Configuration
{
  /// <summary>
  /// Interface for the editor-wide configuration read from the properties files.
  /// </summary>
  public interface IScintillaConfig
  {
    int? SelectionAlpha { get; }
    Color SelectionBackColor { get; }
    int? TabSize { get; }
    Color FoldMarginColor { get; }
    bool? Fold { get; }
    string FileOpenFilter { get; }
    IEnumerable LanguageMenuItems { get; }
  }
}
