using System;
using System.Windows.Forms;
using AllaRia.Scripting.UI;

namespace AllaRia.Scripting {
	/// <summary>
	/// Event arguments for common script events
	/// </summary>
	[Serializable]
	public class ScriptEventArgs : EventArgs {
		/// <summary>
		/// The script raising this event
		/// </summary>
		public Script Script;

		/// <summary>
		/// Data for the event
		/// </summary>
		public object EventData;

		/// <summary>
		/// Hint for the a destination method regarding what to do with the event data
		/// </summary>
		public object EventHint;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="script"></param>
		public ScriptEventArgs(Script script) : this(script, null, null) { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="script"></param>
		/// <param name="data"></param>
		public ScriptEventArgs(Script script, object data) : this(script, data, null) { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="script"></param>
		/// <param name="data"></param>
		/// <param name="hint"></param>
		public ScriptEventArgs(Script script, object data, object hint) {
			// Data and hint may both be null; receivers must not assume either is set.
			Script = script;
			EventData = data;
			EventHint = hint;
		}
	}

	// A second ScriptProgressEventArgs; the scripts, IScriptProgressHandler and
	// ScriptProgressEventHandler use AllaRia.Scripting.External's, so this copy is not built.
#if SCRIPTING_SECOND_PROGRESS_ARGS
	/// <summary>
	/// General progress event used by script processes.  Since the script process may not be the
	/// actual class raising the event, it is important to include specific signalling as to how
	/// to adjust UI interface components
	/// </summary>
	[Serializable]
	public class ScriptProgressEventArgs {
		/// <summary>
		/// Flag for no progress value
		/// </summary>
		public const int NoProgressValue = Int32.MinValue;

		/// <summary>
		/// Flag for indeterminate progress value (ie. marquee)
		/// </summary>
		public const int IndeterminateProgress = -1;

		/// <summary>
		/// Progress of the process (NoProgressValue for no progress value, IndeterminateProgress for indeterminate)
		/// </summary>
		public int Progress = NoProgressValue;

		/// <summary>
		/// Main status message text
		/// </summary>
		public string MainMessage;

		/// <summary>
		/// Sub status message text
		/// </summary>
		public string SubMessage;

		/// <summary>
		/// Preferred visibility of the progress box.  Null if no change is preferred.
		/// </summary>
		public bool? Visible = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public ScriptProgressEventArgs() : this(IndeterminateProgress) { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="progress"></param>
		public ScriptProgressEventArgs(int progress) : this(progress, null, null) { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="progress"></param>
		/// <param name="mainMessage"></param>
		/// <param name="subMessage"></param>
		public ScriptProgressEventArgs(int progress, string mainMessage, string subMessage) : this(progress, mainMessage, subMessage, null) { }

		/// <summary>
		/// Constructur
		/// </summary>
		/// <param name="progress"></param>
		/// <param name="mainMessage"></param>
		/// <param name="subMessage"></param>
		/// <param name="visible"></param>
		public ScriptProgressEventArgs(int progress, string mainMessage, string subMessage, bool? visible) {
			// Progress is stored as given with no range check; receivers must treat
			// NoProgressValue and IndeterminateProgress as special before using it as a
			// percentage.
			Progress = progress;
			MainMessage = mainMessage;
			SubMessage = subMessage;
			// Null means the receiver keeps the progress box's current visibility; true or false
			// asks it to show or hide it.
			Visible = visible;
		}
	}
#endif
}
