using System;
using System.IO;
using System.Windows.Forms;
using AllaRia.Core;
using AllaRia.Core.AppServices;
using AllaRia.WebServices.ProxyGen;
using AllaRia.WebServices.UDDI;

namespace AllaRia.WebServices.UI
{
	/// <summary>
	/// Registers a new web service from its WSDL location, which may be typed in or found in a
	/// UDDI registry. Accepting builds the service, so Connection is ready to use.
	/// </summary>
	public class NewWSConnectionForm : Form
	{
		WSDLConnection _conn;
		WSConnectionList _availConnections;
		string _accessPointUrl;

		Label label1;
		TextBox txtName;
		Label label2;
		TextBox txtWSDL;
		Button btnUDDI;
		Button btnTest;
		Button btnOK;
		Button btnCancel;

		public NewWSConnectionForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The new connection; null until the dialog is accepted.
		/// </summary>
		public WSDLConnection Connection
		{
			get { return _conn; }
		}

		/// <summary>
		/// The connections already registered, used to keep names unique.
		/// </summary>
		public WSConnectionList Connections
		{
			get
			{
				// Without a list given, names are checked against an empty one, so any name
				// passes.
				if (_availConnections == null)
					_availConnections = new WSConnectionList();
				return _availConnections;
			}
			set { _availConnections = value; }
		}

		/// <summary>
		/// Builds the proxy for the WSDL into a scratch file, which is deleted again, and reports
		/// the outcome unless silent. WSDL download errors are reported in friendly terms.
		/// </summary>
		public static bool PerformTestCompile(string wsdlLocation, CredentialInfo credInfo,
			ProxyServerInfo proxyServer, bool ignoreSSLErrors, bool silent)
		{
			// Stays null until a file name is chosen, so finally deletes only a file this call
			// named.
			string testAssembly = null;
			try
			{
				ProxyCreateParams createParams = new ProxyCreateParams();
				// A malformed location throws here and is reported like any other failure.
				createParams.WSDLLocation = new Uri(wsdlLocation);
				createParams.Credentials = credInfo;
				createParams.ProxyServer = proxyServer;
				createParams.IgnoreSSLErrors = ignoreSSLErrors;
				// Its own file, so the proxy a registered service may have loaded is not touched
				testAssembly = Path.Combine(Path.GetTempPath(), string.Format("WSTest_{0}.dll", Guid.NewGuid().ToString("N")));
				createParams.AssemblyOutputFilename = testAssembly;

				ProxyDescriptor descriptor = new ProxyFactory().Create(createParams);
				if (!silent)
				{
					MessageBoxProvider.Instance.Show(string.Format("The web service compiled successfully ({0} service(s) found).",
						descriptor.Services.Count), "Test Success");
				}
				return true;
			}
			catch (Exception ex)
			{
				LogService.Instance.Write(ex);
				if (!silent)
				{
					MessageBoxProvider.Instance.Show(GetFriendlyMessage(ex), "Test Failed");
				}
				return false;
			}
			finally
			{
				// A scratch file that cannot be deleted is only logged; the outcome is unchanged.
				try
				{
					if (testAssembly != null && File.Exists(testAssembly))
						File.Delete(testAssembly);
				}
				catch (Exception ex)
				{
					LogService.Instance.Write(ex);
				}
			}
		}

		/// <summary>
		/// Compile errors keep their own text; anything else is a failure to get the WSDL.
		/// </summary>
		public static string GetFriendlyMessage(Exception ex)
		{
			if (ex is DynamicCompilationException)
				return ex.Message;
			return WebExceptionFriendlyMsg.GetWSDLMessage(ex);
		}

		/// <summary>
		/// Creates the connection and builds its service. The first endpoint URL is the UDDI access
		/// point when one was chosen, otherwise the endpoint the WSDL names.
		/// </summary>
		public virtual bool FromScreen()
		{
			string name = txtName.Text.Trim();
			string wsdl = txtWSDL.Text.Trim();
			if (name.Length == 0)
			{
				MessageBoxProvider.Instance.Show(this, "Please enter a friendly name for this web service", "Name Missing");
				txtName.Focus();
				return false;
			}
			// Uniqueness is checked before the slow build of the service.
			if (Connections.ContainsName(name))
			{
				MessageBoxProvider.Instance.Show(this, string.Format("The name '{0}' is already in use. Please enter a unique name for this web service.", name), "Unique Name");
				txtName.Focus();
				return false;
			}
			if (wsdl.Length == 0)
			{
				MessageBoxProvider.Instance.Show(this, "Please enter a WSDL location", "WSDL Missing");
				txtWSDL.Focus();
				return false;
			}

			// _conn is assigned only once the service is built, so a failed attempt never becomes
			// Connection.
			WSDLConnection conn = new WSDLConnection();
			conn.Name = name;
			conn.WSDLLocation = wsdl;
			try
			{
				if (!conn.CreateWebService(false))
				{
					MessageBoxProvider.Instance.Show(this, "The web service could not be created from this WSDL location.", "Create Failed");
					return false;
				}
			}
			catch (Exception ex)
			{
				LogService.Instance.Write(ex);
				MessageBoxProvider.Instance.Show(this, GetFriendlyMessage(ex), "Create Failed");
				return false;
			}

			string endpoint = string.IsNullOrEmpty(_accessPointUrl) ? conn.Endpoint : _accessPointUrl;
			// With neither, no URL is added.
			if (!string.IsNullOrEmpty(endpoint))
				conn.Urls.Add(new WebServiceUrl(endpoint, "Default"));
			_conn = conn;
			return true;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// FromScreen reports its own failures, so the dialog just stays open on false.
			bool created = FromScreen();
			this.Cursor = Cursors.Default;
			if (created)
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

		private void btnTest_Click(object sender, EventArgs e)
		{
			// The location is only checked for text here; PerformTestCompile rejects a malformed
			// one.
			if (txtWSDL.Text.Trim().Length == 0)
			{
				MessageBoxProvider.Instance.Show(this, "Please enter a WSDL location", "WSDL Missing");
				txtWSDL.Focus();
				return;
			}
			this.Cursor = Cursors.WaitCursor;
			// The test uses empty credentials, no proxy server and does not ignore SSL errors, and
			// always reports its outcome.
			PerformTestCompile(txtWSDL.Text.Trim(), new CredentialInfo(), null, false, false);
			this.Cursor = Cursors.Default;
		}

		private void btnUDDI_Click(object sender, EventArgs e)
		{
			UDDISearchForm frm = new UDDISearchForm();
			frm.ActionName = "Use this service";
			// A dialog accepted without a selection changes nothing.
			if (frm.ShowDialog(this) == DialogResult.OK && frm.SelectedServiceMatch != null)
			{
				UDDIMatchingService match = frm.SelectedServiceMatch;
				txtWSDL.Text = match.WSDLUrl;
				// Must follow the WSDL text: setting it fires TextChanged, which clears the access
				// point.
				_accessPointUrl = match.AccessPointUrl;
				// A name already typed is kept.
				if (txtName.Text.Trim().Length == 0)
					txtName.Text = match.Name;
			}
		}

		private void txtWSDL_TextChanged(object sender, EventArgs e)
		{
			// A changed location no longer belongs to the service picked from the registry, whose
			// access point is set again right after its WSDL location
			_accessPointUrl = null;
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtWSDL = new System.Windows.Forms.TextBox();
			this.btnUDDI = new System.Windows.Forms.Button();
			this.btnTest = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 9);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "Friendly Name";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(12, 25);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(300, 20);
			this.txtName.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(9, 52);
			this.label2.Name = "label2";
			this.label2.TabIndex = 2;
			this.label2.Text = "WSDL Location (e.g. http://server/service.asmx?wsdl)";
			// 
			// txtWSDL
			// 
			this.txtWSDL.Location = new System.Drawing.Point(12, 68);
			this.txtWSDL.Name = "txtWSDL";
			this.txtWSDL.Size = new System.Drawing.Size(300, 20);
			this.txtWSDL.TabIndex = 3;
			this.txtWSDL.TextChanged += new System.EventHandler(this.txtWSDL_TextChanged);
			// 
			// btnUDDI
			// 
			this.btnUDDI.Location = new System.Drawing.Point(12, 96);
			this.btnUDDI.Name = "btnUDDI";
			this.btnUDDI.Size = new System.Drawing.Size(120, 23);
			this.btnUDDI.TabIndex = 4;
			this.btnUDDI.Text = "Search UDDI...";
			this.btnUDDI.UseVisualStyleBackColor = true;
			this.btnUDDI.Click += new System.EventHandler(this.btnUDDI_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(326, 23);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(326, 52);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnTest
			// 
			this.btnTest.Image = global::AllaRia.WebServices.Properties.Resources.test2;
			this.btnTest.Location = new System.Drawing.Point(326, 96);
			this.btnTest.Name = "btnTest";
			this.btnTest.Size = new System.Drawing.Size(75, 23);
			this.btnTest.TabIndex = 7;
			this.btnTest.Text = "Test";
			this.btnTest.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnTest.UseVisualStyleBackColor = true;
			this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
			// 
			// NewWSConnectionForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(413, 131);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtWSDL);
			this.Controls.Add(this.btnUDDI);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnTest);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewWSConnectionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Web Service";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
