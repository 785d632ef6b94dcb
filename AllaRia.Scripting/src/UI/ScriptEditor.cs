/*
 * Hosts a script in a code editor control. The Script property keeps a script object in step with
 * the editor text, and loading, saving and compiling all go through it. The context menu's Execute
 * (F5) and Compile (F6) items call DoExecute and DoCompile. Each of these raises a request event
 * that a host can mark as handled, and an unhandled compile falls through to CompileSource.
 * CompileSource clears old markers and compiles with wrapping on, and DisplayCompileErrors moves
 * each error back by the wrap offset before logging it and marking its line. Autocompletion words
 * come from a background worker that scans the executing assembly, started during construction.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using AllaRia.Core;
using AllaRia.Core.AppServices;
using AllaRia.Scripting;
using AllaRia.Scripting.External;
using AllaRia.Scripting.UI.Scintilla;
using AllaRia.Scripting.UI.Scintilla.Configuration;

namespace AllaRia.Scripting.UI
{
	/// <summary>
	/// Editor providing all the features required for a Web Factory Script.
	/// </summary>
	public class ScriptEditor : CodeEditor
	{	
		#region Fields

		/// <summary>
		/// Written without a leading dot, because LoadFile compares it with the loaded file's
		/// extension after trimming the dot. SaveAs also builds its dialog filter from it.
		/// </summary>
		public const string DEFAULT_SCRIPT_EXTENSION = "vwscript";

		#endregion
		#region Properties
		/// <summary>
		/// Backing script object, null until the first read or assignment.
		/// </summary>
		private Script _script;
		public Script Script
		{
			// Each read first creates the script from the factory if none exists. It then copies
			// the current editor text into it, so readers get the text as it stands and the getter
			// changes the stored object.
			get
			{
				if (_script == null)
					_script = ScriptFactory.Instance.Create();
				_script.CodeText = this.Text;
				return _script;
			}
			// The reverse of the getter: the editor text is replaced with the script's code.
			set
			{
				_script = value;
				this.Text = _script.CodeText;
			}
		}

		private ScriptLogWindow _logWindow;
		/// <summary>
		/// Where the built-in compile (F6) logs; with none set its log is not shown.
		/// </summary>
		public ScriptLogWindow LogWindow
		{
			get { return _logWindow; }
			set { _logWindow = value; }
		}
		
		#endregion

		#region Constructor
		public ScriptEditor()
			: this(null)
		{
		}

		/// <summary>
		/// A non-null placeholder lends its location, size, anchor and dock, so the editor can take
		/// its place on a form.
		/// </summary>
		public ScriptEditor(Control placeHolder)
		{
			Init(placeHolder);
		}

		#endregion

		#region Events

		// Action events bubbled up from the context menu.
		[Category("Actions"), Description("Fired when a compile is requested (not invoked).")]
		public event ActionEventHandler CompileRequested;
		/// <summary>
		/// Handlers may set Handled on the arguments, and DoCompile reads it afterwards to decide
		/// whether to run its own compile.
		/// </summary>
		protected virtual void OnCompileRequested(ActionEventArgs e)
		{
			if (CompileRequested != null)
				CompileRequested(this, e);
		}
		[Category("Actions"), Description("Fired when an execute is requested (not invoked).")]
		public event ActionEventHandler ExecuteRequested;
		protected virtual void OnExecuteRequested(ActionEventArgs e)
		{
			if (ExecuteRequested != null)
				ExecuteRequested(this, e);
		}

		#endregion
		#region ScriptContextMenu
		internal class ScriptContextMenu : CodeEditorContextMenu
		{
			private ToolStripMenuItem _tsmCompile;
			private ToolStripMenuItem _tsmExecute;
			
			public ScriptContextMenu(CodeEditor editor)
				: base(editor)
			{
			}

			public override void CreateItems()
			{
				// Create base items
				base.CreateItems();

				// Add new
				_tsmCompile = new ToolStripMenuItem("Compile");
				_tsmCompile.ShortcutKeys = Keys.F6;
				_tsmCompile.Click += new EventHandler(_tsmCompile_Click);
				_tsmCompile.Image = AllaRia.Scripting.Properties.Resources.Compile16;
				
				_tsmExecute = new ToolStripMenuItem("Execute");
				_tsmExecute.ShortcutKeys = Keys.F5;
				_tsmExecute.Click += new EventHandler(_tsmExecute_Click);
				_tsmExecute.Image = AllaRia.Scripting.Properties.Resources.ScriptExec16;
				
				// Each insert goes to index 0, so the final order is the reverse of the calls:
				// Execute, then Compile, then the separator, then the base items.
				this.Items.Insert(0, new ToolStripSeparator());
				this.Items.Insert(0, _tsmCompile);
				this.Items.Insert(0, _tsmExecute);
			}

			private void _tsmExecute_Click(object sender, EventArgs e)
			{
				// The menu is built for any CodeEditor, so the type is checked before calling an
				// action that only ScriptEditor has.
				if (Editor is ScriptEditor) ((ScriptEditor)Editor).DoExecute();
			}

			private void _tsmCompile_Click(object sender, EventArgs e)
			{
				if (Editor is ScriptEditor) ((ScriptEditor)Editor).DoCompile();

			}
		}

		#endregion

		#region Initialisation
		/// <summary>
		/// Virtual and called from the constructor, so an override runs before any derived
		/// constructor body.
		/// </summary>
		protected virtual void Init(Control placeHolder)
		{
			// Configure default file type
			this.FileName = "script";

			if (placeHolder != null)
			{
				this.Location = placeHolder.Location;
				this.Size = placeHolder.Size;
				this.Anchor = placeHolder.Anchor;
				this.Dock = placeHolder.Dock;
			}

			this.TabIndex = 0;
			this.IsAutoCIgnoreCase = true;

			// Register extra images
			this.RegisterImage(1, Pixmaps[StandardPixmap.Table]);
			this.RegisterImage(2, Pixmaps[StandardPixmap.View]);
			this.RegisterImage(3, Pixmaps[StandardPixmap.Field]);

			// Start building the autocompletion word source
			AutoCompleteExecuteUpdate();
		}

		protected override ContextMenuStrip OnCreateContextMenu()
		{
			CodeEditorContextMenu menu = new ScriptContextMenu(this);
			return menu;
		}
		#endregion
		#region Autocompletion
		/// <summary>
		/// While a worker is running, this only clears the word source and sets the pending flag,
		/// and the completion handler then starts a rerun. For example, two quick calls give one
		/// running scan followed by one more. With no worker running, a new one scans the executing
		/// assembly in the background.
		/// </summary>
		public override void AutoCompleteExecuteUpdate()
		{
			this.AutoCompleteUpdateRequestPending = (CurrentNamespaceWorker != null);
			this.AutoCompleteWordSource = null;

			if (CurrentNamespaceWorker == null)
			{
				this.CurrentNamespaceWorker = new NamespaceSchemaWorker();
				this.CurrentNamespaceWorker.RunWorkerCompleted
					+= new RunWorkerCompletedEventHandler(_script_Editor_NamespaceWorkCompleted);
				this.CurrentNamespaceWorker.RunWorkerAsync(new NamespaceSchemaWorkerParams(System.Reflection.Assembly.GetExecutingAssembly()));
			}
		}

		protected NamespaceSchemaWorker CurrentNamespaceWorker;
		protected void _script_Editor_NamespaceWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// A failed result leaves the word source null and starts no rerun, even if one was
			// pending.
			NamespaceSchemaWorkerResult workerResult = (NamespaceSchemaWorkerResult)e.Result;
			if (workerResult.Success == true)
			{
				this.AutoCompleteWordSource = workerResult.WordSource;
				if (AutoCompleteUpdateRequestPending == true)
				{
					this.AutoCompleteUpdateRequestPending = false;
					this.CurrentNamespaceWorker = null;
					this.AutoCompleteExecuteUpdate();
				}
			}
			this.CurrentNamespaceWorker = null;
		}
		
		#endregion

		#region Formatting

		/// <summary>
		/// Raises the compile and execute request events; compiles when the
		/// compile request is not handled.
		/// </summary>
		public void DoCompile()
		{
			// A fresh arguments object is made for each request, so Handled starts false every
			// time.
			ActionEventArgs e = new ActionEventArgs(this);
			OnCompileRequested(e);
			if (e.Handled == true)
				return;
			// Falls back to a new log window when LogWindow is unset, so the compile still runs at
			// warning level 4.
			CompileSource(LogWindow ?? new ScriptLogWindow(), 4);
		}
		public void DoExecute()
		{
			ActionEventArgs e = new ActionEventArgs(this);
			OnExecuteRequested(e);
			if (e.Handled == true)
				return;
		}

		
		#endregion

		#region Overridden methods

		/// <summary>
		/// Clears the log and all error and warning markers first, so only this run's results
		/// remain. A ScriptCompileErrorException has its results displayed the same way as
		/// warnings, while a TargetInvocationException is reported by its inner message. errorCount
		/// stays zero unless results were displayed, and in that case the finally block collapses
		/// the marker margin.
		/// </summary>
		public override void CompileSource(ScriptLogWindow logWindow, int warningLevel)
		{
			int errorCount = 0;

			try
			{
                logWindow.Rows.Clear();
				MarkerDeleteAll((int)CodeEditor.DefinedMarkers.Error);
				MarkerDeleteAll((int)CodeEditor.DefinedMarkers.Warning);

				// Set script parameters and compile
				this.Script.CodeText = Text;
				// The language follows the editor's lexer: Visual Basic if that is set, C# for
				// anything else.
				this.Script.Language = IsLanguage(DotNetLanguage.VisualBasic) ?
					Script.CodeLanguage.VisualBasic : Script.CodeLanguage.CSharp;
				// Wrapping is on here, which is why DisplayCompileErrors subtracts
				// WrappedCodeOffset from each line.
				this.Script.ShouldWrapScript = true;
				this.Script.WarningLevel = warningLevel;
                this.Script.Compile();
                #region Handle errors/warnings

                // Handle errors/warnings
                Scripting.Compilers.BaseDotNetScriptCompiler compiler
                    = (Scripting.Compilers.BaseDotNetScriptCompiler)this.Script.Compiler;
                // Results are displayed only when they report warnings, and the success message
                // below is logged whether or not they were.
                if (compiler.Results.Errors.HasWarnings == true)
                {
                    errorCount = DisplayCompileErrors(logWindow, compiler.Results);
                }
                #endregion

                logWindow.Log("Compiled successfully.", "", FileName,
                    Logger.OutputVerbosity.Message, -1, -1);
			}
			catch (ScriptCompileErrorException sces)
			{
				errorCount = DisplayCompileErrors(logWindow, sces.Results);
			}
			catch (System.Reflection.TargetInvocationException tie)
			{
				LogService.Instance.WriteError("Script ERROR: " + tie.InnerException.Message);
				logWindow.Log(tie.InnerException.Message, "", FileName, Logger.OutputVerbosity.Errors, -1, -1);
			}
			catch (Exception ex)
			{
				LogService.Instance.Write(ex);
				logWindow.Log(ex.Message, "", FileName, Logger.OutputVerbosity.Errors, -1, -1);
			}
			finally
			{
				// Reset margin if previously open.
				if (errorCount == 0)
					Margins[DefinedMargins.NonFolding].SetWidth(0);
			}
		}

		public override int DisplayCompileErrors(ScriptLogWindow logWindow, System.CodeDom.Compiler.CompilerResults results)
		{
			// Initialise the error margin.
			if (Margins[DefinedMargins.NonFolding].GetWidth() == 0)
				Margins[DefinedMargins.NonFolding].SetWidth(16);

			int numErrors = results.Errors.Count;
            int iconType = (int)CodeEditor.DefinedMarkers.Error;
			for (int i = 0; i < numErrors; i++)
			{
                System.CodeDom.Compiler.CompilerError cError = results.Errors[i];
                cError.FileName = this.FileName;
				// Compensate for wrap code if applicable.
                cError.Line -= this.Script.WrappedCodeOffset;

				// Row delegation / validation
                logWindow.Log(cError, null, this);

				// Set the marker indicators.
                iconType = cError.IsWarning ? (int)CodeEditor.DefinedMarkers.Warning : (int)CodeEditor.DefinedMarkers.Error;
                MarkerAdd(cError.Line - 1, iconType);
			}
			return results.Errors.Count;
		}

		#endregion

		#region File operations & Cruft

		public override bool LoadFile(string filename, PropertiesSource propSource)
		{
			bool success = false;
			try
			{
				_filename = filename;
				FileInfo fi = new FileInfo(filename);
				// The dot is trimmed so the extension can be compared with
				// DEFAULT_SCRIPT_EXTENSION.
				string ext = fi.Extension.TrimStart(new char[] {'.'});

				Script script;
				script = ScriptFactory.Instance.Create();
				this.Script = Script.Load(_filename, (ext == DEFAULT_SCRIPT_EXTENSION), script.GetType());

				string scriptText = this.Script.CodeText;
				string language = ext;

				if (Script != null)
				{
					// The script's language, not the file extension, picks the lexer: Visual Basic
					// gives "vb" and every other language gives "cs".
					switch (this.Script.Language)
					{
						case Script.CodeLanguage.VisualBasic: language = "vb"; break;
						default: language = "cs"; break;
					}
				}

				// Any exception in this method is shown in a message box and reported as a false
				// result rather than thrown.
				_existsOnDisk = true;
				LoadText(scriptText, language, propSource);
				
				success = true;
			}
			catch (Exception ex)
			{
				MessageBoxProvider.Instance.Show(ex.Message, "File Open Error");
				success = false;
			}
			return success;
		}

		/// <summary>
		/// Without a file name this falls back to SaveAs. Otherwise it writes the script, whose
		/// getter copies in the current text, and sets the save point so the editor reads as
		/// unmodified.
		/// </summary>
		public override void Save()
		{
			if (string.IsNullOrEmpty(FileName))
			{
				SaveAs();
				return;
			}
			Script.Save(FileName, true);
			_existsOnDisk = true;
			this.SetSavePoint();
		}

		public override void SaveAs()
		{
			SaveFileDialog fd = new SaveFileDialog();
			fd.InitialDirectory = Application.ExecutablePath;
			// For example, this gives "DALNORA Script (*.vwscript)|*.vwscript".
			fd.Filter = string.Format("DALNORA Script (*.{0})|*.{0}", DEFAULT_SCRIPT_EXTENSION);
			fd.RestoreDirectory = true;
			
			// An existing name is preselected in the dialog, and otherwise the first filter is
			// chosen.
			if (!string.IsNullOrEmpty(FileName))
				fd.FileName = this.FileName;
			else
				fd.FilterIndex = 1;
			if (fd.ShowDialog() == DialogResult.OK)
			{
				// The full path is stored so that later Save calls write to the chosen file
				// without asking again.
				FileInfo fi = new FileInfo(fd.FileName);
				_filename = fi.FullName;
				Script.Save(fi.FullName, true);
				_existsOnDisk = true;
				this.SetSavePoint();
			}
		}
		#endregion

		#region Classes

		/// <summary>Arguments for action events, including cancellation.</summary>
		public class ActionEventArgs : EventArgs
		{
			/// <summary>
			/// Set by a handler to stop the editor's default action once the event returns.
			/// </summary>
			public bool Handled = false;
			public ScriptEditor Editor;

			public ActionEventArgs(ScriptEditor editor)
			{
				Editor = editor;
			}
		}

		/// <summary>Delegate for action events (Compile, Execute)</summary>
		public delegate void ActionEventHandler(object sender, ActionEventArgs e);

		#endregion
	}
}
