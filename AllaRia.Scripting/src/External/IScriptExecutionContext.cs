/*
 * Declares what a host exposes to scripts through one object: two events, one for script events
 * and one for progress, a parent window, debug and output text writers, and methods that open or
 * create documents. The text, HTML and line-graph methods return a container instead of a bool.
 */
using System.Windows.Forms;

namespace AllaRia.Scripting.External
{
	/// <summary>
	/// Interface for script host extended functionality; implemented by user.
	/// </summary>
	public interface IScriptExecutionContext
	{
		event ScriptEventHandler ScriptEvent;
		event ScriptProgressEventHandler ScriptProgress;

		IWin32Window ParentWindow { get; }

		void DebugWrite(string message);
		void DebugWriteLine(string message);

		void OutputWrite(string message);
		void OutputWriteLine(string message);

		bool OpenDocument(string filename);
		bool CreateDocument(ScriptDocumentCreateArgs args);

		AllaRia.Core.Viewers.External.ITextContainer OpenTextDocument(string filename);
		AllaRia.Core.Viewers.External.ITextContainer CreateTextDocument(string filename);

		AllaRia.Core.Viewers.External.IHtmlContainer OpenHtmlDocument(string filename);
		AllaRia.Core.Viewers.External.IHtmlContainer CreateHtmlDocument(string filename);

		AllaRia.Core.Viewers.External.ILineGraphContainer CreateLineGraphDocument(string filename);
	}
}
