/*
 * A Scintilla-based editor control that loads and saves text files using the control's code page,
 * applies shared or per-call configuration, tracks whether the text differs from its last save,
 * prints and previews, reformats XML, and compiles C# or Visual Basic text. The dirty flag is kept
 * by two Scintilla events: edits set it, and reaching a save point clears it. Load and save both
 * end by emptying the undo buffer and setting a save point. Static default properties and config
 * are built together the first time DefaultProperties is read. ApplyProperties builds the print
 * document, context menu and markers, so printing and compile markers depend on it having run
 * first.
 */
namespace AllaRia.Scripting.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using System.Text;
    using System.CodeDom.Compiler;
    using Ser = System.ComponentModel.DesignerSerializationVisibility;

    using AllaRia.Core;
    using AllaRia.Core.AppServices;
    using AllaRia.Core.Controls;
    using AllaRia.Core.Data;
    using AllaRia.Core.Viewers.External;

    using AllaRia.Scripting.UI.Scintilla;
    using AllaRia.Scripting.UI.Scintilla.Configuration;
    using AllaRia.Scripting.UI.Scintilla.Forms;
    using AllaRia.Scripting.UI.Scintilla.Printing;
    using AllaRia.Scripting.UI.Scintilla.TextStyling;

    using AllaRia.Scripting.External;

    public class CodeEditor : ScintillaControl, IDocTypePrintable, IDocTypeSaveable, ITextContainer
    {
        #region Variables
        /// <summary>
        /// Set by LoadFile before the read is attempted, and by SaveAs to the chosen full path.
        /// </summary>
        protected string _filename;
        /// <summary>
        /// Becomes true only after a successful read or write, and is never reset to false here.
        /// </summary>
        protected bool _existsOnDisk;

        private PrintDocument printDocument;
        private PageSettings pageSettings;

        /// <summary>
        /// Set by every Modified event and cleared by SavePointReached; SetDirty can override it
        /// directly.
        /// </summary>
        private bool _isDirty;
        /// <summary>
        /// DoSave clears this before SaveAs, and the SavePointReached handler sets it, so it tells
        /// DoSave whether the dialog actually led to a write.
        /// </summary>
        private bool _saveAsWritten;

        /// <summary>
        /// Stays null until the DefaultProperties getter first runs, which builds it from the same
        /// properties.
        /// </summary>
        private static ScintillaConfig _defaultConfig = null;
        private static AppProperties _defaultProps = null;

        /// <summary>
        /// Created on first preview and shared by every editor; each preview points it at the
        /// calling editor's document.
        /// </summary>
        private static PrintPreviewDialog _printPreviewDialog = null;

        /// <summary>
        /// A single find form and a single replace form serve all editors; InitDialogs binds them
        /// to one editor at a time.
        /// </summary>
        public static FindForm FindDialog = new FindForm();
        public static ReplaceForm ReplaceDialog = new ReplaceForm();
        #endregion

        #region Properties
        /// <summary>
        /// Marker numbers passed to the marker calls; Error and Warning get pixmaps and colours in
        /// ApplyProperties.
        /// </summary>
        public enum DefinedMarkers : int
        {
            Find = 13,
            Error = 12,
            Warning = 11
        }

        [Browsable(false)]
        public String FileName
        {
            get { return _filename; }
            set { _filename = value; }
        }

        [Browsable(false)]
        public bool ExistsOnDisk
        {
            get { return _existsOnDisk; }
        }


        [Browsable(false)]
        public static ScintillaConfig DefaultConfig
        {
            get { return CodeEditor._defaultConfig; }
        }

        [Browsable(false)]
        public static AppProperties DefaultProperties
        {
            get
            {
                // The first read loads the embedded default properties and, as a side effect,
                // builds DefaultConfig from them; later reads return the cached instance.
                if (CodeEditor._defaultProps == null)
                {
                    PropertiesSource props = new EmbeddedPropertiesSource(null, "AllaRia.Scripting.UI.Scintilla.DefaultConfig", "global");
                    if (props != null)
                    {
                        CodeEditor._defaultProps = new AppProperties();
                        CodeEditor._defaultProps.Load(props);
                        CodeEditor._defaultConfig = new ScintillaConfig(CodeEditor._defaultProps);
                    }
                }
                return CodeEditor._defaultProps;
            }
        }

        [Browsable(false)]
        public virtual bool IsCompileable
        {
            // Only the exact configuration languages "cs" and "vb" count, as tested by IsLanguage.
            get { return (IsLanguage(DotNetLanguage.VisualBasic) || IsLanguage(DotNetLanguage.CSharp)); }
        }

        [Browsable(false)]
        public bool HasSelection
        {
            // Start and end are equal when only a caret is shown, so an empty selection reads as
            // false.
            get { return (SelectionStart != SelectionEnd); }
        }
        #endregion

        #region Ctor
        public CodeEditor()
        {
            // These two handlers are what keep _isDirty and _saveAsWritten up to date.
            this.Modified += new EventHandler<ModifiedEventArgs>(this.CodeEditor_Modified);
            this.SavePointReached += new EventHandler<SavePointReachedEventArgs>(this.CodeEditor_SavePointReached);

        }
        #endregion

        #region Methods: base overrides

        private void CodeEditor_SavePointReached(object sender, SavePointReachedEventArgs e)
        {
            _isDirty = false;
            _saveAsWritten = true;
        }

        private void CodeEditor_Modified(object sender, ModifiedEventArgs e)
        {
            _isDirty = true;
            // Forwards every Scintilla modification as TextChanged, which the ITextContainer event
            // subscribes to.
            OnTextChanged(new EventArgs());
        }
        #endregion


        #region Methods: language support

        public enum DotNetLanguage
        {
            CSharp,
            VisualBasic
        }

        public virtual bool IsLanguage(DotNetLanguage lang)
        {
            // Compares case-sensitively, so a language of "CS" matches neither value.
            return (lang == DotNetLanguage.CSharp && this.ConfigurationLanguage == "cs" ||
                    lang == DotNetLanguage.VisualBasic && this.ConfigurationLanguage == "vb");
        }

        [Browsable(false)]
        public bool SupportsLanguage
        {
            get { return true; }
        }

        /// <summary>
        /// Fills the combo with the configured language entries and selects the one matching the
        /// current language. When no language is set, an entry whose value upper-cases to "TEXT" is
        /// chosen instead. If several entries match, the last one wins; if none match, no index is
        /// set after the clear.
        /// </summary>
        public void LoadLanguages(ToolStripComboBox box)
        {
            box.Items.Clear();
            int selected = -1;
            string DefaultTextValue = "TEXT";

            bool blank = String.IsNullOrEmpty(this.ConfigurationLanguage);
            foreach (MenuItemConfig config in Configuration.LanguageMenuItems)
            {
                int ix = box.Items.Add(config);
                if (config.Value == this.ConfigurationLanguage ||
                    (blank && config.Value.ToUpper() == DefaultTextValue))
                {
                    selected = ix;
                }
            }
            if (selected >= 0)
            {
                box.SelectedIndex = selected;
            }
        }


        public object TextLanguage
        {
            get
            {
                return ConfigurationLanguage;
            }
            set
            {
                // A string is used as given and a menu entry supplies its Value; any other value,
                // including null, is ignored and the language stays unchanged.
                string lang;
                if (value is string)
                {
                    lang = (string)value;
                }
                else
                if (value is MenuItemConfig)
                {
                    lang = (string)((MenuItemConfig)value).Value;
                }
                else
                {
                    return;
                }

                ConfigurationLanguage = lang;
            }
        }

        /// <summary>
        /// returns Configuration.MenuItemConfig
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        public object GetLanguageFromExtension(string extension)
        {
            // Reading DefaultProperties here also loads the shared defaults if nothing has read
            // them yet.
            AppProperties props = CodeEditor.DefaultProperties;

            string language = props.GetLanguageFromExtension(extension);

            // attempt to use the extension if we didnt find the language from the
            // default properties
            if (String.IsNullOrEmpty(language))
            {
                language = extension;
            }

            // The menu values are lower-cased too, so the match ignores case; for example, an
            // unmapped extension "XYZ" is tried as language "xyz", and null is returned when no
            // menu entry has that value.
            language = language.ToLower();

            foreach (MenuItemConfig o in Configuration.LanguageMenuItems)
            {
                if (o.Value.ToLower() == language)
                {
                    return o;
                }
            }

            return null;
        }
        #endregion

        #region Methods: Load related

        public virtual bool LoadFile(string fileName)
        {
            return this.LoadFile(fileName, null);
        }

        public virtual bool LoadFile(string filename, PropertiesSource propSource)
        {
            bool success = false;
            try
            {
                // The name is stored before the read, so a failed load still leaves FileName
                // pointing at the new path.
                this._filename = filename;

                FileInfo fi = new FileInfo(filename);

                // Reads the whole file with the encoding for the control's CodePage; the extension
                // is passed on without its leading dot.
                string aText = File.ReadAllText(filename, Encoding.GetEncoding(this.CodePage));

                this.LoadText(aText, fi.Extension.TrimStart('.'), propSource);

                success = true;
                _existsOnDisk = true;
            }
            catch (Exception ex)
            {
                MessageBoxProvider.Instance.Show(ex.Message, "File Open Error");
                success = false;
            }

            return success;
        }


        public void LoadText(string text, string filenameExt)
        {
            LoadText(text, filenameExt, null);
        }

        public void LoadText(string text, string filenameExt, PropertiesSource propSource)
        {
            // The text is set first, so the properties below style text that is already in place.
            this.Text = text;

            this.ApplyProperties(filenameExt, propSource);

            // Clearing the undo buffer stops the user from undoing back to an empty editor, and
            // the save point then clears the dirty flag that setting Text raised.
            this.EmptyUndoBuffer();

            this.SetSavePoint();
        }

        public virtual void ApplyProperties(string filenameExt)
        {
            ApplyProperties(filenameExt, null);
        }

        public virtual void ApplyProperties(string filenameExt, PropertiesSource propSource)
        {
            // DefaultProperties must be read before DefaultConfig, because that getter is what
            // creates the shared config.
            AppProperties props = CodeEditor.DefaultProperties;
            ScintillaConfig config = CodeEditor.DefaultConfig;

            // A supplied source gets its own properties and config for this call only; the shared
            // defaults are left untouched.
            if (propSource != null)
            {
                props = new AppProperties();
                props.Load(propSource);

                config = new ScintillaConfig(props);
            }

            this.SmartIndentingEnabled = true;

            this.Configuration = config;

            if (config.SelectionAlpha != null)
            {
                this.SelectionAlpha = config.SelectionAlpha.Value;
            }

            if (config.SelectionBackColor != Color.Empty)
            {
                this.SetSelectionBackground(true, Utilities.ColorToRgb(config.SelectionBackColor));
            }

            // TabSize drives both the tab width and the indent size, so they stay equal.
            if (config.TabSize != null)
            {
                this.TabWidth = config.TabSize.Value;
            }

            if (config.TabSize != null)
            {
                this.Indent = config.TabSize.Value;
            }

            if (config.FoldMarginColor != Color.Empty)
            {
                this.SetFoldMarginColor(true, Utilities.ColorToRgb(config.FoldMarginColor));
            }

            // Folding is enabled only when Fold is set to true; null or false both leave it off.
            bool fold = false;
            if (config.Fold != null &&
                config.Fold != default(bool))
            {
                fold = config.Fold.Value;
            }

            this.EnableFolding = fold;

            if (!String.IsNullOrEmpty(filenameExt))
            {
                // The language changes only when an extension is given; an unmapped extension may
                // set an empty language, which LoadLanguages then treats as "TEXT".
                this.ConfigurationLanguage = (string)props.GetLanguageFromExtension(filenameExt);
            }

            this.ShowLineNumbers = true;
            this.Margins[DefinedMargins.LineNumbers].SetBackgroundColor(SystemColors.Control);
            this.Margins[DefinedMargins.LineNumbers].SetForeColor(SystemColors.ControlDark);
            this.Margins[DefinedMargins.LineNumbers].SetFont("Arial", 7);
            this.Margins[DefinedMargins.LineNumbers].SetWidth(30);
            // The non-folding margin holds the error and warning markers; it stays hidden until
            // DisplayCompileErrors widens it.
            this.Margins[DefinedMargins.NonFolding].SetWidth(0);

            this.StyleSetFore(32, Utilities.ColorToRgb(SystemColors.ControlLight));

            // The print document and page settings are only created here, so DoPrint and
            // DoPrintPreview need ApplyProperties to have run; each call replaces them.
            this.printDocument = new PrintDocument(this);
            this.printDocument.DefaultPageSettings = this.pageSettings = new PageSettings();


            // The menu comes from an overridable factory, and its items are passed to
            // AddShortcuts; each call replaces the previous menu.
            ContextMenuStrip ctx = OnCreateContextMenu();
            this.ContextMenuStrip = ctx;
            AddShortcuts(ctx.Items);

            // The pixmaps and colours defined here are what DisplayCompileErrors shows when it
            // adds markers.
            MarkerDefinePixmap((int)CodeEditor.DefinedMarkers.Warning, ScintillaControl.Pixmaps[StandardPixmap.Warning]);
            MarkerSetBackgroundColor((int)CodeEditor.DefinedMarkers.Warning, Utilities.ColorToRgb(Color.PaleGoldenrod));

            MarkerDefinePixmap((int)CodeEditor.DefinedMarkers.Error, ScintillaControl.Pixmaps[StandardPixmap.Error]);
            MarkerSetBackgroundColor((int)CodeEditor.DefinedMarkers.Error, Utilities.ColorToRgb(Color.Salmon));

            this.StyleSetBack(34, Utilities.ColorToRgb(Color.LightGray));
            this.EnableBraceMatching = true;
            this.EnableAutoComplete = false;
            this.EnableDwell = false;
        }

        protected virtual ContextMenuStrip OnCreateContextMenu()
        {
            return new CodeEditorContextMenu(this);
        }
        #endregion

        #region Methods: IDocTypePrintable, IDocTypePrintPreviewable

        public bool IsPrintable()
        {
            return true;
        }

        public bool DoPrint()
        {
            PrintDialog printDlg = new PrintDialog();
            printDlg.Document = printDocument;
            // The document is named after the file, when there is one, so the print job shows that
            // name.
            if (!String.IsNullOrEmpty(this.FileName))
            {
                printDlg.Document.DocumentName = this.FileName;
            }
            // Prints only when the user confirms, and returns whether they did.
            DialogResult dr = printDlg.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                printDocument.Print();
            }

            return (dr == DialogResult.OK);
        }

        public bool IsPrintPreviewable()
        {
            return true;
        }


        public bool DoPrintPreview()
        {
            // The shared dialog is created lazily, then re-targeted to this editor's document on
            // every call and shown modally with this control as owner.
            if (CodeEditor._printPreviewDialog == null)
            {
                CodeEditor._printPreviewDialog = new PrintPreviewDialog();
            }

            CodeEditor._printPreviewDialog.Document = printDocument;
            if (!String.IsNullOrEmpty(this.FileName))
            {
                CodeEditor._printPreviewDialog.Document.DocumentName = this.FileName;
            }
            System.Windows.Forms.DialogResult dr = CodeEditor._printPreviewDialog.ShowDialog(this);

            return (dr == DialogResult.OK);
        }
        #endregion

        #region Methods: IDocTypeSaveable
        public bool IsDirty()
        {
            return _isDirty;
        }

        public void SetDirty(bool dirty)
        {
            // This changes only the flag; Scintilla's save point is not moved, so the next edit or
            // save resets it.
            _isDirty = dirty;
        }

        public virtual bool DoSave(bool saveAs)
        {
            bool success = false;
            try
            {
                // Save As is used when it is requested or when no file name exists yet; its
                // success depends on whether the save point was actually reached.
                if (saveAs || String.IsNullOrEmpty(this.FileName))
                {
                    _saveAsWritten = false;
                    SaveAs();
                    success = _saveAsWritten;
                }
                else
                {
                    // Reaching this line without an exception counts as success.
                    Save();
                    success = true;
                }
            }
            catch (Exception ex)
            {
                // Write failures are reported to the user and returned as false, not rethrown.
                MessageBoxProvider.Instance.Show("A problem occurred saving the file.\r\n" + ex.Message, "File Save Error");
                success = false;
            }

            return success;
        }

        public virtual void Save()
        {
            // With no file name, saving falls through to the Save As dialog.
            if (String.IsNullOrEmpty(this.FileName))
            {
                SaveAs();
                return;
            }

            // Writes with the same code-page encoding used for loading, then resets undo and the
            // save point as a load does.
            File.WriteAllText(this.FileName, this.Text, Encoding.GetEncoding(this.CodePage));
            _existsOnDisk = true;

            this.EmptyUndoBuffer();
            this.SetSavePoint();
        }

        /// <summary>
        /// Cancelling the dialog changes nothing and raises no error, and DoSave then reports
        /// that nothing was saved.
        /// </summary>
        public virtual void SaveAs()
        {
            SaveFileDialog saveDlg = new SaveFileDialog();
            saveDlg.InitialDirectory = Application.ExecutablePath;
            // A filter string must be made of description|pattern pairs, so a trailing separator
            // is removed before it is used.
            saveDlg.Filter = CodeEditor.DefaultConfig.FileOpenFilter.TrimEnd('|');
            saveDlg.RestoreDirectory = true;

            if (!String.IsNullOrEmpty(this.FileName))
            {
                saveDlg.FileName = this.FileName;
            }
            else
            {
                // FilterIndex is one-based, so a new file starts on the first filter entry.
                saveDlg.FilterIndex = 1;
            }

            if (saveDlg.ShowDialog() == DialogResult.OK)
            {
                FileInfo fi = new FileInfo(saveDlg.FileName);
                // The full path is stored so FileName stays absolute, whatever form the dialog
                // returned.
                _filename = fi.FullName;

                File.WriteAllText(_filename, this.Text, Encoding.GetEncoding(this.CodePage));
                _existsOnDisk = true;

                this.EmptyUndoBuffer();
                this.SetSavePoint();
            }
        }
        #endregion

        #region Methods: new
        public virtual bool CanReformat()
        {
            // Reformatting is offered only for languages that IsLanguageXMLBased accepts.
            return (IsLanguageXMLBased(this.ConfigurationLanguage));
        }

        public virtual bool IsLanguageXMLBased(string lang)
        {
            if (String.IsNullOrEmpty(lang))
            {
                return false;
            }

            // Matching ignores case; a null or empty language was rejected above.
            lang = lang.ToLower();

            return (lang == "xml" || lang == "config");
        }

        public virtual void Reformat()
        {
            if (!CanReformat())
            {
                return;
            }

            try
            {
                // The whole text is replaced only after the reformat succeeds, so a failure shows
                // a message and leaves the text as it was.
                XMLReformatter formatter = new XMLReformatter(this.Text);
                string s = formatter.Reformat();
                
                this.Text = s;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Reformat Error");
            }
        }

        public static void CloseDialogs()
        {
            FindDialog.Hide();
            ReplaceDialog.Hide();
        }

        /// <summary>
        /// Points the shared find and replace forms at the given editor.
        /// </summary>
        public static void InitDialogs(CodeEditor editor)
        {
            FindDialog.Initialize(editor);
            ReplaceDialog.Initialize(editor);
        }

        #endregion


        #region Methods: compile related
        public virtual void CompileSource(ScriptLogWindow logWindow, int warningLevel)
        {
            Script script = ScriptFactory.Instance.Create();

            int errorCount = 0;
            try
            {
                // Old log rows and both marker kinds are cleared first, so markers from an earlier
                // compile do not stay visible.
                logWindow.Rows.Clear();

                MarkerDeleteAll((int)CodeEditor.DefinedMarkers.Error);
                MarkerDeleteAll((int)CodeEditor.DefinedMarkers.Warning);

                script.CodeText = this.Text;
                // Any language other than "vb" is compiled as C#.
                script.Language = (IsLanguage(DotNetLanguage.VisualBasic) ? Script.CodeLanguage.VisualBasic : Script.CodeLanguage.CSharp);
                script.ShouldWrapScript = false;

                script.WarningLevel = warningLevel;
                script.Compile();

                // if its a ".NET" Compiler - i.e. not an expression service, do this stuff...
                AllaRia.Scripting.Compilers.BaseDotNetScriptCompiler compiler = (AllaRia.Scripting.Compilers.BaseDotNetScriptCompiler)script.Compiler;

                // A build that succeeds with warnings still lists them and marks their lines
                // before the success message is logged.
                if (compiler.Results.Errors.HasWarnings)
                {
                    errorCount = this.DisplayCompileErrors(logWindow, compiler.Results);
                }
                
                logWindow.Log("Compiled successfully.", "", this.FileName, Logger.OutputVerbosity.Message, -1, -1);
            }
            catch (ScriptCompileErrorException sce)
            {
                // Compile errors arrive as this exception, which carries the compiler results to
                // display.
                errorCount = this.DisplayCompileErrors(logWindow, sce.Results);
            }
            catch (System.Reflection.TargetInvocationException terr)
            {
                // The inner exception's message is logged, because the outer one only reports that
                // invocation failed.
                LogService.Instance.WriteError("Script ERROR: " + terr.InnerException.Message);
                logWindow.Log(terr.InnerException.Message, "", this.FileName, Logger.OutputVerbosity.Errors, -1, -1);
            }
            catch (Exception ex)
            {
                LogService.Instance.Write(ex);
                logWindow.Log(ex.Message, "", this.FileName, Logger.OutputVerbosity.Errors, -1, -1);
            }
            finally
            {
                // The count includes warnings, so the marker margin is hidden only when there were
                // no diagnostics at all.
                if (errorCount == 0)
                {
                    this.Margins[DefinedMargins.NonFolding].SetWidth(0);
                }
            }

        }

        public virtual int DisplayCompileErrors(ScriptLogWindow logWindow, System.CodeDom.Compiler.CompilerResults results)
        {
            // Widens the marker margin to 16 only if it is hidden, leaving any other width alone.
            if (this.Margins[DefinedMargins.NonFolding].GetWidth() == 0)
            {
                this.Margins[DefinedMargins.NonFolding].SetWidth(16);
            }

            int errors = results.Errors.Count;
            DefinedMarkers marker = DefinedMarkers.Error;
            for (int i = 0; i < errors; i++)
            {
                CompilerError err = results.Errors[i];
                // Each diagnostic is tagged with this editor's file before it is logged.
                err.FileName = this.FileName;

                logWindow.Log(err, null, this);
                marker = (err.IsWarning ? DefinedMarkers.Warning : DefinedMarkers.Error);
                this.MarkerAdd(err.Line - 1, (int)marker);
            }

            // The returned count includes warnings as well as errors.
            return results.Errors.Count;
        }

        #endregion

        #region ITextContainer Members

        public bool WordWrap
        {
            get
            {
                // Any nonzero wrap mode reads as true; setting the property uses only mode 1 or 0.
                return (this.WrapMode != 0);
            }
            set
            {
                this.WrapMode = (value ? 1 : 0);
            }
        }

        public int MaxLength
        {
            get
            {
                // Reports -1 and ignores the setter, so no length limit is applied.
                return -1;
            }
            set
            {
                // do nothing
            }
        }

        public bool ReadOnly
        {
            get
            {
                return this.IsReadOnly;
            }
            set
            {
                this.IsReadOnly = value;
            }
        }

        public int SelectionLength
        {
            get
            {
                // The length is measured from the start; setting it keeps the start and moves the
                // end, for example start 10 with value 5 gives end 15.
                return this.SelectionEnd - this.SelectionStart;
            }
            set
            {
                this.SelectionEnd = this.SelectionStart + value;
            }
        }

        /// <summary>
        /// Forwards to the control's TextChanged, which CodeEditor_Modified raises on every edit.
        /// </summary>
        event EventHandler ITextContainer.TextChanged
        {
            add
            {
                this.TextChanged += value;
            }
            remove
            {
                this.TextChanged -= value;
            }
        }

        #endregion
    }
}
