namespace AllaRia.Scripting.UI.Scintilla
{
/// <summary>
/// Enumeration of the sets of predefined pixmaps
/// </summary>
public enum StandardPixmap
{
	/// <summary>
	/// The numbers are explicit, so reordering members does not change stored values.
	/// </summary>
	Plus=0,
	Minus=1,
	NibBlue=2,
	NibGreen=3,
	NibRed=4,
	NibYellow=5,
	SquareBlue=6,
	SquareGray=7,
	SquareGreen=8,
	SquareRed=9,
	SquareYellow=10,
	Error=11,
	Warning=12,
	FlagGreen=13,
	FlagRed=14,
	Table=15,
	View=16,
	Field=17,
}
}
