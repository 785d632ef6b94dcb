using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AllaRia.Core.Viewers.External;
using AllaRia.Scripting;
using AllaRia.Scripting.External;
using AllaRia.Scripting.Templates;
using AllaRia.Scripting.UI;
using AllaRia.Scripting.UI.Scintilla.Enums;
using AllaRia.Scripting.UI.Scintilla.Forms;
using Xunit;

namespace DALNORA.Tests
{
	public class ScriptingTests : IDisposable
	{
		private readonly string _dir = Path.Combine(Path.GetTempPath(), "scriptingtests-" + Guid.NewGuid().ToString("N"));

		public ScriptingTests()
		{
			Directory.CreateDirectory(_dir);
		}

		public void Dispose()
		{
			try { Directory.Delete(_dir, true); } catch (IOException) { }
		}

		// A small host: the context collects output, the handler collects progress.
		private class TestContext : IScriptExecutionContext
		{
			public readonly List<string> Output = new List<string>();
			public event ScriptEventHandler ScriptEvent;
			public event ScriptProgressEventHandler ScriptProgress;
			public IWin32Window ParentWindow { get { return null; } }
			public void DebugWrite(string message) { }
			public void DebugWriteLine(string message) { }
			public void OutputWrite(string message) { Output.Add(message); }
			public void OutputWriteLine(string message) { Output.Add(message); }
			public bool OpenDocument(string filename) { return false; }
			public bool CreateDocument(ScriptDocumentCreateArgs args) { return false; }
			public ITextContainer OpenTextDocument(string filename) { return null; }
			public ITextContainer CreateTextDocument(string filename) { return null; }
			public IHtmlContainer OpenHtmlDocument(string filename) { return null; }
			public IHtmlContainer CreateHtmlDocument(string filename) { return null; }
			public ILineGraphContainer CreateLineGraphDocument(string filename) { return null; }
		}

		private class TestProgress : IScriptProgressHandler, IScriptEventRecorder
		{
			public readonly List<ScriptProgressEventArgs> Received = new List<ScriptProgressEventArgs>();
			private readonly List<ScriptEvent> _events = new List<ScriptEvent>();
			public void ScriptProgress(ScriptProgressEventArgs args) { Received.Add(args); }
			public IWin32Window Window { get { return null; } }
			public void ComparisonPassed(ComparisonPassedEventArgs args) { }
			public void ComparisonFailed(ComparisonFailedEventArgs args) { }
			public void Adjustment(AdjustmentEventArgs args) { }
			public IList<ScriptEvent> Events { get { return _events; } }
		}

		// A C# script is wrapped, compiled against the default references and run; its calls
		// reach the host's progress handler and output.
		[Fact]
		public void CSharpScriptRunsAndReportsToTheHost()
		{
			Script script = ScriptFactory.Instance.Create();
			script.CodeText = "public void Execute()\n{\n\tSetProgressMessage(\"working\");\n\tSetProgress(50);\n\tOutputWriteLine(\"done {0}\", 42);\n}\n";
			TestContext context = new TestContext();
			TestProgress progress = new TestProgress();

			script.Execute(context, progress, progress);

			Assert.Equal(2, progress.Received.Count);
			Assert.Equal("working", progress.Received[0].Message);
			Assert.Equal(Int32.MinValue, progress.Received[0].PercentComplete);
			Assert.Equal(50, progress.Received[1].PercentComplete);
			Assert.Equal(new[] { "done 42" }, context.Output);
		}

		// Compile (F6) in the script editor logs the error at its line in the script, not in
		// the wrapped code.
		[Fact]
		public void ScriptEditorCompileLogsTheErrorLine()
		{
			ScriptEditor editor = new ScriptEditor();
			ScriptLogWindow log = new ScriptLogWindow();
			editor.LogWindow = log;
			editor.Text = "public void Execute()\n{\n\tint x = \"text\";\n}\n";

			editor.DoCompile();

			ScriptLogWindow.ScriptLogRow row = log.Rows.Single(r => r.Line != String.Empty);
			Assert.Equal("3", row.Line);
			Assert.Contains("CS0029", ((CompilerError)((ScriptLogWindow.ScriptEntryTag)row.Tag).Data).ErrorNumber);
		}

		// A .vwscript saved by one editor loads into another with its code and identity, and
		// neither is left dirty.
		[Fact]
		public void VwscriptSavesAndLoads()
		{
			string file = Path.Combine(_dir, "test." + ScriptEditor.DEFAULT_SCRIPT_EXTENSION);
			string code = "public void Execute()\n{\n\tOutputWriteLine(\"<saved & loaded>\");\n}\n";
			ScriptEditor editor = new ScriptEditor();
			editor.Text = code;
			editor.FileName = file;

			Assert.True(editor.DoSave(false));
			Assert.False(editor.IsDirty());

			ScriptEditor loaded = new ScriptEditor();
			Assert.True(loaded.LoadFile(file));
			Assert.Equal(code, loaded.Text);
			Assert.Equal(editor.Script.UniqueId, loaded.Script.UniqueId);
			Assert.False(loaded.IsDirty());
		}

		// Library folders mapped to keys may nest; a saved script loads with its library paths as
		// they were.
		[Fact]
		public void ReferencesUnderNestedKeyFoldersSaveAndLoadUnchanged()
		{
			Dictionary<string, string> oldKeys = Script.NormalizationKeys;
			Script.NormalizationKeys = new Dictionary<string, string> { { "$APP$", "/opt/app" }, { "$LIB$", "/opt/app/lib" } };
			try
			{
				string file = Path.Combine(_dir, "refs." + ScriptEditor.DEFAULT_SCRIPT_EXTENSION);
				Script script = ScriptFactory.Instance.Create();
				script.References.Assemblies.Add(new ReferencedAssemblyInfo("/opt/app/lib/Tools.dll"));
				script.Save(file, true);

				Script loaded = Script.Load(file, true, script.GetType());
				Assert.Equal("/opt/app/lib/Tools.dll", loaded.References.Assemblies.Last().Path);
				Assert.Equal("/opt/app/lib/Tools.dll", script.References.Assemblies.Last().Path);
			}
			finally
			{
				Script.NormalizationKeys = oldKeys;
			}
		}

		private class WindowHost
		{
			public Control Window { get { return null; } }
		}

		// A wrapper type with a UI control, whose properties lead back to controls, gets its word
		// list.
		[Fact]
		public void AutoCompleteWordsAreBuiltForAWrapperWithAControl()
		{
			ScriptACWorker worker = new ScriptACWorker();
			ScriptACWorkerResult result = null;
			System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false);
			worker.RunWorkerCompleted += (s, e) => { result = (ScriptACWorkerResult)e.Result; done.Set(); };
			worker.RunWorkerAsync(new ScriptACWorkerParams(typeof(WindowHost), ScriptLanguage.CSharp));

			Assert.True(done.WaitOne(30000));
			Assert.True(result.Success);
			Assert.True(result.WordSource[0]["THIS"].SubItems["WINDOW"].SubItems.ContainsKey("PARENT"));
		}

		// Find selects the next match; Replace All changes whole words only, as one undo step
		// that returns the editor to its saved state.
		[Fact]
		public void CodeEditorFindAndReplaceAll()
		{
			string text = "int a = 1;\r\nint ab = a + a;\r\n";
			CodeEditor editor = new CodeEditor();
			editor.LoadText(text, "cs");

			FindForm find = CodeEditor.FindDialog;
			find.Initialize(editor);
			find.SearchText = "ab";
			Assert.True(find.FindNext(false));
			Assert.Equal("ab", editor.SelectedText);

			ReplaceForm replace = CodeEditor.ReplaceDialog;
			replace.Initialize(editor);
			replace.SearchText = "a";
			replace.SearchFlags = (int)FindOption.WholeWord | (int)FindOption.MatchCase;
			replace.ReplaceText = "count";
			Assert.Equal(3, replace.ReplaceAll());
			Assert.Equal("int count = 1;\r\nint ab = count + count;\r\n", editor.Text);
			Assert.True(editor.IsDirty());

			editor.Undo();
			Assert.Equal(text, editor.Text);
			Assert.False(editor.IsDirty());
		}

		// A selection over line breaks is counted as the text counts it: replacing it, and Select
		// All then Paste, change exactly the selected text.
		[Fact]
		public void MultiLineSelectionIsReplacedAndPastedOver()
		{
			CodeEditor editor = new CodeEditor();
			editor.LoadText("one\r\ntwo\r\nthree\r\n", "cs");
			editor.Select(2, 7);
			Assert.Equal(9, editor.SelectionEnd);
			editor.ReplaceSelection("X");
			Assert.Equal("onXhree\r\n", editor.Text);

			Clipboard.SetText("pasted");
			editor.SelectAll();
			editor.Paste();
			Assert.Equal("pasted", editor.Text);
		}

		// A template picked in the new-script dialog's list is returned with its code file.
		[Fact]
		public void NewScriptDialogGivesTheChosenTemplate()
		{
			CodeTemplateList templates = CodeTemplateList.LoadFromXML(CodeTemplateList.DefaultFileName);
			using (NewScriptDlg dlg = new NewScriptDlg(templates, new CodeTemplateList(), Path.Combine(_dir, "user.xml"), null))
			{
				dlg.Show();
				Application.DoEvents();
				dlg.Controls.OfType<ComboBox>().Single().SelectedIndex = (int)CodeEditor.DotNetLanguage.CSharp;
				ListView list = dlg.Controls.OfType<ListView>().Single();
				list.Items.Cast<ListViewItem>().Single(i => i.Text == "Progress Script").Selected = true;
				Application.DoEvents();
				Button ok = (Button)dlg.Controls["btnOK"];
				Assert.True(ok.Enabled);
				ok.PerformClick();

				Assert.Equal(DialogResult.OK, dlg.DialogResult);
				Assert.Equal(CodeEditor.DotNetLanguage.CSharp, dlg.SelectedTemplate.CodeLanguage);
				Assert.Contains("SetProgress(", File.ReadAllText(dlg.SelectedTemplate.CodeFile));
			}
		}

		// Without a VB compiler (Mono has none) a VB script's compile fails with the reason in
		// its results rather than an unhandled provider error.
		[Fact]
		public void VisualBasicCompileFailureIsReportedAsACompileError()
		{
			Script script = ScriptFactory.Instance.Create();
			script.Language = Script.CodeLanguage.VisualBasic;
			script.CodeText = "Public Sub Execute()\n\tOutputWriteLine(\"vb\")\nEnd Sub\n";
			try
			{
				Assert.NotNull(script.Compile());
			}
			catch (ScriptCompileErrorException ex)
			{
				Assert.True(ex.Results.Errors.HasErrors);
			}
		}
	}
}
