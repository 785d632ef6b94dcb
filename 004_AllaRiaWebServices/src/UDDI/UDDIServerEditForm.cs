using System;
using System.Windows.Forms;
using AllaRia.Core;

namespace AllaRia.WebServices.UDDI
{
	/// <summary>
	/// Edits the name and inquiry address of one UDDI registry server.
	/// </summary>
	public class UDDIServerEditForm : Form
	{
		public enum ActionType
		{
			ForAdd,
			ForEdit
		}

		UDDIRegistryList _servers;
		UDDIRegistryLocation _server;
		ActionType _action;

		Label label1;
		Label label2;
		TextBox txtName;
		TextBox txtUrl;
		Button btnOK;
		Button btnCancel;

		public UDDIServerEditForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The registered servers, used to keep names unique.
		/// </summary>
		public UDDIRegistryList Servers
		{
			get { return _servers; }
			set { _servers = value; }
		}

		/// <summary>
		/// On add a new server is created when the dialog is accepted; on edit the given one is
		/// changed in place.
		/// </summary>
		public UDDIRegistryLocation Server
		{
			get { return _server; }
			set { _server = value; }
		}

		public ActionType DialogAction
		{
			get { return _action; }
			set { _action = value; }
		}

		private void UDDIServerEditForm_Load(object sender, EventArgs e)
		{
			if (Server != null)
			{
				txtName.Text = Server.Name;
				txtUrl.Text = Server.Url;
			}
			txtName.Focus();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			string name = txtName.Text.Trim();
			string url = txtUrl.Text.Trim();
			if (name.Length == 0)
			{
				MessageBoxProvider.Instance.Show(this, "Please enter a name for this server", "Name Missing");
				txtName.Focus();
				return;
			}
			// Only a name that is new, or changed on edit, can clash with another server
			if (Servers != null && (DialogAction == ActionType.ForAdd || Server == null || Server.Name != name)
				&& Servers.ContainsName(name))
			{
				MessageBoxProvider.Instance.Show(this, string.Format("The name '{0}' is already in use. Please enter a unique name for this server.", name), "Unique Name");
				txtName.Focus();
				return;
			}
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				MessageBoxProvider.Instance.Show(this, "Please enter a valid absolute url, such as http://server/inquire", "Invalid Url");
				txtUrl.Focus();
				return;
			}

			if (DialogAction == ActionType.ForAdd || Server == null)
				Server = new UDDIRegistryLocation(name, url);
			else
			{
				Server.Name = name;
				Server.Url = url;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtUrl = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name";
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
			this.label2.Size = new System.Drawing.Size(20, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Inquiry Url";
			// 
			// txtUrl
			// 
			this.txtUrl.Location = new System.Drawing.Point(12, 68);
			this.txtUrl.Name = "txtUrl";
			this.txtUrl.Size = new System.Drawing.Size(300, 20);
			this.txtUrl.TabIndex = 3;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(326, 23);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(326, 52);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// UDDIServerEditForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(413, 102);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtUrl);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UDDIServerEditForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "UDDI Registry Server";
			this.Load += new System.EventHandler(this.UDDIServerEditForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
