namespace AllaRia.Core.Environment
{
	#region Helper classes

	/// 
	/// Event args for the hook event that is fired.
	/// 
	public class HookEventArgs : System.EventArgs {
		public int code;
		public System.IntPtr wParam;
		public System.IntPtr lParam;
		/// <summary>
		/// Internal, so only this assembly creates these args; the three values are stored exactly
		/// as received.
		/// </summary>
		internal HookEventArgs(int code, System.IntPtr wParam, System.IntPtr lParam) {
			this.code = code;
			this.wParam = wParam;
			this.lParam = lParam;
		}
	}

	#endregion

}
