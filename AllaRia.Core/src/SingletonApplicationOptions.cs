using System;

namespace AllaRia.Core
{
	/// <summary>
	/// Namespace of the single-instance mutex: None leaves the system default, Local is per
	/// session, Global is machine-wide.
	/// </summary>
	public enum SingletonApplicationScope
	{
		None,
		Local,
		Global
	}

	/// <summary>
	/// What a second instance does when the first is found.
	/// </summary>
	[Flags]
	public enum SingletonApplicationOptions
	{
		None = 0,
		SwitchToCurrentInstance = 1
	}
}
