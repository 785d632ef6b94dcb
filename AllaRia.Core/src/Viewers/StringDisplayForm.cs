/*
 * Shows and edits one string in a dialog. The text control comes from TextContainerProvider, is
 * created on the first read of TextEditor, and is docked into a placeholder panel. Toolbar buttons
 * load and save files through dialogs shared by every instance, clear the text, toggle wrapping
 * and run signing or encryption operations through SecureSignatureProvider. UpdateControls sets
 * button states from AllowEdit, the editor's wrap setting and whether a security provider exists,
 * then hands off to UpdateForTextChanged, which the editor's TextChanged event also calls.
 * Save-and-close hands the text to an optional IDataEditSource, which can keep the dialog open by
 * refusing it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using AllaRia.Core.Properties;
using AllaRia.Core.Security;
using AllaRia.Core.Viewers.External;

namespace AllaRia.Core.Viewers
{
	/// <summary>
	/// A modal editor window: callers set properties such as AllowEdit, EditSource and ContentText,
	/// show it, and read DialogResult and ContentText afterwards.
	/// </summary>
	public class StringDisplayForm : Form
	{
		/// <summary>
		/// Optional receiver for the edited text; when it is null, save-and-close only closes with
		/// OK.
		/// </summary>
		private IDataEditSource _source;
		/// <summary>
		/// Stays null until the first read of TextEditor; every member reaches the editor through
		/// that property, so whichever runs first creates it.
		/// </summary>
		private ITextContainer _textEditor;
		/// <summary>
		/// Static, so one open dialog is created on first use and reused by all forms and by the
		/// static LoadFromFile.
		/// </summary>
		private static OpenFileDialog _openDlg;
		/// <summary>
		/// Static like _openDlg, created on the first SaveToFile call and reused afterwards.
		/// </summary>
		private static SaveFileDialog _saveDlg;

		#region Properties

		public IDataEditSource EditSource
		{
			get {return _source;}
			set {_source = value;}
		}

		public ITextContainer TextEditor
		{
			get
			{
				if(_textEditor == null)
				{
					// The returned Control serves two roles: it is the child hosted in panTextPH
					// and, through the cast below, the ITextContainer used everywhere else.
					Control textControl = TextContainerProvider.Instance.Create();
					// _textEditor must be assigned before AllowLanguage is set below, because that
					// setter reads TextEditor again. Assigning it later would re-enter this branch
					// without end.
					_textEditor = textControl as ITextContainer;
					textControl.Dock = System.Windows.Forms.DockStyle.Fill;
					// Every edit therefore refreshes the character count and the security buttons
					// that depend on non-empty text.
					textControl.TextChanged += new System.EventHandler(this.txtContent_TextChanged);
					this.panTextPH.Controls.Add(textControl);

					// The combo is shown only when this flag is true and the editor supports
					// languages.
					this.AllowLanguage = _textEditor.SupportsLanguage;

					// Load the text language options
					_textEditor.LoadLanguages(this.tscomboLang);
				}
				return _textEditor;
			}
		}
		/// <summary>
		/// Defaults to true, so the combo appears whenever the created editor supports languages.
		/// </summary>
		private bool _allowLanguage = true;
		public bool AllowLanguage
		{
			get {return _allowLanguage;}
			set 
			{
				_allowLanguage = value;
				// Reading TextEditor here creates the editor if it does not exist yet.
				this.tscomboLang.Visible = _allowLanguage && this.TextEditor.SupportsLanguage;
			}
		}
		public object TextLanguage
		{
			get {return this.TextEditor.TextLanguage;}
			set {this.TextEditor.TextLanguage = value;}
		}
		public string ContentText
		{
			get {return this.TextEditor.Text;}
			set 
			{
				this.TextEditor.Text = value;
				this.TextEditor.SelectionStart = 0;
				this.TextEditor.SelectionLength = 0;

				// The handler ignores its arguments. It re-applies the combo's language to the new
				// text.
				this.tscomboLang_SelectedIndexChanged(this, null);
			}
		}

		/// <summary>
		/// Defaults to true; setting it re-runs UpdateControls at once, so the toolbar and the
		/// read-only state follow immediately.
		/// </summary>
		private bool _allowEdit = true;
		public bool AllowEdit
		{
			get {return _allowEdit;}
			set
			{
				_allowEdit = value;
				this.UpdateControls();
			}
		}
		public bool WordWrap
		{
			get {return this.TextEditor.WordWrap;}
			set 
			{
				this.TextEditor.WordWrap = value;
				this.UpdateControls();
			}
		}
		/// <summary>
		/// For example, SetMaxLength(1000) caps input at 1000 characters, while SetMaxLength(-1)
		/// stores Int32.MaxValue.
		/// </summary>
		public void SetMaxLength(int maxLength)
		{
			// A negative value removes the limit.
			if(maxLength >= 0)
			{
				this.TextEditor.MaxLength = maxLength;
			}
			else
			{
				this.TextEditor.MaxLength = Int32.MaxValue;
			}
		}
		#endregion
		#region Construction
		/// <summary>
		/// This constructor leaves the editor uncreated; the Load handler's UpdateControls call
		/// creates it before the form first appears.
		/// </summary>
		public StringDisplayForm()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Creates the editor and its language list first, so the ContentText setter can apply the
		/// combo's current language to the supplied text.
		/// </summary>
		public StringDisplayForm(string text)
		{
			InitializeComponent();

			// kick in TE provider
			ITextContainer tc = this.TextEditor;

			this.ContentText = text;
		}
		#endregion
		#region UI Events
		/// <summary>
		/// Runs when the form is first shown, so property changes made between construction and
		/// display are reflected in the toolbar.
		/// </summary>
		private void StringDisplayForm_Load(object sender, System.EventArgs e)
		{
			this.UpdateControls();
		}

		/// <summary>
		/// Called when a UI setting has been changed and the UI controls need to be synched with current settings
		/// </summary>
		public void UpdateControls()
		{
			// Read-only mode also switches the background to the control colour, which makes the
			// mode visible to the user.
			this.TextEditor.ReadOnly = (!this.AllowEdit);
			if (this.AllowEdit)
				this.TextEditor.BackColor = System.Drawing.SystemColors.Window;
			else
				this.TextEditor.BackColor = System.Drawing.SystemColors.Control;
			
			this.tsbWrap.Checked = this.TextEditor.WordWrap;
			this.tsbClear.Enabled = this.AllowEdit;
			this.tsbLoad.Enabled = this.AllowEdit;
			this.tsbSave.Enabled = this.AllowEdit;

			// Ensure security buttons are only available if a security provider is present
			bool secureEnabled = this.CanPerformSecurityOps;
			this.tsSepSecure.Visible = secureEnabled;
			this.tsbCrypt.Visible = secureEnabled;
			this.tsbSign.Enabled = secureEnabled && this.AllowEdit;
			this.tsbEncrypt.Enabled = secureEnabled && this.AllowEdit;
			this.tsbEnvelope.Enabled = secureEnabled && this.AllowEdit;
			// The decrypt split button ignores AllowEdit; its verify item must stay reachable when
			// editing is off.
			this.btnDecrypto.Visible = secureEnabled;

			// This must stay last. It narrows the sign, encrypt and envelope states set above, so
			// that they also require non-empty text.
			this.UpdateForTextChanged();
		}

		/// <summary>
		/// Called when the contents of the edit box have been changed
		/// </summary>
		public void UpdateForTextChanged()
		{
			bool secureEnabled = this.CanPerformSecurityOps;
			this.tsbSign.Enabled = secureEnabled && this.AllowEdit && this.TextEditor.Text.Length > 0;
			this.tsbEncrypt.Enabled = secureEnabled && this.AllowEdit && this.TextEditor.Text.Length > 0;
			this.tsbEnvelope.Enabled = secureEnabled && this.AllowEdit && this.TextEditor.Text.Length > 0;

			// Verifying needs only a provider and text. It stays available when editing is off,
			// unlike the other operations.
			this.btnSigVerify.Enabled = secureEnabled && this.TextEditor.Text.Length > 0;
			this.tsbDeCrypt.Enabled = secureEnabled && this.AllowEdit && this.TextEditor.Text.Length > 0;
			this.tsbDeEnvelope.Enabled = secureEnabled && this.AllowEdit && this.TextEditor.Text.Length > 0;

			string suffix = string.Empty;
			// SetMaxLength maps a negative value to Int32.MaxValue, which falls outside this range
			// and shows no limit. For example, 500 chars with a limit of 1000 shows "500/1000
			// chars", while with no limit it shows "500 chars".
			if (this.TextEditor.MaxLength >= 0 && this.TextEditor.MaxLength < 1073741823)
				suffix = string.Format("/{0}", this.TextEditor.MaxLength);
			// For example, an empty editor with no limit shows "0 chars".
			this.tstMsg.Text = string.Format("{0}{1} chars", this.TextEditor.Text.Length, suffix);
		}

		private void tsbWrap_Click(object sender, System.EventArgs e)
		{
			// With CheckOnClick set, Checked has already been toggled when Click fires, so it
			// holds the new state.
			this.TextEditor.WordWrap = this.tsbWrap.Checked;
		}

		private void tsbClear_Click(object sender, System.EventArgs e)
		{
			// Only a Yes answer clears the text; any other result leaves it untouched.
			DialogResult dr = MessageBoxProvider.Instance.Show("This will clear the contents of the editor. Are you sure?", "Clear Contents", MessageBoxButtons.YesNo);

			if (dr == DialogResult.Yes)
				this.TextEditor.Clear();
		}

		private void tsbSave_Click(object sender, System.EventArgs e)
		{
			if (this.EditSource != null && this.AllowEdit)
			{
				// If the source rejects the value, the form stays open. With no source, or in
				// read-only mode, the form closes with OK and nothing is written back.
				if (!this.EditSource.SetEditedValue(this.TextEditor.Text))
					return;
			}

			// DialogResult is set before Close, so a caller using ShowDialog receives OK.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void tsbLoad_Click(object sender, System.EventArgs e)
		{
			// Uses the shared static dialog, which the extension lookup below depends on.
			string text = StringDisplayForm.LoadFromFile();
			if (text != null)
			{
				this.TextEditor.Text = text;
				if (TextEditor.SupportsLanguage)
				{
					// A non-null result means the shared dialog was just confirmed, so its
					// FileName is the loaded file. For example, "Data.XML" becomes "xml".
					string extension = System.IO.Path.GetExtension(_openDlg.FileName).Replace(".", "").ToLower().Trim();
					SelectLanguage(extension);
				}
				// Replacing the text goes through the full refresh, not only the count update.
				this.UpdateControls();
			}
		}

		/// <summary>
		/// Returns null when the user cancels or reading fails, with a message shown on failure. An
		/// empty file returns an empty string. The dialog is static, so every form shares the last
		/// folder and file name.
		/// </summary>
		public static string LoadFromFile()
		{
			try
			{
				if (_openDlg == null)
				{
					_openDlg = new OpenFileDialog();
					_openDlg.Multiselect = false;
					_openDlg.DefaultExt = "*.txt";
					// Offers three filters; the first, which covers text, XML, XSLT and config
					// files, is the one selected by default.
					_openDlg.Filter = "Files (*.txt;*.xml;*.xslt;*.config)|*.txt;*.xml;*.xslt;*.config|XML Files (*.xml;*.xslt)|*.xml;*.xslt|All Files (*.*)|*.*";
				}
				if (_openDlg.ShowDialog() != DialogResult.OK)
					return null;

				string data = string.Empty;
				// FileMode.Open throws when the file is missing; that failure and any read error
				// land in the catch below.
				using(Stream fileData = new FileStream(_openDlg.FileName, FileMode.Open, FileAccess.Read))
				using(TextReader fileReader = new StreamReader(fileData))
				{
					data = fileReader.ReadToEnd();
				}

				return data;
			}
			catch(Exception ex)
			{
				// The exception's message is appended, so the user sees the cause, and null is
				// then returned.
				MessageBoxProvider.Instance.Show("A problem occurred reading the text file.\r\n" + ex.Message, "File Load Error");
			}
			return null;
		}

		/// <summary>
		/// Writes a copy to disk only; the form stays open and EditSource is not called.
		/// UpdateControls never disables this button.
		/// </summary>
		private void tsbSaveFile_Click(object sender, System.EventArgs e)
		{
			StringDisplayForm.SaveToFile(this.TextEditor.Text);
		}

		public static bool SaveToFile(string data)
		{
			// Passing null keeps whatever file name the shared dialog showed last.
			return StringDisplayForm.SaveToFile(data, null);
		}
		/// <summary>
		/// A non-null filename pre-fills the dialog; null keeps whatever name it showed last.
		/// Returns false on cancel or on a write error. StreamWriter overwrites any existing file.
		/// </summary>
		public static bool SaveToFile(string data, string filename)
		{
			bool saved = false;
			try
			{
				if (_saveDlg == null)
				{
					_saveDlg = new SaveFileDialog();
					_saveDlg.DefaultExt = "*.txt";
					_saveDlg.Filter = "Text Files (*.txt)|*.txt|XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
				}
				if(null!=filename)
				{
					_saveDlg.FileName=filename;
				}
				if (_saveDlg.ShowDialog() == DialogResult.OK)
				{
					using(TextWriter writer = new StreamWriter(_saveDlg.FileName))
					{
						writer.Write(data);
					}
					// Set only after the writer has been disposed without error, so an exception
					// during writing or closing returns false.
					saved = true;
				}
			}
			catch(Exception ex)
			{
				MessageBoxProvider.Instance.Show("A problem occurred saving the text file.\r\n" + ex.Message, "File Save Error");
				saved = false;
			}
			return saved;
		}

		private void txtContent_TextChanged(object sender, System.EventArgs e)
		{
			this.UpdateForTextChanged();
		}


		#region SecurityOperations

		/// <summary>
		/// When there is no provider instance, UpdateControls hides every security button.
		/// </summary>
		public virtual bool CanPerformSecurityOps
		{
			// Read again on every update, so a provider that appears later takes effect on the
			// next UpdateControls or text change.
			get {return (AllaRia.Core.Security.SecureSignatureProvider.Instance != null);}
		}

		/// <summary>
		/// Passes the form and the editor to the provider. The language switch happens only when
		/// the provider reports success.
		/// </summary>
		protected virtual void PerformOperation(SecureSignatureProvider.SecureOperation op)
		{
			// After a successful operation, the language is switched to the one mapped from "txt".
			if (AllaRia.Core.Security.SecureSignatureProvider.PerformOperation(this, op, this.TextEditor))
			{
				if (this.TextEditor.SupportsLanguage)
				{
					this.SelectLanguage("txt");
				}
			}
		}

		/// <summary>
		/// Each of these handlers maps one menu item to one SecureOperation value and shares
		/// PerformOperation.
		/// </summary>
		private void tsbSign_Click(object sender, System.EventArgs e)
		{
			this.PerformOperation(SecureSignatureProvider.SecureOperation.Sign);
		}

		private void tsbEncrypt_Click(object sender, System.EventArgs e)
		{
			this.PerformOperation(SecureSignatureProvider.SecureOperation.Encrypt);
		}

		private void tsbEnvelope_Click(object sender, System.EventArgs e)
		{
			this.PerformOperation(SecureSignatureProvider.SecureOperation.Envelope);
		}

		private void tsbDeCrypt_Click(object sender, System.EventArgs e)
		{
			this.PerformOperation(SecureSignatureProvider.SecureOperation.Decrypt);
		}

		private void tsbDeEnvelope_Click(object sender, System.EventArgs e)
		{
			this.PerformOperation(SecureSignatureProvider.SecureOperation.OpenEnvelope);
		}

		private void btnSigVerify_Click(object sender, System.EventArgs e)
		{
			this.PerformOperation(SecureSignatureProvider.SecureOperation.VerifySignature);
		}
		#endregion

		#endregion
		#region Langauge Settings

		private void tscomboLang_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With nothing selected, the string "Text" is passed as the language.
			object selectedLang = this.tscomboLang.SelectedIndex >= 0 ? this.tscomboLang.Items[this.tscomboLang.SelectedIndex] : "Text";
			SetLanguage(selectedLang);
		}

		protected virtual void SetLanguage(object lang)
		{
			ITextContainer textSource = this.TextEditor;
			// Without language support the value is dropped, so the combo and the ContentText
			// setter can call this safely for any editor.
			if (textSource == null || !textSource.SupportsLanguage)
				return;

			textSource.TextLanguage = lang;
		}
		protected virtual void SelectLanguage(string lang)
		{
			// Expects a lower-case extension without the dot, as produced by tsbLoad_Click, or the
			// literal "txt" from PerformOperation.
			object langObj = this.TextEditor.GetLanguageFromExtension(lang);
			// An unknown extension leaves the current selection and language unchanged. Changing
			// SelectedItem raises SelectedIndexChanged, which applies the language.
			if (langObj != null)
			{
				this.tscomboLang.SelectedItem = langObj;
			}
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer components are released here; the static file dialogs outlive the form
			// because other instances share them.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer Draggable

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip tsTools;
		private System.Windows.Forms.ToolStripButton tsbLoad;
		private System.Windows.Forms.ToolStripButton tsbWrap;
		private System.Windows.Forms.ToolStripButton tsbClear;
		private System.Windows.Forms.ToolStripButton tsbSave;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripLabel tstMsg;
		private System.Windows.Forms.ToolStripButton tsbSaveFile;
		private System.Windows.Forms.Panel panTextPH;
		private ToolStripComboBox tscomboLang;
		private ToolStripSeparator tsSepSecure;
		private ToolStripSplitButton tsbCrypt;
		private ToolStripMenuItem tsbSign;
		private ToolStripMenuItem tsbEnvelope;
		private ToolStripMenuItem tsbEncrypt;
		private ToolStripSplitButton btnDecrypto;
		private ToolStripMenuItem tsbDeEnvelope;
		private ToolStripMenuItem tsbDeCrypt;
		private ToolStripMenuItem btnSigVerify;
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Builds the toolbar, with two split buttons holding the security items, and the language
		/// combo hidden until AllowLanguage shows it. It also creates the empty panel that
		/// TextEditor later fills and wires each click handler.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StringDisplayForm));
			this.tsTools = new System.Windows.Forms.ToolStrip();
			this.tsbSave = new System.Windows.Forms.ToolStripButton();
			this.tsbLoad = new System.Windows.Forms.ToolStripButton();
			this.tsbSaveFile = new System.Windows.Forms.ToolStripButton();
			this.tsbClear = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbWrap = new System.Windows.Forms.ToolStripButton();
			this.tstMsg = new System.Windows.Forms.ToolStripLabel();
			this.tscomboLang = new System.Windows.Forms.ToolStripComboBox();
			this.tsSepSecure = new System.Windows.Forms.ToolStripSeparator();
			this.tsbCrypt = new System.Windows.Forms.ToolStripSplitButton();
			this.tsbSign = new System.Windows.Forms.ToolStripMenuItem();
			this.tsbEnvelope = new System.Windows.Forms.ToolStripMenuItem();
			this.tsbEncrypt = new System.Windows.Forms.ToolStripMenuItem();
			this.btnDecrypto = new System.Windows.Forms.ToolStripSplitButton();
			this.btnSigVerify = new System.Windows.Forms.ToolStripMenuItem();
			this.tsbDeEnvelope = new System.Windows.Forms.ToolStripMenuItem();
			this.tsbDeCrypt = new System.Windows.Forms.ToolStripMenuItem();
			this.panTextPH = new System.Windows.Forms.Panel();
			this.tsTools.SuspendLayout();
			this.SuspendLayout();
			// 
			// tsTools
			// 
			this.tsTools.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSave,
            this.tsbLoad,
            this.tsbSaveFile,
            this.tsbClear,
            this.toolStripSeparator1,
            this.tsbWrap,
            this.tstMsg,
            this.tscomboLang,
            this.tsSepSecure,
            this.tsbCrypt,
            this.btnDecrypto});
			this.tsTools.Location = new System.Drawing.Point(0, 0);
			this.tsTools.Name = "tsTools";
			this.tsTools.Size = new System.Drawing.Size(419, 25);
			this.tsTools.TabIndex = 1;
			this.tsTools.Text = "toolStrip1";
			// 
			// tsbSave
			// 
			this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbSave.Image = global::AllaRia.Core.Properties.Resources.save;
			this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbSave.Name = "tsbSave";
			this.tsbSave.Size = new System.Drawing.Size(23, 22);
			this.tsbSave.Text = "Close and save changes";
			this.tsbSave.ToolTipText = "Save contents and close the editor";
			this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
			// 
			// tsbLoad
			// 
			this.tsbLoad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbLoad.Image = ((System.Drawing.Image)(resources.GetObject("tsbLoad.Image")));
			this.tsbLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbLoad.Name = "tsbLoad";
			this.tsbLoad.Size = new System.Drawing.Size(23, 22);
			this.tsbLoad.Text = "Load";
			this.tsbLoad.ToolTipText = "Replace contents with a text file";
			this.tsbLoad.Click += new System.EventHandler(this.tsbLoad_Click);
			// 
			// tsbSaveFile
			// 
			this.tsbSaveFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbSaveFile.Image = global::AllaRia.Core.Properties.Resources.savetofile;
			this.tsbSaveFile.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbSaveFile.Name = "tsbSaveFile";
			this.tsbSaveFile.Size = new System.Drawing.Size(23, 22);
			this.tsbSaveFile.Text = "Save";
			this.tsbSaveFile.ToolTipText = "Save to file";
			this.tsbSaveFile.Click += new System.EventHandler(this.tsbSaveFile_Click);
			// 
			// tsbClear
			// 
			this.tsbClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbClear.Image = global::AllaRia.Core.Properties.Resources.delete;
			this.tsbClear.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbClear.Name = "tsbClear";
			this.tsbClear.Size = new System.Drawing.Size(23, 22);
			this.tsbClear.Text = "Clear";
			this.tsbClear.ToolTipText = "Clear editor content";
			this.tsbClear.Click += new System.EventHandler(this.tsbClear_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbWrap
			// 
			this.tsbWrap.CheckOnClick = true;
			this.tsbWrap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbWrap.Image = global::AllaRia.Core.Properties.Resources.wrap;
			this.tsbWrap.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbWrap.Name = "tsbWrap";
			this.tsbWrap.Size = new System.Drawing.Size(23, 22);
			this.tsbWrap.Text = "Wrap";
			this.tsbWrap.ToolTipText = "Toggles the word-wrap of the editor contents";
			this.tsbWrap.Click += new System.EventHandler(this.tsbWrap_Click);
			// 
			// tstMsg
			// 
			this.tstMsg.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tstMsg.Name = "tstMsg";
			this.tstMsg.Size = new System.Drawing.Size(0, 22);
			// 
			// tscomboLang
			// 
			this.tscomboLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tscomboLang.Name = "tscomboLang";
			this.tscomboLang.Size = new System.Drawing.Size(121, 25);
			this.tscomboLang.ToolTipText = "Text Language";
			this.tscomboLang.Visible = false;
			this.tscomboLang.SelectedIndexChanged += new System.EventHandler(this.tscomboLang_SelectedIndexChanged);
			// 
			// tsSepSecure
			// 
			this.tsSepSecure.Name = "tsSepSecure";
			this.tsSepSecure.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbCrypt
			// 
			this.tsbCrypt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbCrypt.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSign,
            this.tsbEnvelope,
            this.tsbEncrypt});
			this.tsbCrypt.Image = global::AllaRia.Core.Properties.Resources.signtext16;
			this.tsbCrypt.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbCrypt.Name = "tsbCrypt";
			this.tsbCrypt.Size = new System.Drawing.Size(32, 22);
			this.tsbCrypt.Text = "Encryption";
			this.tsbCrypt.ToolTipText = "Encryption Operations";
			// 
			// tsbSign
			// 
			this.tsbSign.Image = global::AllaRia.Core.Properties.Resources.SigSign16;
			this.tsbSign.Name = "tsbSign";
			this.tsbSign.Size = new System.Drawing.Size(189, 22);
			this.tsbSign.Text = "Digitally Sign";
			this.tsbSign.Click += new System.EventHandler(this.tsbSign_Click);
			// 
			// tsbEnvelope
			// 
			this.tsbEnvelope.Image = global::AllaRia.Core.Properties.Resources.SigPubKey16;
			this.tsbEnvelope.Name = "tsbEnvelope";
			this.tsbEnvelope.Size = new System.Drawing.Size(189, 22);
			this.tsbEnvelope.Text = "Public Key Encryption";
			this.tsbEnvelope.Click += new System.EventHandler(this.tsbEnvelope_Click);
			// 
			// tsbEncrypt
			// 
			this.tsbEncrypt.Image = global::AllaRia.Core.Properties.Resources.SigEncrypt16;
			this.tsbEncrypt.Name = "tsbEncrypt";
			this.tsbEncrypt.Size = new System.Drawing.Size(189, 22);
			this.tsbEncrypt.Text = "Password Encrypt";
			this.tsbEncrypt.Click += new System.EventHandler(this.tsbEncrypt_Click);
			// 
			// btnDecrypto
			// 
			this.btnDecrypto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnDecrypto.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSigVerify,
            this.tsbDeEnvelope,
            this.tsbDeCrypt});
			this.btnDecrypto.Image = global::AllaRia.Core.Properties.Resources.SigDecrypto16;
			this.btnDecrypto.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnDecrypto.Name = "btnDecrypto";
			this.btnDecrypto.Size = new System.Drawing.Size(32, 22);
			this.btnDecrypto.Text = "toolStripSplitButton1";
			this.btnDecrypto.ToolTipText = "Decryption Operations";
			// 
			// btnSigVerify
			// 
			this.btnSigVerify.Image = global::AllaRia.Core.Properties.Resources.SigVerify16;
			this.btnSigVerify.Name = "btnSigVerify";
			this.btnSigVerify.Size = new System.Drawing.Size(190, 22);
			this.btnSigVerify.Text = "Verify and Un-Sign";
			this.btnSigVerify.ToolTipText = "Verify the digital signature on the text";
			this.btnSigVerify.Click += new System.EventHandler(this.btnSigVerify_Click);
			// 
			// tsbDeEnvelope
			// 
			this.tsbDeEnvelope.Image = global::AllaRia.Core.Properties.Resources.SigPubKeyDecrypt16;
			this.tsbDeEnvelope.Name = "tsbDeEnvelope";
			this.tsbDeEnvelope.Size = new System.Drawing.Size(190, 22);
			this.tsbDeEnvelope.Text = "Public Key Decryption";
			this.tsbDeEnvelope.ToolTipText = "Decrypt the text using a public key";
			this.tsbDeEnvelope.Click += new System.EventHandler(this.tsbDeEnvelope_Click);
			// 
			// tsbDeCrypt
			// 
			this.tsbDeCrypt.Image = global::AllaRia.Core.Properties.Resources.SigDecrypt16;
			this.tsbDeCrypt.Name = "tsbDeCrypt";
			this.tsbDeCrypt.Size = new System.Drawing.Size(190, 22);
			this.tsbDeCrypt.Text = "Password Decryption";
			this.tsbDeCrypt.ToolTipText = "Decrypt the text using a password";
			this.tsbDeCrypt.Click += new System.EventHandler(this.tsbDeCrypt_Click);
			// 
			// panTextPH
			// 
			this.panTextPH.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panTextPH.Location = new System.Drawing.Point(0, 25);
			this.panTextPH.Name = "panTextPH";
			this.panTextPH.Size = new System.Drawing.Size(419, 241);
			this.panTextPH.TabIndex = 3;
			// 
			// StringDisplayForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(419, 266);
			this.Controls.Add(this.panTextPH);
			this.Controls.Add(this.tsTools);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "StringDisplayForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Text Viewer";
			this.Load += new System.EventHandler(this.StringDisplayForm_Load);
			this.tsTools.ResumeLayout(false);
			this.tsTools.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
