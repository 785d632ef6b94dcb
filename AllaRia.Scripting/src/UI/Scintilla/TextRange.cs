using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace AllaRia.Scripting.UI.Scintilla
{
	/// <summary>
	/// General structure used for combined text range/position requests
	/// </summary>
	[StructLayout (LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct TextRange
	{
		/// <summary>
		/// Field order matches the native text range struct. lpstrText points to a buffer the
		/// caller provides.
		/// </summary>
		public CharacterRange chrg;
		public IntPtr lpstrText;
	}

}
