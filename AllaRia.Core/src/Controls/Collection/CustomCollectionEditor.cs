/*
 * Edits an IList in a modal dialog through a CollectionEditList paired with a PropertyGrid, which
 * InitializeComponent sets as the list's BuddyGrid. Collection, CollectionType and
 * AllowNullCollections are stored on the list control itself. The form keeps no copy of them. The
 * Add, Remove and move handlers each call into the list and then call UpdateControls.
 * UpdateControls recomputes button states from the list's capability flags, so it also runs on
 * Load and on every selection change. Cancel asks the list to undo its changes before closing,
 * while OK only sets the result and closes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace AllaRia.Core.Controls.Collection
{
	/// <summary>
	/// Provides an improved Collection Editor Form that allows better control over how the 
	/// types (derived from the base collection type) are handled in the PropertyBrowser.
	/// </summary>
	public class CustomCollectionEditor : System.Windows.Forms.Form, ICustomCollectionEditor
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private AllaRia.Core.Controls.Collection.CollectionEditList ilbItems;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnMoveDown;
		private System.Windows.Forms.Button btnMoveUp;
		private System.Windows.Forms.PropertyGrid pgProps;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.ilbItems = new AllaRia.Core.Controls.Collection.CollectionEditList();
			this.pgProps = new System.Windows.Forms.PropertyGrid();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnMoveDown = new System.Windows.Forms.Button();
			this.btnMoveUp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(369, 265);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(451, 265);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ilbItems
			// 
			this.ilbItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ilbItems.BuddyGrid = this.pgProps;
			this.ilbItems.Collection = null;
			this.ilbItems.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.ilbItems.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.ilbItems.FormattingEnabled = true;
			this.ilbItems.ImageAlignment = AllaRia.Core.Controls.ImageListbox.ItemImageAlign.MiddleTitle;
			this.ilbItems.ImageMargin = new System.Windows.Forms.Padding(0);
			this.ilbItems.Images = null;
			this.ilbItems.Location = new System.Drawing.Point(12, 12);
			this.ilbItems.Name = "ilbItems";
			this.ilbItems.OffsetDescription = new System.Drawing.Size(0, 0);
			this.ilbItems.OffsetImage = new System.Drawing.Size(0, 0);
			this.ilbItems.OffsetTitle = new System.Drawing.Size(0, 0);
			this.ilbItems.Size = new System.Drawing.Size(200, 245);
			this.ilbItems.TabIndex = 3;
			this.ilbItems.TextMargin = new System.Windows.Forms.Padding(0);
			this.ilbItems.TitleSeparator = "\r\n";
			this.ilbItems.ToolTip = null;
			this.ilbItems.UndoList = null;
			this.ilbItems.SelectedIndexChanged += new System.EventHandler(this.ilbItems_SelectedIndexChanged);
			// 
			// pgProps
			// 
			this.pgProps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pgProps.Location = new System.Drawing.Point(254, 12);
			this.pgProps.Name = "pgProps";
			this.pgProps.Size = new System.Drawing.Size(272, 243);
			this.pgProps.TabIndex = 9;
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAdd.Image = global::AllaRia.Core.Properties.Resources.Add16;
			this.btnAdd.Location = new System.Drawing.Point(12, 264);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(75, 24);
			this.btnAdd.TabIndex = 4;
			this.btnAdd.Text = "Add";
			this.btnAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnRemove.Image = global::AllaRia.Core.Properties.Resources.Remove16;
			this.btnRemove.Location = new System.Drawing.Point(94, 264);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(75, 24);
			this.btnRemove.TabIndex = 5;
			this.btnRemove.Text = "Remove";
			this.btnRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnMoveDown
			// 
			this.btnMoveDown.Image = global::AllaRia.Core.Properties.Resources.down16;
			this.btnMoveDown.Location = new System.Drawing.Point(217, 38);
			this.btnMoveDown.Name = "btnMoveDown";
			this.btnMoveDown.Size = new System.Drawing.Size(20, 24);
			this.btnMoveDown.TabIndex = 8;
			this.btnMoveDown.UseVisualStyleBackColor = true;
			this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
			// 
			// btnMoveUp
			// 
			this.btnMoveUp.Image = global::AllaRia.Core.Properties.Resources.up16;
			this.btnMoveUp.Location = new System.Drawing.Point(218, 12);
			this.btnMoveUp.Name = "btnMoveUp";
			this.btnMoveUp.Size = new System.Drawing.Size(20, 24);
			this.btnMoveUp.TabIndex = 7;
			this.btnMoveUp.UseVisualStyleBackColor = true;
			this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
			// 
			// CustomCollectionEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(538, 297);
			this.Controls.Add(this.pgProps);
			this.Controls.Add(this.btnMoveDown);
			this.Controls.Add(this.btnMoveUp);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.ilbItems);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomCollectionEditor";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Collection Editor";
			this.Load += new System.EventHandler(this.CustomCollectionEditor_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		/// <summary>
		/// Reads and writes go straight to ilbItems, so the form and the list always share the same
		/// collection reference.
		/// </summary>
		public IList Collection
		{
			get { return ilbItems.Collection; }
			set { ilbItems.Collection = value; }
		}

		public Type CollectionType
		{
			get { return ilbItems.CollectionType; }
			set { ilbItems.CollectionType = value; }
		}

		public CollectionEditList	ItemList
		{
			get { return ilbItems; }
		}

		public PropertyGrid	PropertyGrid
		{
			get { return pgProps; }
		}
		#endregion

		#region Overrides and Event Handlers

		bool _showPropGridToolbar = true;

		/// <summary>
		/// The setter calls UpdateControls at once, so the grid toolbar updates without waiting for
		/// a click or a selection change.
		/// </summary>
		public bool ShowPropertyGridToolbar
		{
			get { return _showPropGridToolbar; }
			set
			{
				_showPropGridToolbar = value;
				UpdateControls();
			}
		}

		/// <summary>
		/// Determines whether this instance and the collection"type"-instances
		/// may return null for the Collection property.
		/// </summary>
		public bool AllowNullCollections
		{
			get { return ItemList.AllowNullCollections; }
			set { ItemList.AllowNullCollections = value; }
		}
		public CustomCollectionEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void CustomCollectionEditor_Load(object sender, EventArgs e)
		{
			UpdateControls();
		}

		/// <summary>
		/// Order matters here: button states come from the list first, and the null-collection
		/// branch then overrides Add regardless of CanAddItem.
		/// </summary>
		public virtual void UpdateControls()
		{
			btnMoveUp.Enabled 	= ilbItems.CanMoveItemUp;
			btnMoveDown.Enabled 	= ilbItems.CanMoveItemDown;
			btnAdd.Enabled 	= ilbItems.CanAddItem;
			btnRemove.Enabled 	= ilbItems.CanRemoveItem;

            // When nulls are allowed and no collection exists, Add is forced on and relabelled
            // "Create", and btnAdd_Click then creates a collection instead of adding an item.
            if ((AllowNullCollections) && (Collection == null)) {
            	btnAdd.Enabled = true;
            	btnAdd.Text = "Create";
            }
            else {
            	btnAdd.Text = "Add";
            }

			if (!ShowPropertyGridToolbar)
			{
				PropertyGrid.ToolbarVisible = false;
				return;
			}
			// The toolbar is shown when there is no collection or the collection can grow. For a
			// fixed-size IList such as an array, IsFixedSize is true and the toolbar is hidden.
			PropertyGrid.ToolbarVisible = (ilbItems.Collection == null  || !ilbItems.Collection.IsFixedSize);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Changes are undone through the list before the result is set, because edits were
			// applied to the collection as they were made.
			ilbItems.UndoChanges(false);
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			if (ilbItems != null) {
				if (AllowNullCollections && (Collection == null)) {
					ilbItems.CreateNewCollection(false);
				}	else {
					ilbItems.AddItem(false);
				}
			}
			UpdateControls();
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			if (ilbItems != null) 	{
				ilbItems.RemoveSelectedItem(false);
			}
			UpdateControls();
		}

		private void btnMoveUp_Click(object sender, System.EventArgs e)
		{
			// -1 moves the selection one place up and 1 one place down. UpdateControls then
			// refreshes CanMoveItemUp and CanMoveItemDown for the new position.
			ilbItems.MoveSelected(-1);
			UpdateControls();
		}

		private void btnMoveDown_Click(object sender, System.EventArgs e)
		{
			ilbItems.MoveSelected(1);
			UpdateControls();
		}

		private void ilbItems_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateControls();
		}
		#endregion
	}
}
