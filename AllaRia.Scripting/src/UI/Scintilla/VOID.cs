/*
 * An internal enum whose only member, NULL, equals zero.
 */
namespace AllaRia.Scripting.UI.Scintilla
{
  internal enum VOID
  {
		NULL = 0
  }
}
