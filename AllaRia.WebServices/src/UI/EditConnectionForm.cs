/*
 * A dialog edits one web service connection. ToScreen copies the connection's name, WSDL location,
 * URLs, SSL flag and credentials into the controls, and FromScreen checks the controls and writes
 * them back. The caller sets Connection, Connections and DialogAction before showing the form, and
 * the Load handler then calls ToScreen and UpdateControls. OK checks the trimmed name against
 * Connections before saving into Connection. Test fills a new WSDLConnection from the screen and
 * runs a test compile with it, so it never writes to Connection. WSDLConnection is the only
 * connection type handled; any other type throws.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AllaRia.Core;
using AllaRia.Core.Controls;

namespace AllaRia.WebServices.UI
{
	public class EditConnectionForm : Form
	{
		/// <summary>
		/// ForAdd always runs the duplicate-name check in btnOK_Click. ForEdit runs it only when
		/// the trimmed name differs from the saved one.
		/// </summary>
		public enum ActionType
		{
			ForAdd,
			ForEdit
		}

		/// <summary>
		/// The connection being edited. It is null when the dialog is opened for an add, until
		/// FromScreen creates one.
		/// </summary>
		IWSConnection _conn;
		/// <summary>
		/// The connections whose names a new or renamed connection must not reuse.
		/// </summary>
		WSConnectionList _availConnections;
		ActionType _action;

		public IWSConnection Connection
		{
			get
			{
				return _conn;
			}
			set
			{
				_conn = value;
			}
		}

		public WSConnectionList Connections
		{
			get
			{
				// The list is created empty on first use, so ContainsName works even when the
				// caller never set one.
				if (_availConnections == null)
					_availConnections = new WSConnectionList();
				return _availConnections;
			}
			set
			{
				_availConnections = value;
			}
		}

		public ActionType DialogAction
		{
			get
			{
				return _action;
			}
			set
			{
				_action = value;
			}
		}

		Label label1;
		TextBox txtName;
		ImageListbox lstUrls;
		Button btnOK;
		Button btnCancel;
		Button btnAddUrl;
		Button btnDelUrl;
		Button btnEditUrl;
		GroupBox groupBox1;
		GroupBox groupBox2;
		Button btnTest;
		TabControl tabControl1;
		TabPage tabPage1;
		TabPage tabPage2;
		TabPage tabPage3;
		ImageList imageList1;
		TextBox txtUsername;
		TextBox txtPassword;
		Label label4;
		Label label5;
		GroupBox grpCred;
		RadioButton rbNone;
		RadioButton rbCustom;
		CheckBox chkAuthBasic;
		CheckBox chkAuthNTLM;
		CheckBox chkAuthDigest;
		Label lblWSDL;
		TextBox txtWSDL;
		Label lblServerDesc;
		CheckBox chkIgnoreSSL;

		public EditConnectionForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Depends on the runtime type of Connection, not on any connection passed to FromScreen.
		/// It is false while Connection is null.
		/// </summary>
		public bool IsWSDLConn
		{
			get
			{
				return _conn != null && (_conn is WSDLConnection);
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// For example, editing a connection named Prod while the box holds " Prod " trims to
			// Prod, which matches savedName, so ContainsName is never called.
			string savedName = this.Connection == null ? null : Connection.Name;
			// Duplicate names are checked only when adding or when the trimmed name differs from
			// the saved one, so an unchanged name does not clash with its own entry. On add,
			// Connection may still be null here, so savedName is null.
			if (this.DialogAction == ActionType.ForAdd ||
				txtName.Text.Trim() != savedName)
			{
				if (this.Connections.ContainsName(txtName.Text.Trim()))
				{
					MessageBoxProvider.Instance.Show(string.Format("The name '{0}' is already in use. Please enter a unqiue name for this connection.",
						txtName.Text.Trim()), "Unique Name");
					txtName.Focus();
					return;
				}
			}
			// The name check runs before FromScreen, so a clash is reported before any field of
			// Connection is written.
			if (this.FromScreen())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		public void ToScreen()
		{
			// The WSDL fields are shown or hidden before the null check, so they stay hidden for a
			// dialog opened without a connection.
			bool isWSDL = IsWSDLConn;
			lblWSDL.Visible = isWSDL;
			txtWSDL.Visible = isWSDL;

			if (this.Connection == null)
				return;

			txtName.Text = Connection.Name;
			// A connection that is not a WSDLConnection throws here after txtName is already
			// filled, so the remaining controls keep their earlier values.
			if (IsWSDLConn)
			{
				WSDLConnection con = (WSDLConnection)Connection;
				txtWSDL.Text = con.WSDLLocation;
				// The server description label is updated only when a proxy descriptor exists.
				// Otherwise it keeps whatever text it already had.
				if (con.ProxyDescriptor != null)
					this.lblServerDesc.Text = con.ProxyDescriptor.ServerDescription;
			}
			else
				throw new Exception ("Unimplemented connection type");
			OnListUrls();
			chkIgnoreSSL.Checked = Connection.IgnoreSSLErrors;
			// Only None and Custom are mapped. Any other value leaves both radio buttons
			// unchecked.
			switch (Connection.CredInfo.CredentialToSend)
			{
				case CredentialInfo.CredentialType.None : rbNone.Checked = true; break;
				case CredentialInfo.CredentialType.Custom: rbCustom.Checked = true; break;
			}
			txtUsername.Text = Connection.CredInfo.UserName;
			txtPassword.Text = Connection.CredInfo.Password;
			// Each check box reflects one flag that SendAuthType reports for the stored
			// credentials.
			chkAuthBasic.Checked = Connection.CredInfo.SendAuthType(CredentialInfo.AuthenticationType.Basic);
			chkAuthDigest.Checked = Connection.CredInfo.SendAuthType(CredentialInfo.AuthenticationType.Digest);
			chkAuthNTLM.Checked = Connection.CredInfo.SendAuthType(CredentialInfo.AuthenticationType.NTLM);
			chkIgnoreSSL.Checked = Connection.IgnoreSSLErrors;
			if (IsWSDLConn)
			{
				WSDLConnection wsdlConn = (WSDLConnection)Connection;
				txtWSDL.Text = wsdlConn.WSDLLocation;
			}
		}

		/// <summary>
		/// Needs a non-null Connection. ToScreen calls it only after its null check.
		/// </summary>
		public virtual void OnListUrls()
		{
			// SortByName sorts the connection's own URL list in place before it is copied into the
			// list box.
			lstUrls.Items.Clear();
			Connection.Urls.SortByName();
			for (int i = 0; i < Connection.Urls.Count; i++)
			{
				// FromScreen later casts every list box item back to WebServiceUrl, so only
				// WebServiceUrl objects may be added to lstUrls.
				lstUrls.Items.Add(Connection.Urls[i]);
			}
		}

		/// <summary>
		/// A new WSDLConnection is created when none was given, so after a successful save
		/// Connection is never null.
		/// </summary>
		public virtual bool FromScreen()
		{
			if (Connection == null)
				Connection = new WSDLConnection();
			return FromScreen(Connection);
		}

		/// <summary>
		/// Every check returns before conn is touched, so a failed check leaves conn unchanged. Any
		/// exception is logged and shown, and the method returns false.
		/// </summary>
		public virtual bool FromScreen(IWSConnection conn)
		{
			bool rc = false;
			
			try
			{
				bool isWSDL = conn is WSDLConnection;
				// The checks run in this order: name, URLs, custom credentials, then WSDL
				// location. The first one that fails shows its message, moves focus and stops the
				// method.
				if (txtName.Text.Trim().Length == 0)
				{
					MessageBoxProvider.Instance.Show(this, "Please enter a friendly name for this connection", "Name Missing");
					txtName.Focus();
					return false;
				}
				if (lstUrls.Items.Count == 0)
				{
					MessageBoxProvider.Instance.Show(this, "Please enter at least one url for this connection", "Url Missing");
					lstUrls.Focus();
					return false;
				}
				if (rbCustom.Checked)
				{
					if (txtUsername.Text.Trim().Length == 0)
					{
						MessageBoxProvider.Instance.Show(this, "Please enter a username for your custom security authentication", "Username Missing");
						txtUsername.Focus();
						return false;
					}
					// The password is checked after trimming, so a whitespace-only password is
					// rejected. It is stored below without trimming.
					if (txtPassword.Text.Trim().Length == 0)
					{
						MessageBoxProvider.Instance.Show(this, "Please enter a password for your custom security authentication", "Password Missing");
						txtPassword.Focus();
						return false;
					}
					if (!chkAuthBasic.Checked && !chkAuthDigest.Checked && !chkAuthNTLM.Checked)
					{
						MessageBoxProvider.Instance.Show(this, "Your custom security authentication must indicate at least 1 authentication type.", "Authentication Type Missing");
						txtPassword.Focus();
						return false;
					}
				}
			
				// This check uses the type of Connection rather than conn. btnTest reaches
				// FromScreen only when both are WSDL connections.
				if (IsWSDLConn && txtWSDL.Text.Trim().Length == 0)
				{
					MessageBoxProvider.Instance.Show(this, "Please enter a WSDL location", "WSDL Missing");
					txtWSDL.Focus();
					return false;
				}
				conn.Name = txtName.Text.Trim();

				if (isWSDL)
				{
					((WSDLConnection)conn).WSDLLocation = txtWSDL.Text.Trim();
				}
				else
					throw new Exception("Unimplementd connected type");

				// The connection's URL list is rebuilt from the list box in display order, which
				// replaces any earlier entries.
				conn.Urls.Clear();
				for (int i = 0; i < lstUrls.Items.Count; i++)
				{
					conn.Urls.Add((WebServiceUrl)lstUrls.Items[i]);
				}
				// If neither radio button is checked, CredentialToSend keeps its previous value.
				if (rbNone.Checked) conn.CredInfo.CredentialToSend = CredentialInfo.CredentialType.None;
				if (rbCustom.Checked) conn.CredInfo.CredentialToSend = CredentialInfo.CredentialType.Custom;

				conn.IgnoreSSLErrors = chkIgnoreSSL.Checked;
				// Username, password and flags are stored even when "None" is chosen, so they are
				// still there if Custom is picked again later.
				conn.CredInfo.UserName = txtUsername.Text.Trim();
				conn.CredInfo.Password = txtPassword.Text;
				// The authentication flags are reset first and then rebuilt from the check boxes,
				// so unticking a box clears its flag. For example, Basic and NTLM ticked gives
				// Basic | NTLM.
				conn.CredInfo.TypeOfAuthentication = CredentialInfo.AuthenticationType.None;
				if (this.chkAuthBasic.Checked) conn.CredInfo.TypeOfAuthentication |= CredentialInfo.AuthenticationType.Basic;
				if (this.chkAuthDigest.Checked) conn.CredInfo.TypeOfAuthentication |= CredentialInfo.AuthenticationType.Digest;
				if (this.chkAuthNTLM.Checked) conn.CredInfo.TypeOfAuthentication |= CredentialInfo.AuthenticationType.NTLM;

				if (isWSDL)
				{
					WSDLConnection wconn = (WSDLConnection)conn;
					wconn.WSDLLocation = txtWSDL.Text;
				}

				// Runs only after every field above has been written without an exception.
				conn.ClearMethodNames();
				rc = true;
			}
			catch (Exception ex)
			{
				// The throw for an unsupported connection type also lands here, so the user sees
				// its message and false is returned.
				Core.AppServices.LogService.Instance.Write(ex);
				MessageBoxProvider.Instance.Show(ex.Message, "Save Error");
				rc = false;
			}
			return rc;
		}

		private void EditConnectionForm_Load(object sender, EventArgs e)
		{
			// UpdateControls runs after ToScreen so the button and group states match the loaded
			// data.
			ToScreen();
			UpdateControls();
			txtName.Focus();
		}

		/// <summary>
		/// A new URL goes into the list box only. Connection.Urls changes when FromScreen rebuilds
		/// it on OK, so Cancel discards the addition.
		/// </summary>
		private void btnAddUrl_Click(object sender, EventArgs e)
		{
			EditServiceUrl serviceUrl = new EditServiceUrl();
			serviceUrl.DialogAction = EditServiceUrl.ActionType.ForAdd;
			serviceUrl.Connection = this.Connection;
			if (serviceUrl.ShowDialog(this) == DialogResult.OK)
			{
				int idx = lstUrls.Items.Add(serviceUrl.Url);
				lstUrls.SelectedIndex = idx;
			}
			UpdateControls();
		}

		private void btnEditUrl_Click(object sender, EventArgs e)
		{
			EditSelected();
		}

		/// <summary>
		/// The old entry is removed and the edited one added again. It is then reselected at the
		/// index that Add returns. This needs a selected item.
		/// </summary>
		private void EditSelected()
		{
			// EditServiceUrl is given Connection, which can still be null when the dialog was
			// opened for an add.
			EditServiceUrl serviceUrl = new EditServiceUrl();
			serviceUrl.DialogAction = EditServiceUrl.ActionType.ForEdit;
			serviceUrl.Connection = this.Connection;
			serviceUrl.Url = (WebServiceUrl)lstUrls.SelectedItem;
			if (serviceUrl.ShowDialog(this) == DialogResult.OK)
			{
				lstUrls.Items.RemoveAt(lstUrls.SelectedIndex);
				int idx = lstUrls.Items.Add(serviceUrl.Url);
				lstUrls.SelectedIndex = idx;
			}
			UpdateControls();
		}

		private void btnDelUrl_Click(object sender, EventArgs e)
		{
			if (MessageBoxProvider.Instance.Show(this, "Do you wish to delete the selected URL?", "Delete URL", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// This needs a selected item. The button is enabled only when SelectedIndex is 0
				// or more.
				lstUrls.Items.RemoveAt(lstUrls.SelectedIndex);
				UpdateControls();
			}
		}

		public void UpdateControls()
		{
			// Edit and Delete both need a selection, so Edit simply follows Delete's state.
			btnDelUrl.Enabled = (lstUrls.SelectedIndex >= 0);
			btnEditUrl.Enabled = btnDelUrl.Enabled;
			// The credential fields can be edited only while "Send Custom Credentials" is chosen.
			grpCred.Enabled = rbCustom.Checked;
		}

		private void lstUrls_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateControls();
		}

		private void btnTest_Click(object sender, EventArgs e)
		{
			// The wait cursor is reset on each return path below.
			this.Cursor = Cursors.WaitCursor;
			IWSConnection conn = null;
			if (IsWSDLConn)
				conn = new WSDLConnection();
			else
				throw new Exception("Unimplemented connection type");
			// A failed check has already shown its message and moved focus, so Test only resets
			// the cursor here.
			if (!this.FromScreen(conn))
			{
				this.Cursor = Cursors.Default;
				return;
			}
			if (!IsWSDLConn)
			{
				this.Cursor = Cursors.Default;
				MessageBoxProvider.Instance.Show("The web service appears to be setup properly.", "Test Success");
				return;
			}
			WSDLConnection wsConn = (WSDLConnection)conn;
			// The test uses the values just read from the screen, including unsaved edits, not the
			// saved Connection.
			NewWSConnectionForm.PerformTestCompile(wsConn.WSDLLocation, wsConn.CredInfo,
					wsConn.ProxyServer, wsConn.IgnoreSSLErrors, false);
			this.Cursor = Cursors.Default;
		}

		private void lstUrls_DoubleClick(object sender, EventArgs e)
		{
			// The guard keeps EditSelected from running without a selection, which it requires.
			if (lstUrls.SelectedIndex >= 0)
				EditSelected();
		}

		private void rbNone_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControls();
		}

		private void rbDefault_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControls();
		}

		private void rbCustom_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControls();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes the designer container, which owns imageList1, before the base form disposes
		/// its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Creates the controls and wires their event handlers. grpCred starts disabled, and
		/// txtWSDL is read-only, so the WSDL location is shown here but cannot be edited.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditConnectionForm));
			this.label1 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnDelUrl = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lstUrls = new AllaRia.Core.Controls.ImageListbox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.btnEditUrl = new System.Windows.Forms.Button();
			this.btnAddUrl = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.chkIgnoreSSL = new System.Windows.Forms.CheckBox();
			this.lblServerDesc = new System.Windows.Forms.Label();
			this.lblWSDL = new System.Windows.Forms.Label();
			this.txtWSDL = new System.Windows.Forms.TextBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.rbNone = new System.Windows.Forms.RadioButton();
			this.rbCustom = new System.Windows.Forms.RadioButton();
			this.grpCred = new System.Windows.Forms.GroupBox();
			this.chkAuthDigest = new System.Windows.Forms.CheckBox();
			this.chkAuthBasic = new System.Windows.Forms.CheckBox();
			this.txtUsername = new System.Windows.Forms.TextBox();
			this.chkAuthNTLM = new System.Windows.Forms.CheckBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.btnTest = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.grpCred.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(74, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Friendly Name";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(6, 39);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(256, 20);
			this.txtName.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(337, 23);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 12;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(337, 52);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnDelUrl
			// 
			this.btnDelUrl.Image = global::AllaRia.WebServices.Properties.Resources.link_del;
			this.btnDelUrl.Location = new System.Drawing.Point(208, 169);
			this.btnDelUrl.Name = "btnDelUrl";
			this.btnDelUrl.Size = new System.Drawing.Size(75, 24);
			this.btnDelUrl.TabIndex = 8;
			this.btnDelUrl.Text = "Delete";
			this.btnDelUrl.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnDelUrl.UseVisualStyleBackColor = true;
			this.btnDelUrl.Click += new System.EventHandler(this.btnDelUrl_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lstUrls);
			this.groupBox1.Controls.Add(this.btnEditUrl);
			this.groupBox1.Controls.Add(this.btnAddUrl);
			this.groupBox1.Controls.Add(this.btnDelUrl);
			this.groupBox1.Location = new System.Drawing.Point(6, 11);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(296, 200);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "WebService Urls";
			// 
			// lstUrls
			// 
			this.lstUrls.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
				((byte)(0)));
			this.lstUrls.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.lstUrls.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
				((byte)(0)));
			this.lstUrls.FormattingEnabled = true;
			this.lstUrls.ImageAlignment = AllaRia.Core.Controls.ImageListbox.ItemImageAlign.Top;
			this.lstUrls.ImageMargin = new System.Windows.Forms.Padding(0);
			this.lstUrls.Images = this.imageList1;
			this.lstUrls.Location = new System.Drawing.Point(6, 16);
			this.lstUrls.Name = "lstUrls";
			this.lstUrls.OffsetDescription = new System.Drawing.Size(0, 0);
			this.lstUrls.OffsetImage = new System.Drawing.Size(0, 0);
			this.lstUrls.OffsetTitle = new System.Drawing.Size(0, 0);
			this.lstUrls.Size = new System.Drawing.Size(281, 147);
			this.lstUrls.TabIndex = 5;
			this.lstUrls.TextMargin = new System.Windows.Forms.Padding(0);
			this.lstUrls.TitleSeparator = "\r\n";
			this.lstUrls.ToolTip = null;
			this.lstUrls.DoubleClick += new System.EventHandler(this.lstUrls_DoubleClick);
			this.lstUrls.SelectedIndexChanged += new System.EventHandler(this.lstUrls_SelectedIndexChanged);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			// 
			// btnEditUrl
			// 
			this.btnEditUrl.Image = global::AllaRia.WebServices.Properties.Resources.link;
			this.btnEditUrl.Location = new System.Drawing.Point(127, 169);
			this.btnEditUrl.Name = "btnEditUrl";
			this.btnEditUrl.Size = new System.Drawing.Size(75, 24);
			this.btnEditUrl.TabIndex = 7;
			this.btnEditUrl.Text = "Edit";
			this.btnEditUrl.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnEditUrl.UseVisualStyleBackColor = true;
			this.btnEditUrl.Click += new System.EventHandler(this.btnEditUrl_Click);
			// 
			// btnAddUrl
			// 
			this.btnAddUrl.Image = global::AllaRia.WebServices.Properties.Resources.link_new;
			this.btnAddUrl.Location = new System.Drawing.Point(46, 169);
			this.btnAddUrl.Name = "btnAddUrl";
			this.btnAddUrl.Size = new System.Drawing.Size(75, 24);
			this.btnAddUrl.TabIndex = 6;
			this.btnAddUrl.Text = "Add";
			this.btnAddUrl.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnAddUrl.UseVisualStyleBackColor = true;
			this.btnAddUrl.Click += new System.EventHandler(this.btnAddUrl_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.chkIgnoreSSL);
			this.groupBox2.Controls.Add(this.lblServerDesc);
			this.groupBox2.Controls.Add(this.lblWSDL);
			this.groupBox2.Controls.Add(this.txtWSDL);
			this.groupBox2.Controls.Add(this.txtName);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(6, 11);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(296, 192);
			this.groupBox2.TabIndex = 15;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Web Service Definition";
			// 
			// chkIgnoreSSL
			// 
			this.chkIgnoreSSL.AutoSize = true;
			this.chkIgnoreSSL.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
				((byte)(0)));
			this.chkIgnoreSSL.Location = new System.Drawing.Point(138, 70);
			this.chkIgnoreSSL.Name = "chkIgnoreSSL";
			this.chkIgnoreSSL.Size = new System.Drawing.Size(124, 16);
			this.chkIgnoreSSL.TabIndex = 8;
			this.chkIgnoreSSL.Text = "Ignore WSDL SSL errors";
			this.chkIgnoreSSL.UseVisualStyleBackColor = true;
			this.chkIgnoreSSL.Visible = false;
			// 
			// lblServerDesc
			// 
			this.lblServerDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
				((byte)(0)));
			this.lblServerDesc.ForeColor = System.Drawing.SystemColors.GrayText;
			this.lblServerDesc.Location = new System.Drawing.Point(6, 109);
			this.lblServerDesc.Name = "lblServerDesc";
			this.lblServerDesc.Size = new System.Drawing.Size(256, 57);
			this.lblServerDesc.TabIndex = 7;
			// 
			// lblWSDL
			// 
			this.lblWSDL.AutoSize = true;
			this.lblWSDL.Location = new System.Drawing.Point(3, 70);
			this.lblWSDL.Name = "lblWSDL";
			this.lblWSDL.Size = new System.Drawing.Size(83, 13);
			this.lblWSDL.TabIndex = 6;
			this.lblWSDL.Text = "WSDL Location";
			this.lblWSDL.Visible = false;
			// 
			// txtWSDL
			// 
			this.txtWSDL.Location = new System.Drawing.Point(6, 86);
			this.txtWSDL.Name = "txtWSDL";
			this.txtWSDL.ReadOnly = true;
			this.txtWSDL.Size = new System.Drawing.Size(256, 20);
			this.txtWSDL.TabIndex = 5;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.ImageList = this.imageList1;
			this.tabControl1.Location = new System.Drawing.Point(12, 3);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(319, 241);
			this.tabControl1.TabIndex = 16;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.ImageIndex = 2;
			this.tabPage1.Location = new System.Drawing.Point(4, 23);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(311, 214);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Definition";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.groupBox1);
			this.tabPage2.ImageIndex = 0;
			this.tabPage2.Location = new System.Drawing.Point(4, 23);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(311, 214);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "URLs";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.rbNone);
			this.tabPage3.Controls.Add(this.rbCustom);
			this.tabPage3.Controls.Add(this.grpCred);
			this.tabPage3.ImageIndex = 1;
			this.tabPage3.Location = new System.Drawing.Point(4, 23);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(311, 214);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Security";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// rbNone
			// 
			this.rbNone.AutoSize = true;
			this.rbNone.Location = new System.Drawing.Point(10, 11);
			this.rbNone.Name = "rbNone";
			this.rbNone.Size = new System.Drawing.Size(138, 17);
			this.rbNone.TabIndex = 9;
			this.rbNone.TabStop = true;
			this.rbNone.Text = "Do not send Credentials";
			this.rbNone.UseVisualStyleBackColor = true;
			this.rbNone.CheckedChanged += new System.EventHandler(this.rbNone_CheckedChanged);
			// 
			// rbCustom
			// 
			this.rbCustom.AutoSize = true;
			this.rbCustom.Location = new System.Drawing.Point(10, 32);
			this.rbCustom.Name = "rbCustom";
			this.rbCustom.Size = new System.Drawing.Size(143, 17);
			this.rbCustom.TabIndex = 10;
			this.rbCustom.TabStop = true;
			this.rbCustom.Text = "Send Custom Credentials";
			this.rbCustom.UseVisualStyleBackColor = true;
			this.rbCustom.CheckedChanged += new System.EventHandler(this.rbCustom_CheckedChanged);
			// 
			// grpCred
			// 
			this.grpCred.Controls.Add(this.chkAuthDigest);
			this.grpCred.Controls.Add(this.chkAuthBasic);
			this.grpCred.Controls.Add(this.txtUsername);
			this.grpCred.Controls.Add(this.chkAuthNTLM);
			this.grpCred.Controls.Add(this.txtPassword);
			this.grpCred.Controls.Add(this.label4);
			this.grpCred.Controls.Add(this.label5);
			this.grpCred.Enabled = false;
			this.grpCred.Location = new System.Drawing.Point(29, 55);
			this.grpCred.Name = "grpCred";
			this.grpCred.Size = new System.Drawing.Size(266, 118);
			this.grpCred.TabIndex = 11;
			this.grpCred.TabStop = false;
			this.grpCred.Text = "Credentials";
			// 
			// chkAuthDigest
			// 
			this.chkAuthDigest.AutoSize = true;
			this.chkAuthDigest.Location = new System.Drawing.Point(71, 76);
			this.chkAuthDigest.Name = "chkAuthDigest";
			this.chkAuthDigest.Size = new System.Drawing.Size(56, 17);
			this.chkAuthDigest.TabIndex = 4;
			this.chkAuthDigest.Text = "Digest";
			this.chkAuthDigest.UseVisualStyleBackColor = true;
			// 
			// chkAuthBasic
			// 
			this.chkAuthBasic.AutoSize = true;
			this.chkAuthBasic.Location = new System.Drawing.Point(16, 76);
			this.chkAuthBasic.Name = "chkAuthBasic";
			this.chkAuthBasic.Size = new System.Drawing.Size(52, 17);
			this.chkAuthBasic.TabIndex = 3;
			this.chkAuthBasic.Text = "Basic";
			this.chkAuthBasic.UseVisualStyleBackColor = true;
			// 
			// txtUsername
			// 
			this.txtUsername.Location = new System.Drawing.Point(18, 40);
			this.txtUsername.Name = "txtUsername";
			this.txtUsername.Size = new System.Drawing.Size(100, 20);
			this.txtUsername.TabIndex = 1;
			// 
			// chkAuthNTLM
			// 
			this.chkAuthNTLM.AutoSize = true;
			this.chkAuthNTLM.Location = new System.Drawing.Point(129, 76);
			this.chkAuthNTLM.Name = "chkAuthNTLM";
			this.chkAuthNTLM.Size = new System.Drawing.Size(56, 17);
			this.chkAuthNTLM.TabIndex = 5;
			this.chkAuthNTLM.Text = "NTLM";
			this.chkAuthNTLM.UseVisualStyleBackColor = true;
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(135, 40);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(100, 20);
			this.txtPassword.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(15, 23);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 13);
			this.label4.TabIndex = 1;
			this.label4.Text = "User Name";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(132, 23);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(53, 13);
			this.label5.TabIndex = 3;
			this.label5.Text = "Password";
			// 
			// btnTest
			// 
			this.btnTest.Image = global::AllaRia.WebServices.Properties.Resources.test2;
			this.btnTest.Location = new System.Drawing.Point(337, 106);
			this.btnTest.Name = "btnTest";
			this.btnTest.Size = new System.Drawing.Size(75, 23);
			this.btnTest.TabIndex = 14;
			this.btnTest.Text = "Test";
			this.btnTest.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnTest.UseVisualStyleBackColor = true;
			this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
			// 
			// EditConnectionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(428, 251);
			this.Controls.Add(this.btnTest);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditConnectionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Web Service Connection";
			this.Load += new System.EventHandler(this.EditConnectionForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.grpCred.ResumeLayout(false);
			this.grpCred.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
