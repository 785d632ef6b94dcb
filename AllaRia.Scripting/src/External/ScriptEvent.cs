using System;

namespace AllaRia.Scripting.External
{
	/// <summary>
	/// One event recorded by an IScriptEventRecorder while a script runs.
	/// </summary>
	[Serializable]
	public class ScriptEvent
	{
	}

	/// <summary>
	/// Details of a computation checked by a script, carried by the comparison and adjustment
	/// event arguments.
	/// </summary>
	[Serializable]
	public class PureComputationInfo
	{
	}
}
