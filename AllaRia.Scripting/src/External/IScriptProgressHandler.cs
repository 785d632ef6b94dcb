using System.Windows.Forms;

namespace AllaRia.Scripting.External
{
	/// <summary>
	/// Interface for classes that wish to expose a handler for progress events raised by scripts.
	/// </summary>
	public interface IScriptProgressHandler
	{
		void ScriptProgress(ScriptProgressEventArgs e);
		/// <summary>
		/// This is the same IWin32Window type as IScriptExecutionContext.ParentWindow.
		/// </summary>
		IWin32Window Window { get; }
	}
}
