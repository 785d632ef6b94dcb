/*
 * Shows source code as syntax-coloured HTML in an embedded WebBrowser, with a context menu to
 * toggle line numbers and alternate row colours, save the raw code, save the HTML and print.
 * SetSource stores the code, language and title and looks up that language's LanguageOption. It
 * configures the option's formatter from this viewer's settings, wraps the formatted code in a
 * page linking a stylesheet, and hands it to the browser. The menu toggles flip a setting and call
 * ReRender, which runs SetSource again with the stored values. Printing and HTML saving go through
 * the browser's own dialogs, while code saving writes the raw text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AllaRia.Core.Rendering;
using AllaRia.Core.Rendering.HTMLSource;

namespace AllaRia.Core.Viewers
{
    public class SourceCodeViewer :
        UserControl,
        IDocTypePrintable, IDocTypeSaveable
    {
        private bool _existsOnDisk = false;
        public bool ExistsOnDisk { get { return this._existsOnDisk; } }

        private string _source;
        public string SourceCode { get { return this._source; } }

        private SourceCodeViewer.SourceLanguage _language;
        public SourceCodeViewer.SourceLanguage Language { get { return this._language; } }

        private bool _showLineNumbers = true;
        public bool ShowLineNumbers
        {
            get { return this._showLineNumbers; }
            set { this._showLineNumbers = value; }
        }

        private bool _alternate = true;
        public bool AlternateLines
        {
            get { return this._alternate; }
            set { this._alternate = value; }
        }

        /// <summary>
        /// Passed to the formatter as its tab width on every render; being a byte, it ranges from 0
        /// to 255.
        /// </summary>
        private byte _tabspacing = 4;
        public byte TabSpaceCount
        {
            get { return this._tabspacing; }
            set { this._tabspacing = value; }
        }

        private string _renderedSource;
        public string RenderedSource { get { return this._renderedSource; } }
        protected string _sourceTitle;

        /// <summary>
        /// Built lazily by LanguageOptions, so each viewer creates one formatter per language and
        /// reuses it for every render.
        /// </summary>
        Dictionary<SourceLanguage, LanguageOption> _languageOptions;

        /// <summary>
        /// Remembered between saves so the next save dialog opens on the previously chosen name.
        /// </summary>
        private string _lastFilename;

        public SourceCodeViewer()
        {
            InitializeComponent();
        }

        public void UpdateControls()
        {
            this.tsmLineNumbers.Checked = this.ShowLineNumbers;
            this.tsmAltRows.Checked = this.AlternateLines;
        }

        /// <summary>
        /// Reruns SetSource with the stored code, language and title so a changed display option
        /// shows at once.
        /// </summary>
        protected void ReRender()
        {
            this.SetSource(SourceCode, Language, this._sourceTitle);
            this.UpdateControls();
        }

        public void SetSource(string sourceCode, SourceLanguage language, string title)
        {
            this._source = sourceCode;
            this._language = language;
            this._sourceTitle = title;
            // Get the option to set up formatting
            try
            {
                // The shared formatter is reconfigured on each call, so the viewer's current line
                // number, alternate row and tab settings replace whatever an earlier render used.
                LanguageOption opt = LanguageOptions[Language];
                opt.Formatter.LineNumbers = this.ShowLineNumbers;
                opt.Formatter.Alternate = this.AlternateLines;
                opt.Formatter.TabSpaces = this.TabSpaceCount;

                StringBuilder sb = new StringBuilder();
                sb.Append("<html>");
                // The stylesheet is linked by absolute path beside the executable; e.g. the C#
                // option points to csharp.css in the application folder.
                sb.Append("<head>" +
                          "<title>" + this._sourceTitle + "</title>" +
                          "<link rel='stylesheet' href='" +
                          Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar +
                          opt.CSSFileName +
                          "' type='text/css'></head>");
                sb.Append("<body>");
                sb.Append(opt.Formatter.FormatCode(this.SourceCode));
                sb.Append("</body></html>");
                this._renderedSource = sb.ToString();
                webBrowser1.DocumentText = this.RenderedSource;
            }
            catch (Exception ex)
            {
                // Any failure, including a language with no entry in LanguageOptions, falls back
                // to the raw code HTML-encoded inside PRE, then reports the error text.
                webBrowser1.DocumentText = string.Format("<html><body><PRE>{0}</PRE></body></html>", System.Net.WebUtility.HtmlEncode(this.SourceCode)); ;
                MessageBoxProvider.Instance.Show("There was a problem rendering the source code.\r\n" + ex.Message, "Source Rendering Error");
            }
            // Runs after both the normal and fallback paths, keeping menu check marks in step with
            // the settings.
            this.UpdateControls();
        }

        public Dictionary<SourceLanguage, LanguageOption> LanguageOptions
        {
            get
            {
                // Every SourceLanguage value gets an entry on first access, pairing a file
                // extension, stylesheet, display name and formatter.
                if (this._languageOptions == null)
                {
                    this._languageOptions = new Dictionary<SourceLanguage, LanguageOption>();
                    this._languageOptions[SourceLanguage.CSharp] = new LanguageOption(".cs", "csharp.css", "C# File", new CSharpFormat());
                    this._languageOptions[SourceLanguage.HTML] = new LanguageOption(".html", "html.css", "HTML File", new HtmlFormat());
                    this._languageOptions[SourceLanguage.JavaScript] = new LanguageOption(".js", "js.css", "JavaScript File", new JavaScriptFormat());
                    this._languageOptions[SourceLanguage.VisualBasic] = new LanguageOption(".vb", "vb.css", "Visual Basic File", new VisualBasicFormat());
                }
                return this._languageOptions;
            }
        }

        /// <summary>
        /// Refreshes the check marks each time the menu opens, so property changes made in code are
        /// reflected.
        /// </summary>
        private void cmActions_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.UpdateControls();
        }

        private void tsmLineNumbers_Click(object sender, EventArgs e)
        {
            this.ShowLineNumbers = !this.ShowLineNumbers;
            this.ReRender();
        }
        private void tsmAltRows_Click(object sender, EventArgs e)
        {
            this.AlternateLines = !this.AlternateLines;
            this.ReRender();
        }

        private void tsmSaveCodeAs_Click(object sender, EventArgs e)
        {
            DoSave(true);
        }

        private void tsmSaveHTMLAs_Click(object sender, EventArgs e)
        {
            this.DoSaveHTML();
        }

        private void tsmPrint_Click(object sender, EventArgs e)
        {
            this.DoPrint();
        }

        public bool IsPrintable()
        {
            return true;
        }

        public bool DoPrint()
        {
            webBrowser1.ShowPrintDialog();
            return true;
        }

        public bool IsPrintPreviewable()
        {
            return true;
        }

        public bool DoPrintPreview()
        {
            webBrowser1.ShowPrintPreviewDialog();
            return true;
        }

        public bool IsDirty()
        {
            return true;
        }

        public string FileName { get { return this._lastFilename; } }
        /// <summary>
        /// Writes the unrendered SourceCode, not the HTML. The first default name is title plus
        /// extension, e.g. title Program in C# gives Program.cs, with filter "C# File
        /// (*.cs)|*.cs|All (*.*)|*.*". Cancelling returns false and leaves the file name and
        /// ExistsOnDisk unchanged. Lookup or write errors are shown in a message box and also
        /// return false.
        /// </summary>
        public bool DoSave(bool saveAs)
        {
            bool ret = false;

            try
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                LanguageOption opt = this.LanguageOptions[this.Language];
                saveFileDialog1.DefaultExt = "*" + opt.FileExtension;
                saveFileDialog1.Filter =
                    string.Format("{0} (*{1})|*{1}|All (*.*)|*.*", opt.LanguageName, opt.FileExtension);
                saveFileDialog1.FilterIndex = 1;
                if (this._lastFilename == null)
                    this._lastFilename = string.Format("{0}{1}", this._sourceTitle, opt.FileExtension);
                saveFileDialog1.FileName = this._lastFilename;
                if (saveFileDialog1.ShowDialog(this) != DialogResult.OK) return false;
                this._lastFilename = saveFileDialog1.FileName;
                using (TextWriter tw = new System.IO.StreamWriter(saveFileDialog1.FileName))
                {
                    tw.Write(this.SourceCode);
                }
                this._existsOnDisk = true;
                ret = true;
            }
            catch (Exception ex)
            {
                MessageBoxProvider.Instance.Show("A problem occurred saving the file.\r\n" + ex.Message, "File Save Error");
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Uses the browser's own save dialog, so what is saved is the rendered page currently
        /// displayed.
        /// </summary>
        public bool DoSaveHTML()
        {
            webBrowser1.ShowSaveAsDialog();
            return true;
        }

        /// <summary>
        /// Per-language settings: the extension used when saving, the stylesheet file name, the
        /// name shown in the save filter, and the formatter that turns code into HTML.
        /// </summary>
        public class LanguageOption
        {
            public SourceFormat Formatter = null;
            public string FileExtension = string.Empty;
            public string CSSFileName = string.Empty;
            public string LanguageName = string.Empty;
            public LanguageOption(string fileExt, string css, string name, SourceFormat formatter)
            {
                this.FileExtension = fileExt;
                this.CSSFileName = css;
                this.LanguageName = name;
                this.Formatter = formatter;
            }
        }

        /// <summary>
        /// Keys of LanguageOptions; a value without an entry makes SetSource take its fallback and
        /// DoSave report an error.
        /// </summary>
        public enum SourceLanguage
        {
            CSharp,
            VisualBasic,
            JavaScript,
            HTML
        }

        

        #region Windows.Forms Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip cmActions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmSaveCodeAs;
        private System.Windows.Forms.ToolStripMenuItem tsmSaveHTMLAs;
        private System.Windows.Forms.ToolStripMenuItem tsmLineNumbers;
        private System.Windows.Forms.ToolStripMenuItem tsmAltRows;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmPrint;
        /// <summary>
        /// Fills the control; the browser's own context menu is disabled in favour of cmActions,
        /// and script errors are suppressed.
        /// </summary>
        private WebBrowser webBrowser1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.cmActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmLineNumbers = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAltRows = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmSaveCodeAs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSaveHTMLAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmPrint = new System.Windows.Forms.ToolStripMenuItem();
            cmActions.SuspendLayout();
            this.SuspendLayout();
            // webBrowser1
            // 
            this.webBrowser1.AllowWebBrowserDrop = false;
            this.webBrowser1.ContextMenuStrip = cmActions;
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.Size = new System.Drawing.Size(150, 150);
            this.webBrowser1.TabIndex = 0;
            // 
            // cmActions
            // 
            this.cmActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmLineNumbers,
            this.tsmAltRows,
            this.toolStripSeparator1,
            this.tsmSaveCodeAs,
            this.tsmSaveHTMLAs,
            this.toolStripSeparator2,
            this.tsmPrint});
            this.cmActions.Name = "cmActions";
            this.cmActions.Size = new System.Drawing.Size(186, 148);
            this.cmActions.Opening += new System.ComponentModel.CancelEventHandler(this.cmActions_Opening);
            // 
            // tsmLineNumbers
            // 
            this.tsmLineNumbers.Name = "tsmLineNumbers";
            this.tsmLineNumbers.Size = new System.Drawing.Size(185, 22);
            this.tsmLineNumbers.Text = "Line Numbers";
            this.tsmLineNumbers.Click += new System.EventHandler(this.tsmLineNumbers_Click);
            // 
            // tsmAltRows
            // 
            this.tsmAltRows.Name = "tsmAltRows";
            this.tsmAltRows.Size = new System.Drawing.Size(185, 22);
            this.tsmAltRows.Text = "Alternate Row Colors";
            this.tsmAltRows.Click += new System.EventHandler(this.tsmAltRows_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(182, 6);
            // 
            // tsmSaveCodeAs
            // 
            this.tsmSaveCodeAs.Image = AllaRia.Core.Properties.Resources.save;
            this.tsmSaveCodeAs.Name = "tsmSaveCodeAs";
            this.tsmSaveCodeAs.Size = new System.Drawing.Size(185, 22);
            this.tsmSaveCodeAs.Text = "Save Code As...";
            this.tsmSaveCodeAs.Click += new System.EventHandler(this.tsmSaveCodeAs_Click);
            // 
            // tsmSaveHTMLAs
            // 
            this.tsmSaveHTMLAs.Image = AllaRia.Core.Properties.Resources.save;
            this.tsmSaveHTMLAs.Name = "tsmSaveHTMLAs";
            this.tsmSaveHTMLAs.Size = new System.Drawing.Size(185, 22);
            this.tsmSaveHTMLAs.Text = "Save as HTML...";
            this.tsmSaveHTMLAs.Click += new System.EventHandler(this.tsmSaveHTMLAs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(182, 6);
            // 
            // tsmPrint
            // 
            this.tsmPrint.Name = "tsmPrint";
            this.tsmPrint.Size = new System.Drawing.Size(185, 22);
            this.tsmPrint.Text = "Print";
            this.tsmPrint.Click += new System.EventHandler(this.tsmPrint_Click);
            // 
            // SourceCodeViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser1);
            this.Name = "SourceCodeViewer";
            cmActions.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
