namespace AllaRia.Scripting.UI.Scintilla.Configuration
{
  /// <summary>
  /// Interface for menu item configuration.
  /// </summary>
  public interface IMenuItemConfig
  {
    string Text { get; set; }
    string Value { get; set; }
    /// <summary>
    /// This uses Windows Forms Keys, so modifiers combine with the key as flags.
    /// </summary>
    System.Windows.Forms.Keys ShortcutKeys { get; set; }
  }
}
