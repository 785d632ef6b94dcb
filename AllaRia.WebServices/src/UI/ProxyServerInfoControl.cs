using System;
using System.Windows.Forms;
using AllaRia.Core;

namespace AllaRia.WebServices.UI
{
	/// <summary>
	/// Edits proxy server settings: address, local bypass and the proxy's own login.
	/// </summary>
	public class ProxyServerInfoControl : UserControl
	{
		private ProxyServerInfo _serverInfo;

		private CheckBox chkEnabled;
		private Label lblAddress;
		private TextBox txtAddress;
		private CheckBox chkBypassLocal;
		private CheckBox chkUseCredentials;
		private GroupBox grpCred;
		private Label lblUserName;
		private TextBox txtUserName;
		private Label lblPassword;
		private TextBox txtPassword;
		private Label lblDomain;
		private TextBox txtDomain;

		public ProxyServerInfoControl()
		{
			InitializeComponent();
			// Brings the enabled states in line with the unchecked boxes before any ServerInfo is
			// set.
			UpdateControls();
		}

		/// <summary>
		/// May be null; FromScreen then creates a new instance.
		/// </summary>
		public ProxyServerInfo ServerInfo
		{
			get { return _serverInfo; }
			set
			{
				_serverInfo = value;
				ToScreen();
			}
		}

		public void ToScreen()
		{
			// A null ServerInfo shows the defaults of a new instance, but _serverInfo stays null
			// until FromScreen runs.
			ProxyServerInfo info = _serverInfo == null ? new ProxyServerInfo() : _serverInfo;
			chkEnabled.Checked = info.Enabled;
			txtAddress.Text = info.ServerAddress;
			chkBypassLocal.Checked = info.BypassOnlocalAddr;
			chkUseCredentials.Checked = info.UseCredentials;
			txtUserName.Text = info.UserName;
			txtPassword.Text = info.Password;
			txtDomain.Text = info.Domain;
			// Setting Checked to its current value raises no CheckedChanged, so the enabled states
			// must be refreshed here.
			UpdateControls();
		}

		/// <summary>
		/// Copies the screen into ServerInfo without validating; call IsValid first.
		/// </summary>
		public bool FromScreen()
		{
			if (_serverInfo == null)
				_serverInfo = new ProxyServerInfo();
			_serverInfo.Enabled = chkEnabled.Checked;
			_serverInfo.ServerAddress = txtAddress.Text.Trim();
			_serverInfo.BypassOnlocalAddr = chkBypassLocal.Checked;
			_serverInfo.UseCredentials = chkUseCredentials.Checked;
			_serverInfo.UserName = txtUserName.Text.Trim();
			// The password is stored as typed, unlike the trimmed fields, so its spaces are kept.
			_serverInfo.Password = txtPassword.Text;
			_serverInfo.Domain = txtDomain.Text.Trim();
			return true;
		}

		/// <summary>
		/// An enabled proxy needs an address, and a proxy login needs a user name.
		/// </summary>
		public bool IsValid(bool silent)
		{
			string error = null;
			Control errControl = null;
			// Only the first failing rule is reported and focused.
			if (chkEnabled.Checked && txtAddress.Text.Trim().Length == 0)
			{
				error = "Please enter the address of the proxy server.";
				errControl = txtAddress;
			}
			else if (chkEnabled.Checked && chkUseCredentials.Checked && txtUserName.Text.Trim().Length == 0)
			{
				error = "Please enter the user name for the proxy server.";
				errControl = txtUserName;
			}
			if (error == null)
				return true;
			if (!silent)
			{
				MessageBoxProvider.Instance.Show(error, "Proxy Server");
				errControl.Focus();
			}
			return false;
		}

		public void UpdateControls()
		{
			txtAddress.Enabled = chkEnabled.Checked;
			chkBypassLocal.Enabled = chkEnabled.Checked;
			chkUseCredentials.Enabled = chkEnabled.Checked;
			grpCred.Enabled = chkEnabled.Checked && chkUseCredentials.Checked;
		}

		/// <summary>
		/// Handles both chkEnabled and chkUseCredentials.
		/// </summary>
		private void chk_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControls();
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.chkEnabled = new System.Windows.Forms.CheckBox();
			this.lblAddress = new System.Windows.Forms.Label();
			this.txtAddress = new System.Windows.Forms.TextBox();
			this.chkBypassLocal = new System.Windows.Forms.CheckBox();
			this.chkUseCredentials = new System.Windows.Forms.CheckBox();
			this.grpCred = new System.Windows.Forms.GroupBox();
			this.lblUserName = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblDomain = new System.Windows.Forms.Label();
			this.txtDomain = new System.Windows.Forms.TextBox();
			this.grpCred.SuspendLayout();
			this.SuspendLayout();
			// 
			// chkEnabled
			// 
			this.chkEnabled.AutoSize = true;
			this.chkEnabled.Location = new System.Drawing.Point(3, 3);
			this.chkEnabled.Name = "chkEnabled";
			this.chkEnabled.TabIndex = 0;
			this.chkEnabled.Text = "Use a proxy server";
			this.chkEnabled.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
			// 
			// lblAddress
			// 
			this.lblAddress.AutoSize = true;
			this.lblAddress.Location = new System.Drawing.Point(3, 28);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.TabIndex = 1;
			this.lblAddress.Text = "Address (e.g. http://proxy:8080)";
			// 
			// txtAddress
			// 
			this.txtAddress.Location = new System.Drawing.Point(6, 44);
			this.txtAddress.Name = "txtAddress";
			this.txtAddress.Size = new System.Drawing.Size(360, 20);
			this.txtAddress.TabIndex = 2;
			// 
			// chkBypassLocal
			// 
			this.chkBypassLocal.AutoSize = true;
			this.chkBypassLocal.Location = new System.Drawing.Point(6, 68);
			this.chkBypassLocal.Name = "chkBypassLocal";
			this.chkBypassLocal.TabIndex = 3;
			this.chkBypassLocal.Text = "Bypass proxy server for local addresses";
			// 
			// chkUseCredentials
			// 
			this.chkUseCredentials.AutoSize = true;
			this.chkUseCredentials.Location = new System.Drawing.Point(6, 90);
			this.chkUseCredentials.Name = "chkUseCredentials";
			this.chkUseCredentials.TabIndex = 4;
			this.chkUseCredentials.Text = "Proxy server requires a login";
			this.chkUseCredentials.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
			// 
			// grpCred
			// 
			this.grpCred.Controls.Add(this.lblUserName);
			this.grpCred.Controls.Add(this.txtUserName);
			this.grpCred.Controls.Add(this.lblPassword);
			this.grpCred.Controls.Add(this.txtPassword);
			this.grpCred.Controls.Add(this.lblDomain);
			this.grpCred.Controls.Add(this.txtDomain);
			this.grpCred.Location = new System.Drawing.Point(6, 112);
			this.grpCred.Name = "grpCred";
			this.grpCred.Size = new System.Drawing.Size(360, 56);
			this.grpCred.TabIndex = 5;
			this.grpCred.TabStop = false;
			this.grpCred.Text = "Login";
			// 
			// lblUserName
			// 
			this.lblUserName.AutoSize = true;
			this.lblUserName.Location = new System.Drawing.Point(6, 14);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.TabIndex = 0;
			this.lblUserName.Text = "User Name";
			// 
			// txtUserName
			// 
			this.txtUserName.Location = new System.Drawing.Point(6, 30);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(110, 20);
			this.txtUserName.TabIndex = 1;
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(122, 14);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.TabIndex = 2;
			this.lblPassword.Text = "Password";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(125, 30);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(110, 20);
			this.txtPassword.TabIndex = 3;
			// 
			// lblDomain
			// 
			this.lblDomain.AutoSize = true;
			this.lblDomain.Location = new System.Drawing.Point(241, 14);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.TabIndex = 4;
			this.lblDomain.Text = "Domain";
			// 
			// txtDomain
			// 
			this.txtDomain.Location = new System.Drawing.Point(244, 30);
			this.txtDomain.Name = "txtDomain";
			this.txtDomain.Size = new System.Drawing.Size(110, 20);
			this.txtDomain.TabIndex = 5;
			// 
			// ProxyServerInfoControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.chkEnabled);
			this.Controls.Add(this.lblAddress);
			this.Controls.Add(this.txtAddress);
			this.Controls.Add(this.chkBypassLocal);
			this.Controls.Add(this.chkUseCredentials);
			this.Controls.Add(this.grpCred);
			this.Name = "ProxyServerInfoControl";
			this.Size = new System.Drawing.Size(373, 172);
			this.grpCred.ResumeLayout(false);
			this.grpCred.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
