using System;
using System.Runtime.InteropServices;

namespace AllaRia.Core
{
	/// <summary>
	/// user32 calls used by SingletonApplication and CustomToolTip.
	/// </summary>
	public static class User32
	{
		public enum ShowWindowCommand
		{
			/// <summary>
			/// The only command used: it restores a minimized window to its earlier size and
			/// position.
			/// </summary>
			SW_RESTORE = 9
		}

		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		public static extern uint GetWindowThreadProcessId(IntPtr hWnd, IntPtr lpdwProcessId);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// An attachment made with fAttach true stays until the same pair is passed again with
		/// fAttach false.
		/// </summary>
		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, [MarshalAs(UnmanagedType.Bool)] bool fAttach);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool IsIconic(IntPtr hWnd);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool ShowWindow(IntPtr hWnd, ShowWindowCommand nCmdShow);

		/// <summary>
		/// Every DC obtained here has to be given back with ReleaseDC on the same window handle.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr GetWindowDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
	}

	/// <summary>
	/// kernel32 calls used by SingletonApplication.
	/// </summary>
	public static class Kernel32
	{
		[DllImport("kernel32.dll")]
		public static extern uint GetCurrentThreadId();
	}

	/// <summary>
	/// Mouse, window and blit calls used by MouseTracker and Magnifier.
	/// </summary>
	public static class Win32
	{
		/// <summary>
		/// GetAsyncKeyState sets the high bit (a negative result) while the given key is held down.
		/// </summary>
		public const int VK_LBUTTON = 0x01;
		public const int VK_RBUTTON = 0x02;
		public const int VK_MBUTTON = 0x04;

		[StructLayout(LayoutKind.Sequential)]
		public struct POINT
		{
			public int x;
			public int y;
		}

		[DllImport("user32.dll")]
		public static extern short GetAsyncKeyState(int vKey);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool GetCursorPos(ref POINT lpPoint);

		[DllImport("user32.dll")]
		public static extern IntPtr WindowFromPoint(POINT point);

		public static int WindowFromPoint(int x, int y)
		{
			POINT pt = new POINT();
			pt.x = x;
			pt.y = y;
			return WindowFromPoint(pt).ToInt32();
		}

		[DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
		private static extern int GetWindowThreadProcessIdNative(IntPtr hWnd, IntPtr lpdwProcessId);

		/// <summary>
		/// Returns the id of the thread that created the window; the process id is not asked for.
		/// </summary>
		public static int GetWindowThreadProcessId(int hWnd, int lpdwProcessId)
		{
			return GetWindowThreadProcessIdNative(new IntPtr(hWnd), IntPtr.Zero);
		}

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool ScreenToClient(IntPtr hWnd, ref POINT lpPoint);

		/// <summary>
		/// The source rectangle is scaled to the destination size, so a destination larger than the
		/// source enlarges the pixels.
		/// </summary>
		[DllImport("gdi32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool StretchBlt(IntPtr hdcDest, int nXOriginDest, int nYOriginDest, int nWidthDest, int nHeightDest,
			IntPtr hdcSrc, int nXOriginSrc, int nYOriginSrc, int nWidthSrc, int nHeightSrc, int dwRop);
	}
}
