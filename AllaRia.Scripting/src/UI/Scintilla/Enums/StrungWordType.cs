/*
 * Chooses among three word extents: left side, full word, current word.
 */
namespace AllaRia.Scripting.UI.Scintilla.Enums
{
	public enum StrungWordType
	{
		LeftSide,
		FullWord,
		CurrentWord
	}
}
