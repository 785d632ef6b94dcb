/*
 * Hosts controls as tabbed documents in a DotNetBar bar and keeps three bookkeeping collections in
 * step: the managed control list, the titles used for uniqueness, and a control-to-tab map.
 * AddControl fills all three and, when the bar has no tab control yet, hooks the tab-closing and
 * control-removed events. Those handlers strip the bookkeeping without removing the item from the
 * bar again, while the Close methods remove the item from the bar and then the bookkeeping through
 * DoRemoveControlPage. ScrollWheelFixedTabStrip skips wheel handling when it has no tabs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using AllaRia.Core;
using AllaRia.Core.AppServices;
using AllaRia.Core.Controls;

namespace DALNORA
{
    public class VSMDIDocManager : IControlManager
    {
        #region Fields
        private bool _assignUniqueTitles = true;
        /// <summary>
        /// Titles currently in use; GetUniqueName checks against it and removal matches on the tab
        /// text.
        /// </summary>
        protected List<string> _tabNames = new List<string>();
        /// <summary>
        /// Rejects duplicate adds and maps a removed control back to its tab item.
        /// </summary>
        protected Dictionary<Control, DockContainerItem> _controlToItemHash = new Dictionary<Control, DockContainerItem>();
        private List<Control> _managedControls;
        private Bar _mdiParent;
        #endregion

        #region Constructors
        public VSMDIDocManager(Bar mdiParent)
        {
            _mdiParent = mdiParent;
        }
        #endregion

        #region Properties
        public bool AssignUniqueTitles
        {
            get { return _assignUniqueTitles; }
            set { _assignUniqueTitles = value; }
        }

        public List<Control> ManagedControls
        {
            get
            {
                if (_managedControls == null)
                    _managedControls = new List<Control>();
                return _managedControls;
            }
        }

        public Bar MDIParent
        {
            get { return _mdiParent; }
        }  
        #endregion

        #region Methods
        #region Public Methods
        public bool AddControl(string title, Control document, string key)
        {
            // A control that is already hosted is not added a second time; the call reports false.
            if (_controlToItemHash.ContainsKey(document))
                return false;

            string docTitle = title;

            if (AssignUniqueTitles)
                docTitle = GetUniqueName(title);

            // Read before this call adds anything, so it reflects the bar's state as it was on
            // entry.
            bool handlerNeeded = MDIParent.DockTabControl == null;

            DockContainerItem container =
                MDIParent.Items.Count > 0 ? MDIParent.Items[0] as DockContainerItem : null;

            // The first existing item is reused only when its Tag is non-null and converts to an
            // empty string; for example, Tag "" is reused, while a null Tag or Tag "doc1" leads to
            // a new container.
            bool addContainer = container == null || container.Tag == null || container.Tag.ToString() != string.Empty;
            if (addContainer)
                container = new DockContainerItem();

            // The key stored here decides reuse on the next AddControl: any non-empty key makes
            // the next call create a fresh container.
            container.Tag = key;
            container.Text = docTitle;

            container.Control = document;
            // Add to tabs collection
            if (addContainer)
                MDIParent.SelectedDockTab = MDIParent.Items.Add(container);

            if (!MDIParent.Visible)
                MDIParent.Visible = true;

            ManagedControls.Add(document);
            _tabNames.Add(docTitle);
            _controlToItemHash[document] = container;

            // Handlers are attached only when the bar lacked a tab control at entry.
            if (handlerNeeded)
            {
                MDIParent.DockTabClosing += new DockTabClosingEventHandler(MDIParent_DockTabClosing);
                MDIParent.ControlRemoved += new ControlEventHandler(MDIParent_ControlRemoved);
            }
            MDIParent.RecalcLayout();

            return true;
        }

        private void MDIParent_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (!_controlToItemHash.ContainsKey(e.Control)) return;
            // False because the control is already leaving the bar, so only the bookkeeping is
            // cleared.
            DoRemoveControlPage((BaseItem)_controlToItemHash[e.Control], false);
        }

        void MDIParent_DockTabClosing(object sender, DockTabClosingEventArgs e)
        {
            // Removes the bookkeeping of the tab being closed.
            BaseItem page = e.DockContainerItem;
            // False because the bar itself is closing this tab.
            DoRemoveControlPage(page, false);
        }

        public string GetUniqueName(string title)
        {
            string docTitle = title;
            // With "Log" taken, this tries "Log (0)", then "Log (1)", and so on, returning the
            // first title that is not in use.
            for (int i = 0; _tabNames.Contains(docTitle); i++)
                docTitle = string.Format("{0} ({1})", title, i);
            return docTitle;
        }

        public bool CloseSelectedControl()
        {
            return DoRemoveControlPage(MDIParent.SelectedDockContainerItem);
        }

        public bool CloseAllControls()
        {
            // Walks backwards because each removal shifts the later indexes in Items.
            for (int i = MDIParent.Items.Count - 1; i >= 0; i--)
                DoRemoveControlPage(MDIParent.Items[i]);
            return true;
        }

        public bool CloseAllControlsBut(Control ctrl)
        {
            // Closes every tab whose hosted control differs from ctrl, so at most ctrl's tab
            // remains.
            for (int i = MDIParent.Items.Count - 1; i >= 0; i--)
                if (GetControl(MDIParent.Items[i]) != ctrl)
                    DoRemoveControlPage(MDIParent.Items[i]);
            return true;
        }

        public bool CloseControl(Control ctrl)
        {
            for (int i = MDIParent.Items.Count - 1; i >= 0; i--)
            {
                // Stops at the first matching tab and reports true; false means no tab hosted
                // ctrl.
                if (GetControl(MDIParent.Items[i]) == ctrl)
                {
                    DoRemoveControlPage(MDIParent.Items[i]);
                    return true;
                }
            }
            return false;
        }

        protected bool DoRemoveControlPage(BaseItem page)
        {
            return DoRemoveControlPage(page, true);
        }

        protected bool DoRemoveControlPage(BaseItem page, bool removeFromParent)
        {
            try
            {
                // A null page, such as no selected tab, returns false and changes nothing.
                if (page == null)
                    return false;

                if (removeFromParent)
                    MDIParent.Items.Remove(page);
                Control c = GetControl(page);
                if (_managedControls.Contains(c))
                    _managedControls.Remove(c);
                // List.Remove drops only the first matching title, which frees that name for
                // reuse.
                if (_tabNames.Contains(page.Text))
                    _tabNames.Remove(page.Text);
                if (_controlToItemHash.ContainsKey(c))
                    _controlToItemHash.Remove(c);

                return true;
            }
            catch (Exception ex)
            {
                // Any failure during removal is logged and reported as false instead of being
                // thrown.
                LogService.Instance.Write(ex);
            }
            return false;
        }

        public Control GetSelectedControl()
        {
            if (MDIParent.SelectedDockContainerItem == null)
                return null;
            return GetControl(MDIParent.SelectedDockContainerItem);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// The hard cast throws for any item that is not a DockContainerItem.
        /// </summary>
        protected Control GetControl(BaseItem page)
        {
            return ((DockContainerItem)page).Control;
        }
        #endregion
        #endregion
    }

    public class ScrollWheelFixedTabStrip : TabStrip
    {
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // With no tabs, wheel input is ignored and never reaches the base handling.
            if (Tabs.Count == 0)
                return;
            base.OnMouseWheel(e);
        }
    }
}
