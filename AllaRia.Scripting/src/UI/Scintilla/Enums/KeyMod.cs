/*
 * Modifier bits combine by OR, so Shift with Ctrl gives 3.
 */
namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  public enum KeyMod
  {
    Norm = 0,
    Shift = 1,
    Ctrl = 2,
    Alt = 4
  }
}
