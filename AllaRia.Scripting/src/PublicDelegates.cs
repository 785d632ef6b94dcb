/*
 * Declares the factory contract for Script objects and the delegate signatures the script host
 * uses: the event and progress handlers, plus host callbacks for messages, opening or creating
 * documents and opening viewers.
 */
using AllaRia.Scripting;
using AllaRia.Scripting.External;
using AllaRia.Scripting.Compilers;

namespace AllaRia.Scripting
{
	/// <summary>
	/// Factory implementation for creating scripts
	/// </summary>
	public interface IScriptFactory
	{
		Script Create();
	}

	public delegate void ScriptEventHandler(object sender, ScriptEventArgs e);
	/// <summary>
	/// Unlike ScriptEventHandler, this delegate receives no sender argument.
	/// </summary>
	public delegate void ScriptProgressEventHandler(ScriptProgressEventArgs e);
}

namespace AllaRia.Scripting.External
{
	// script context
	#region Host intrinsic delegates
	public delegate void ScriptMessageHandler(string message);
	/// <summary>
	/// These delegates share their signatures with the matching IScriptExecutionContext methods, so
	/// those methods can be bound to them directly.
	/// </summary>
	public delegate bool ScriptDocOpenHandler(string filename);
	public delegate bool ScriptDocCreateHandler(ScriptDocumentCreateArgs args);

	// document viewer handlers
	public delegate AllaRia.Core.Viewers.External.ITextContainer ScriptTextOpenHandler(string filename);
	public delegate AllaRia.Core.Viewers.External.IHtmlContainer ScriptHtmlOpenHandler(string filename);
	public delegate AllaRia.Core.Viewers.External.ILineGraphContainer ScriptLineGraphOpenHandler(string filename);
	#endregion Host intrinsic delegates
}
