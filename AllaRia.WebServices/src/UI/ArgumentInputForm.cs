using System;
using System.Windows.Forms;

namespace AllaRia.WebServices.UI
{
	/// <summary>
	/// Dialog that asks for the arguments of a web method before it runs; OK copies the entered
	/// values into the action's Args.
	/// </summary>
	public class ArgumentInputForm : DevComponents.DotNetBar.Office2007Form
	{
		private ArgumentInputControl argumentInputControl1;
		private Panel panButtons;
		private Button btnOK;
		private Button btnCancel;

		public ArgumentInputForm()
		{
			InitializeComponent();
		}

		public ArgumentInputForm(WebMethodToExecute action)
			: this()
		{
			// Runs after this() has built the control, which the setter writes through to.
			Action = action;
		}

		/// <summary>
		/// The control keeps the values entered for the previous action of the same method.
		/// </summary>
		public WebMethodToExecute Action
		{
			get { return argumentInputControl1.Action; }
			set
			{
				argumentInputControl1.Action = value;
				// A null action leaves the title as it was.
				if (value != null)
					this.Text = string.Format("Arguments for {0}", value.MethodDefinition.DisplayName);
			}
		}

		public bool EnableImportExport
		{
			get { return argumentInputControl1.EnableImportExport; }
			set { argumentInputControl1.EnableImportExport = value; }
		}

		public string CustomArgNamespace
		{
			get { return argumentInputControl1.CustomArgNamespace; }
			set { argumentInputControl1.CustomArgNamespace = value; }
		}

		public string FileLocParams
		{
			get { return argumentInputControl1.FileLocParams; }
			set { argumentInputControl1.FileLocParams = value; }
		}

		/// <summary>
		/// The shim shows this form in its own domain, whose messages nobody pumps once the dialog
		/// returns; under Mono the closed dialog then stays on screen until they are processed.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			// Being new rather than an override, this runs only when called through an
			// ArgumentInputForm reference; ShowDialog(owner) and calls through Form skip the
			// DoEvents.
			DialogResult result = base.ShowDialog();
			Application.DoEvents();
			return result;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// When FromScreen refuses the input, the dialog stays open for correction.
			if (argumentInputControl1.FromScreen())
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.argumentInputControl1 = new AllaRia.WebServices.UI.ArgumentInputControl();
			this.panButtons = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// argumentInputControl1
			// 
			this.argumentInputControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.argumentInputControl1.Location = new System.Drawing.Point(0, 0);
			this.argumentInputControl1.Name = "argumentInputControl1";
			this.argumentInputControl1.Size = new System.Drawing.Size(392, 314);
			this.argumentInputControl1.TabIndex = 0;
			// 
			// panButtons
			// 
			this.panButtons.Controls.Add(this.btnOK);
			this.panButtons.Controls.Add(this.btnCancel);
			this.panButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panButtons.Location = new System.Drawing.Point(0, 314);
			this.panButtons.Name = "panButtons";
			this.panButtons.Size = new System.Drawing.Size(392, 34);
			this.panButtons.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.Location = new System.Drawing.Point(224, 6);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "Execute";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.Location = new System.Drawing.Point(305, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ArgumentInputForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(392, 348);
			this.Controls.Add(this.argumentInputControl1);
			this.Controls.Add(this.panButtons);
			this.MinimizeBox = false;
			this.Name = "ArgumentInputForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Method Arguments";
			this.panButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
