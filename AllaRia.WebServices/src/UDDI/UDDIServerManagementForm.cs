/*
 * Shows the UDDI registry locations held in Servers, sorted by name, and lets the user add, edit
 * or delete them through UDDIServerEditForm. Each handler changes the list box and Servers
 * together, so the two stay in step: adding appends to both, deleting removes from both, and
 * editing replaces the list item. Load runs ToScreen and then UpdateControls, so Servers should be
 * assigned before the form is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AllaRia.Core.Controls;
using AllaRia.WebServices.Properties;
using AllaRia.Core.SimpleDialogs;
using Microsoft.Uddi.Model;
using Microsoft.Uddi.Sdk;
using AllaRia.Core.Controls.ExtraEditors;
using DevComponents.DotNetBar;

namespace AllaRia.WebServices.UDDI
{
    /// <summary>
    /// An editor for UDDI servers
    /// </summary>
    public partial class UDDIServerManagementForm : Form
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UDDIServerManagementForm()
        {
            InitializeComponent();
        }

        UDDIRegistryList _serverLocs;
        /// <summary>
        /// Servers being edited
        /// </summary>
        public UDDIRegistryList Servers
        {
            get
            {
                // Created on first read, so callers never see null and a form given no list edits
                // an empty one.
                if (_serverLocs == null)
                {
                    _serverLocs = new UDDIRegistryList();
                }
                return _serverLocs;
            }
            set { _serverLocs = value; }
        }

        private void UDDIServerManagementForm_Load(object sender, EventArgs e)
        {
            ToScreen();
            UpdateControls();
        }

        /// <summary>
        /// Sets the data on-screen
        /// </summary>
        public virtual void ToScreen()
        {
            // The list box is not cleared first, so ToScreen relies on starting with an empty
            // list; a second call would show each server twice.
            Servers.SortByName();
            for (int i = 0; i < Servers.Count; i++)
            {
                this.lstServers.Items.Add(Servers[i]);
            }
            if (lstServers.Items.Count > 0)
            {
                // Selecting the first item raises SelectedIndexChanged, which runs UpdateControls.
                this.lstServers.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Updates the command buttons
        /// </summary>
        public void UpdateControls()
        {
            // Edit and Delete are usable only while an item is selected, which lets their handlers
            // cast SelectedItem without a null check.
            this.btnDel.Enabled = (lstServers.SelectedItem != null);
            this.btnEdit.Enabled = btnDel.Enabled;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            UDDIServerEditForm dlg = new UDDIServerEditForm();
            dlg.DialogAction = UDDIServerEditForm.ActionType.ForAdd;
            dlg.Servers = Servers;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // Add returns the new item's position, so the new server becomes the selection at
                // once.
                int newIndex = lstServers.Items.Add(dlg.Server);
                lstServers.SelectedIndex = newIndex;
                Servers.Add(dlg.Server);
            }
            UpdateControls();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            OnEditSelected();
        }

        /// <summary>
        /// Edits the currently selected item
        /// </summary>
        public void OnEditSelected()
        {
            if (lstServers.SelectedItem == null) return;

            UDDIServerEditForm dlg = new UDDIServerEditForm();
            dlg.DialogAction = UDDIServerEditForm.ActionType.ForEdit;
            dlg.Servers = Servers;
            // The selected list object is handed to the dialog as the server to edit.
            dlg.Server = (UDDIRegistryLocation)lstServers.SelectedItem;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // Only the list item is replaced; Servers is not changed here, so it stays current
                // only if dlg.Server is the object it was given.
                lstServers.Items[lstServers.SelectedIndex] = dlg.Server;
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            UDDIRegistryLocation cs = (UDDIRegistryLocation)lstServers.SelectedItem;
            if (System.Windows.Forms.MessageBox.Show(this, string.Format("Are you sure you want to delete the '{0}' server?", cs.DisplayName),
                "Delete UDDI Server", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Servers.Remove(cs);
                // Removes by the selected index, which still points at cs because the message box
                // does not change the selection.
                lstServers.Items.RemoveAt(lstServers.SelectedIndex);
                UpdateControls();
            }
        }

        private void lstConnections_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void lstConnections_DoubleClick(object sender, EventArgs e)
        {
            // A double-click takes the same path as Edit and does nothing when no item is
            // selected.
            OnEditSelected();
        }
    }
}
