/*
 * Hosts one docked DataSetEditorControl in a dialog, passing DataSet and EditMode straight through
 * to it. Connections and FileLocation are kept on the form and copied into the control only when
 * its Load event fires, so callers should set them before showing the form. In memory-editing
 * mode, a save closes the dialog with OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace AllaRia.Core.Data
{
	/// <summary>
	/// Summary description for DataSetEditForm.
	/// </summary>
	public class DataSetEditForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private AllaRia.Core.Data.DataSetEditorControl dataSetEditor1;
		[NonSerialized]
		private DBConnectionDefList _availConnections=null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataSetEditForm));
            this.dataSetEditor1 = new AllaRia.Core.Data.DataSetEditorControl();
            this.SuspendLayout();
            // 
            // dataSetEditor1
            // 
            this.dataSetEditor1.Connections = ((AllaRia.Core.Data.DBConnectionDefList)(resources.GetObject("dataSetEditor1.Connections")));
            this.dataSetEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataSetEditor1.EditMode = DataSetEditorControl.EditModeType.FileEditing;
            this.dataSetEditor1.FileLocation = "";
            this.dataSetEditor1.Location = new System.Drawing.Point(0, 0);
            this.dataSetEditor1.Name = "dataSetEditor1";
            this.dataSetEditor1.SelectedTableIndex = 1;
            this.dataSetEditor1.ShowToolbar = true;
            this.dataSetEditor1.Size = new System.Drawing.Size(683, 498);
            this.dataSetEditor1.TabIndex = 0;
            this.dataSetEditor1.Load += new System.EventHandler(this.dataSetEditor1_Load);
            this.dataSetEditor1.DataSetSaved += new System.EventHandler(this.dataSetEditor1_DataSetSaved);
            // 
            // DataSetEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(683, 498);
            this.Controls.Add(this.dataSetEditor1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataSetEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DataSet Editor";
            this.ResumeLayout(false);

		}
		[System.Xml.Serialization.XmlIgnore]
		public DBConnectionDefList Connections{
			get{
				// Creates an empty list on first read, so the Load handler never passes null, even
				// after null was assigned.
				if(_availConnections==null)
				{
					_availConnections = new DBConnectionDefList();
				}
				return _availConnections;
			}
			set{
				_availConnections = value;
			}
		}

		public DataSet DataSet{
			get{
				return dataSetEditor1.DataSet;
			}
			set{
				dataSetEditor1.DataSet = value;
			}
		}

		public DataSetEditorControl.EditModeType EditMode{
			get{
				return dataSetEditor1.EditMode;
			}
			set{
				dataSetEditor1.EditMode = value;
			}
		}
		private string _fileLocation="";
		public string FileLocation
		{
			get 
			{
				return _fileLocation;
			}
			set
			{
				_fileLocation = value;
			}
		}

		public DataSetEditForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void dataSetEditor1_Load(object sender, System.EventArgs e)
		{
			// Later assignments to the form's Connections or FileLocation are not forwarded to the
			// control.
			dataSetEditor1.Connections = Connections;
			dataSetEditor1.FileLocation = FileLocation;
		}

		private void dataSetEditor1_DataSetSaved(object sender, System.EventArgs e)
		{
			// A file-editing save leaves the dialog open. Only memory editing ends it with OK, so
			// the caller can then read DataSet.
			if(EditMode == DataSetEditorControl.EditModeType.MemoryEditing)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}
	}
}
