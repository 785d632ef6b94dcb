using System;
using System.Reflection;
using AllaRia.Scripting.UI.Scintilla;

namespace AllaRia.Scripting
{
	/// <summary>
	/// Languages a script's auto complete words are built for.
	/// </summary>
	public enum ScriptLanguage
	{
		CSharp,
		VisualBasic
	}

	/// <summary>
	/// Execution parameters for the ScriptACWorker class
	/// </summary>
	public class ScriptACWorkerParams
	{
		public Type WrapperClassType;
		public ScriptLanguage LanguageType = ScriptLanguage.CSharp;
		public bool IncludeProps = true;
		public bool IncludeFields = true;
		public bool IncludeMembers = true;
		public BindingFlags PropertyFlags = BindingFlags.Public | BindingFlags.Instance;
		public BindingFlags FieldFlags = BindingFlags.Public | BindingFlags.Instance;
		public BindingFlags MemberFlags = BindingFlags.Public | BindingFlags.Instance;

		public ScriptACWorkerParams(Type wrapperClassType, ScriptLanguage languageType)
		{
			WrapperClassType = wrapperClassType;
			LanguageType = languageType;
		}
	}

	/// <summary>
	/// Represents the result of a finished ScriptACWorker
	/// </summary>
	public class ScriptACWorkerResult
	{
		public Type WrapperClassType;
		public AutoCompleteWordSource WordSource;
		public bool Success;
		public Exception Error;
	}
}
