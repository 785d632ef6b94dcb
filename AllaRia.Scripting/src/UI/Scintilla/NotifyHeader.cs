/*
 * Mirrors, field by field in order, a native header holding a source handle, an id and an Events
 * code.
 */
using System;
using System.Runtime.InteropServices;

using AllaRia.Scripting.UI.Scintilla.Enums;

namespace AllaRia.Scripting.UI.Scintilla
{
	[StructLayout(LayoutKind.Sequential)]
	public struct NotifyHeader
	{
		public IntPtr hwndFrom;
		public IntPtr idFrom;
		public Events code;
	}
}
