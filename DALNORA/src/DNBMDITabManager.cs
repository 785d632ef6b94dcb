using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DALNORA
{
	/// <summary>
	/// <b>Summary</b>
	/// <para>
	/// The DNBMDITabManager is a custom control implementing a TabStrip to manage MDI style child controls on a windows form.  The container form of the UC can interface with this control
	/// to manage the visible child controls on the UC's container.
	/// </para>
	/// <para>
	/// The container for this control manges the creation of new child controls and installs them into this control for display.
	/// </para>
    /// </summary>
    public partial class DNBMDITabManager : UserControl, AllaRia.Core.Controls.IControlManager
    {

        #region "Attributes"
        /// <summary>
        /// If true then all file tabs are assigned a file name.  If it already exists in the tab collection a unique name is generated.
        /// </summary>
        private bool _assignUniqueTitles = true;
        /// <summary>
        /// A list of all the controls we are managing and their respective pages.
        /// </summary>
        protected List<Control> _managedControls = new List<Control>();

        /// <summary>
        /// Private list of tab titles on all pages in the UI.
        /// </summary>
        protected List<string> _tabNames = new List<string>();

        /// <summary>
        /// Manage control and page hash code.
        /// Having the hash takes care of associating files with pages in the 
        /// tab strip and helps to increase performance when looking for
        /// specific pages.
        /// </summary>
        protected Dictionary<Control, TabItem> _controlHash = new Dictionary<Control, TabItem>();


        #endregion

        #region "Properties"
        /// <summary>
        /// If true then all file tabs are assigned a file name.  If it already exists in the tab collection a unique name is generated.
        /// </summary>
        public bool AssignUniqueTitles
        {
            // When this is off, tab texts may repeat and _tabNames then holds duplicates. A
            // removal drops only the first equal entry.
            get { return _assignUniqueTitles; }
            set { _assignUniqueTitles = value; }
        }
        /// <summary>
        /// Read only list of the managed controls for this UI.  Controls in this list 
        /// will be displayed in the MDI Container window as child UIs.
        /// </summary>
        public List<Control> ManagedControls
        {
            // The list itself is returned, not a copy, so callers see later additions and
            // removals.
            get { return _managedControls; }
        }


        /// <summary>
        /// Gets or sets the selec ted tab.
        /// </summary>
        /// <value>The selected tab.</value>
        public TabItem SelectedTab
        {
            get { return tabStrip.SelectedTab; }
            set { tabStrip.SelectedTab = value; }
        }
        /// <summary>
        /// Gets or sets the index of the selected tab.
        /// </summary>
        /// <value>The index of the selected tab.</value>
        public int SelectedTabIndex
        {
            get { return tabStrip.SelectedTabIndex; }
            set { tabStrip.SelectedTabIndex = value; }
        }

        /// <summary>
        /// The maximum length of the title that can be displayed
        /// on the tab header.
        /// </summary>
        private int _maxTitleLength = 24;
        /// <summary>
        /// Longer titles keep their last MaxTitleLength characters behind "...". With 24, at most
        /// 27 characters are shown.
        /// </summary>
        public int MaxTitleLength
        {
            get { return _maxTitleLength; }
            set { _maxTitleLength = value; }
        }

        /// <summary>
        /// Flag to show tool tips on the tab header
        /// detailing the full path of the file within the tab.
        /// </summary>
        private bool _showToolTips = true;
        /// <summary>
        /// This is read on every tooltip display, so a change takes effect immediately.
        /// </summary>
        public bool ShowToolTips
        {
            get { return _showToolTips; }
            set { _showToolTips = value; }
        }

        #endregion

        #region "Methods"
        public DNBMDITabManager()
		{
			InitializeComponent();
		}

		#region IControlManager Members
		/// <summary>
		/// Adds a new user control to be managed and will be handled as a separate
		/// controller by the IChild interface methods.
		/// </summary>
		/// <param name="ctrl">The control to register as a child.</param>
		/// <returns>True if added OK otherwise false.</returns>
		public bool AddControl(string title, Control ctrl, string key)
		{
            // Ignore if it already exists.
            if (_controlHash.ContainsKey(ctrl)) return false;

            // Create new tab and its attached control, then add it to the tabmanager.
            TabItem tab = new TabItem();
            tab.AttachedControl = ctrl;

            // Get the corrected title based on length etc.
            string shortTitle = ShortenTitle(title, "File");

            // Assign name.
            if (AssignUniqueTitles)
            {
                // Title is the full path.
                // The last element of the path is just the 
                // name of the file.
                tab.Text = GetUniqueName(shortTitle);
            }
            else
            {
                tab.Text = shortTitle;
            }

            // Tag keeps the full, untrimmed title, and the tooltip shows it as body text.
            tab.Tag = title;
            // Setup controls.
            ctrl.Dock = DockStyle.Fill;
            // Every managed control lives in panMDI. The tab's AttachedControl decides which one
            // is shown.
            panMDI.Controls.Add(ctrl);

            // Add the tab.
            tabStrip.Tabs.Add(tab);

            // Select it
            tabStrip.SelectedTab = tab;

            // Register.
            _managedControls.Add(ctrl);
            // This records the displayed text, which GetUniqueName checks against.
            _tabNames.Add(tab.Text);
            // Keying by the control is what rejects a second AddControl call with the same
            // control.
            _controlHash[ctrl] = tab;
            return true;
        }


        /// <summary>
        /// Converts a full file path to a normalized path name of a given length.
        /// </summary>
        /// <param name="filename">The name of the file.</param>
        /// <param name="defaultName">The default name to use if none could be derived.</param>
        /// <returns>A new title string.</returns>
        public virtual string ShortenTitle(string filename, string defaultName)
        {
            // Folders and extension are dropped, so "C:\data\orders.xmlds" gives "orders". Null,
            // empty or blank input falls back to defaultName.
            string title = System.IO.Path.GetFileNameWithoutExtension(filename);
            if (title == null || title.Trim().Length == 0) title = defaultName;

            // Normalize the title length.
            if (title.Length > MaxTitleLength)
            {
                // Title is the full path.
                // The last element of the path is just the 
                // name of the file. 
                title = "..." + title.Substring(title.Length - MaxTitleLength);
            }
            return title;
        }


        /// <summary>
        /// Closes the currently selected tab and calls a ViewManager
        /// prepare close to cleanup before the control is disposed.
        /// </summary>
        /// <returns>True if closed OK otherwise false</returns>
        public bool CloseSelectedTab()
        {
            // With no tab selected this passes null and returns false.
            return CloseTab(tabStrip.SelectedTab);
        }
        /// <summary>
        /// Closes the tab specified and all its controls.
        /// </summary>
        /// <param name="page">The tab to close.</param>
        /// <returns>True if successful or false on error.</returns>
        public bool CloseTab(TabItem page)
        {
            return DoRemoveControlPage(page);
        }

        /// <summary>
        /// Get the name of a unique file title assuming it already exists
        /// in the titles collection.
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public string GetUniqueName(string title)
        {
            string name = title;
            int i = 0;
            while (_tabNames.Contains(name))
            {
                // Numbering starts at 0, so a second "orders" becomes "orders (0)", then "orders
                // (1)". The suffix is added after shortening, so the text can exceed
                // MaxTitleLength.
                name = string.Format("{0} ({1})", title, i++);
            }
            return name;
        }


        /// <summary>
        /// Close the control currently visible on the front of the UI.
        /// </summary>
        /// <returns>True on successfull close or false on error (could not close for example)</returns>
        public bool CloseSelectedControl()
        {
            return DoRemoveControlPage(SelectedTab);
        }

        /// <summary>
        /// Close all child controls (but not this control).
        /// </summary>
        /// <returns>True On successfull close of all tabs or false on error.</returns>
        public bool CloseAllControls()
        {
            // Now close all files.
            for (int ndx = tabStrip.Tabs.Count - 1; ndx >= 0; ndx--)
            {
                // The loop runs from the end because each removal shrinks tabStrip.Tabs. The loops
                // below follow the same rule.
                DoRemoveControlPage(tabStrip.Tabs[ndx]);
            }
            // This returns true whatever the individual removals returned.
            return true;
        }


        /// <summary>
        /// Close all tabs but the one indicated.
        /// </summary>
        /// <param name="pageToKeep">The tab to keep open.</param>
        /// <returns>True if operation was successful or false on error.</returns>
        public bool CloseAllControlsBut(TabItem pageToKeep)
        {
            // A tab not in the strip returns false and nothing is closed.
            if (!tabStrip.Tabs.Contains(pageToKeep))
                return false;

            // Close all controls but the one we want to bring to the front.
            for (int ndx = tabStrip.Tabs.Count - 1; ndx >= 0; ndx--)
            {
                if (tabStrip.Tabs[ndx] != pageToKeep)
                {
                    DoRemoveControlPage(tabStrip.Tabs[ndx]);
                }
            }
            return true;
        }


        /// <summary>
        /// Close all tabs and their controls but for the one matching the given ctrl.
        /// </summary>
        /// <param name="ctrl">The control embedded in the tab that we do not want to close.</param>
        /// <returns>True on success otherwise false (maybe this tab does not exist in the managed collection)</returns>
        public bool CloseAllControlsBut(Control ctrl)
        {
            // Close all controls but the one we want to bring to the front.
            for (int ndx = tabStrip.Tabs.Count - 1; ndx >= 0; ndx--)
            {
                // Every tab attached to ctrl is kept. If none match, all tabs close and the result
                // is still true.
                if (GetControl(tabStrip.Tabs[ndx]) != ctrl)
                {
                    DoRemoveControlPage(tabStrip.Tabs[ndx]);
                }
            }
            return true;

        }

        /// <summary>
        /// Close a tab and all its child controls containing the supplied control.
        /// </summary>
        /// <param name="ctrl">The control within the tab to close.</param>
        /// <returns>True if sucessful otherwise false</returns>
        public bool CloseControl(Control ctrl)
        {
            // Close the tab holding the control.
            for (int ndx = tabStrip.Tabs.Count - 1; ndx >= 0; ndx--)
            {
                if (GetControl(tabStrip.Tabs[ndx]) == ctrl)
                {
                    DoRemoveControlPage(tabStrip.Tabs[ndx]);
                    // Only the first tab holding ctrl, counted from the end, is closed.
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Takes care of removing the control from all
        /// data structures in this container as well as
        /// calling the prepareForClose method on the control
        /// to let any unmanaged resources (e.g. COM Objects) 
        /// have a chance to close themselves first.  
        /// This behaviour is particularly important for event linked
        /// COM objects since the CLR does not know how to close them and
        /// they may consume important resources (e.g. printer, disk file)
        /// </summary>
        /// <param name="page">The tab to close and remove</param>
        /// <returns>True on successful removal or false on error.</returns>
        protected bool DoRemoveControlPage(TabItem page)
        {
            try
            {
                // A null or foreign tab returns false and leaves all state untouched.
                if (page == null || !tabStrip.Tabs.Contains(page)) return false;

                // Remove tab.
                tabStrip.Tabs.Remove(page);
                tabStrip.Invalidate();

                Control ctrl = GetControl(page);

                // For all child controls call the prepare for close behaviour.
                foreach (Control child in ctrl.Controls)
                {
                    // Only the page control's children are prepared, recursively. The page control
                    // itself is never passed to PrepareForClose.
                    this.PrepareForClose(child, true);
                }
                // Remove and cleanup all child controls.
                this.panMDI.Controls.Remove(ctrl);

                // Remove from item caches.
                if (this._managedControls.Contains(ctrl))
                    _managedControls.Remove(ctrl);
                // Removal uses the tab's current text, dropping the first equal entry added by
                // AddControl.
                if (this._tabNames.Contains(page.Text))
                    _tabNames.Remove(page.Text);
                if (this._controlHash.ContainsKey(ctrl))
                    _controlHash.Remove(ctrl);
                return true;
            }
            catch (Exception ex)
            {
                // Errors are logged and reported as false, never rethrown.
                AllaRia.Core.AppServices.LogService.Instance.Write(ex);
            }
            return false;

        }

        /// <summary>
        /// Calls the prepare for close behaviour depending on the type
        /// of control encountered.  If recursive is true then it will
        /// seek into all hierarchies of the controls tree.
        /// 
        /// Note: This method does not close the child controls, the 
        /// subclass will do that when appropriate.
        /// </summary>
        /// <param name="parent">The control to prepare for close and its child controls.</param>
        /// <param name="recursive">If true then all child controls of child controls are called upon whereas if fale then only direct children are resolved.</param>
        public void PrepareForClose(Control parent, bool recursive)
        {
            // Prepares all managed controls for close if they have 
            // the PrepareForClose method defined.

            // Call on all child controls of the tab control.
            // This prepares for close on all tab pages.
            if (recursive)
            {
                // Children are handled before their parent, so nested viewers clear their files
                // first.
                foreach (Control ctrl in parent.Controls)
                {
                    this.PrepareForClose(ctrl, true);
                }
            }


            // Call local behaviour on the parent.
            if (parent is AllaRia.Core.Controls.XMLViewer)
            {
                AllaRia.Core.Controls.XMLViewer viewer = (AllaRia.Core.Controls.XMLViewer)parent;
                // Only XMLViewer controls need work here. Every other control type passes through
                // unchanged.
                viewer.ClearTempFiles();
            }
        }


        /// <summary>
        /// Gets the control on the selected tab.
        /// </summary>
        /// <returns>The control on the selected tab; null if no tab is selected.</returns>
        public Control GetSelectedControl()
        {
            if (SelectedTab == null) return null;
            return GetControl(SelectedTab);
        }


        /// <summary>
        /// Gets the child control attached to the supplied tab.
        /// </summary>
        /// <param name="page">The tab that contains the control of interest.</param>
        /// <returns>The child control.</returns>
        protected Control GetControl(TabItem page)
        {
            // Assign associated control.
            return page.AttachedControl;
        }


		#endregion

		#region Event Handlers

        private void tabStrip_TabItemClose(object sender, TabStripActionEventArgs e)
        {
            CloseSelectedTab();
        }

        private void tabStrip_TabItemOpen(object sender, EventArgs e)
        {
            // Has no effect with this particular TabStrip for some reason.
        }

        #endregion

        #region Event Delegating

        /// <summary>
        /// This delegate is used to receive notifications
        /// when certain key events on the tab control are raised
        /// by the "DOC" items.
        /// </summary>
        /// <param name="sender">The control raising the notification.</param>
        /// <param name="e">The event arguments detailing the specifics of the notification</param>
        public delegate void DocChangedEventHandler(object sender, DocChangedEventArgs e);
        /// <summary>
        /// A local implementation of the EventArgs class that stores
        /// the behaviour of the document change notification
        /// </summary>
        public class DocChangedEventArgs : EventArgs
        {
            /// <summary>
            /// The new tab page 
            /// </summary>
            public TabItem NewTab;
            /// <summary>
            /// The old tab page.
            /// </summary>
            public TabItem OldTab;
            /// <summary>
            /// Parameterized constructor.
            /// </summary>
            /// <param name="newTab">The new tab page.</param>
            /// <param name="oldTab">The old tab page.</param>
            public DocChangedEventArgs(TabItem newTab, TabItem oldTab)
            {
                NewTab = newTab;
                OldTab = oldTab;
            }
        }


        /// <summary>
        /// Delegate declaration for the event handler
        /// </summary>
        private DocChangedEventHandler docChangedEvent;
        /// <summary>
        /// The event publisher.
        /// </summary>
        [Category("Documents")]
        [Description("Triggered when the active document has changed.")]
        public event DocChangedEventHandler DocChanged
        {
            // Synchronized locks on this instance, so adds and removes from different threads
            // cannot lose a handler.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { docChangedEvent += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { docChangedEvent -= value; }
        }
        /// <summary>
        /// Delegate OnDocChanged method that fires the docChanged
        /// event.
        /// </summary>
        /// <param name="e">The event arguments to pass to the handler.</param>
        protected virtual void OnDocChanged(DocChangedEventArgs e)
        {
            if (docChangedEvent != null)
            {
                docChangedEvent(this, e);
            }
        }


        #endregion

        #endregion

        /// <summary>
        /// This fires on every selection change, including the selection AddControl makes for a new
        /// tab.
        /// </summary>
        private void tabStrip_SelectedTabChanged(object sender, TabStripTabChangedEventArgs e)
        {
            // Notify the container that the tab and possibly document has changed.
            OnDocChanged(new DocChangedEventArgs(e.NewTab, e.OldTab));
        }


        private void superTooltip1_BeforeTooltipDisplay(object sender, SuperTooltipEventArgs e)
        {
            // The tooltip is cancelled whenever tooltips are off or no tab is selected, even while
            // the pointer is over a tab.
            if (!ShowToolTips || tabStrip.SelectedTab == null)
            {
                e.Cancel = true;
                return;
            }

            // Map the tooltip location to client coords.
            System.Drawing.Point p = this.PointToScreen(e.Location);
            // e.Location is treated as relative to this control, so it is mapped through screen
            // coordinates into tab strip coordinates for HitTest.
            System.Drawing.Point np = this.tabStrip.PointToClient(p);
            
            // Hit test the control.
            DevComponents.DotNetBar.TabItem tab = tabStrip.HitTest(np.X,np.Y);
            // Only tabs carrying a Tag, set by AddControl, get a tooltip. Any other point cancels
            // it.
            if (tab != null && tab.Tag != null)
            {
                e.TooltipInfo.BodyText = tab.Tag.ToString();
            }
            else
            {
                e.Cancel = true;
            }

        }
    }
}
