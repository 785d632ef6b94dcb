/*
 * Sequential layout keeps cpMin before cpMax for native interop.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace AllaRia.Scripting.UI.Scintilla
{
	[StructLayout (LayoutKind.Sequential)]
	public struct CharacterRange
	{
	  public int cpMin, cpMax;
	}
}
