using System;
using System.Windows.Forms;
using AllaRia.Core;

namespace AllaRia.WebServices.UI
{
	/// <summary>
	/// Edits the name and address of one named URL entry; the derived form says what the entry
	/// is, which list keeps its name unique and how it is created or changed.
	/// </summary>
	public abstract class NameUrlEditForm : Form
	{
		public enum ActionType
		{
			ForAdd,
			ForEdit
		}

		/// <summary>
		/// Defaults to ForAdd, the first member, so a form nobody sets up adds a new entry.
		/// </summary>
		ActionType _action;
		string _itemWord;
		string _urlExample;

		Label label1;
		Label label2;
		TextBox txtName;
		TextBox txtUrl;
		Button btnOK;
		Button btnCancel;

		/// <param name="itemWord">What the entry is called in messages, e.g. "server".</param>
		/// <param name="urlLabel">The caption above the address box.</param>
		/// <param name="urlExample">A valid address shown when the one entered is not.</param>
		protected NameUrlEditForm(string itemWord, string urlLabel, string urlExample)
		{
			InitializeComponent();
			_itemWord = itemWord;
			_urlExample = urlExample;
			// Set after InitializeComponent, which would otherwise overwrite it with the
			// designer's caption.
			label2.Text = urlLabel;
		}

		public ActionType DialogAction
		{
			get { return _action; }
			set { _action = value; }
		}

		/// <summary>
		/// Whether an entry was given to edit.
		/// </summary>
		protected abstract bool HasItem { get; }
		protected abstract string ItemName { get; }
		protected abstract string ItemUrl { get; }
		protected abstract bool NameInUse(string name);
		protected abstract void CreateItem(string name, string url);
		protected abstract void UpdateItem(string name, string url);

		private void NameUrlEditForm_Load(object sender, EventArgs e)
		{
			if (HasItem)
			{
				txtName.Text = ItemName;
				txtUrl.Text = ItemUrl;
			}
			txtName.Focus();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The trimmed values are the ones checked and stored.
			string name = txtName.Text.Trim();
			string url = txtUrl.Text.Trim();
			// Checks run name, uniqueness, then address; the first failure focuses its box and
			// returns.
			if (name.Length == 0)
			{
				MessageBoxProvider.Instance.Show(this, "Please enter a name for this " + _itemWord, "Name Missing");
				txtName.Focus();
				return;
			}
			// Only a name that is new, or changed on edit, can clash with another entry
			if ((DialogAction == ActionType.ForAdd || !HasItem || ItemName != name) && NameInUse(name))
			{
				MessageBoxProvider.Instance.Show(this, string.Format("The name '{0}' is already in use. Please enter a unique name for this {1}.", name, _itemWord), "Unique Name");
				txtName.Focus();
				return;
			}
			Uri uri;
			// Only absolute addresses pass, and the text is stored as entered, not as parsed.
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				MessageBoxProvider.Instance.Show(this, "Please enter a valid absolute url, such as " + _urlExample, "Invalid Url");
				txtUrl.Focus();
				return;
			}

			// With no entry to edit, even ForEdit creates.
			if (DialogAction == ActionType.ForAdd || !HasItem)
				CreateItem(name, url);
			else
				UpdateItem(name, url);
			// OK is set only after the entry is created or changed.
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
			this.label2.Text = "Url";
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
			// NameUrlEditForm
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
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.NameUrlEditForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
