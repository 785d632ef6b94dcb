/*
 * Hosts each added control as the only child of its own tab page and keeps three records in step:
 * the control list, the tab-title list and a control-to-page map. Controls enter through
 * AddControl, and every close path ends in DoRemoveControlPage. Closing can start from the tab
 * context menu or from items that AddToMenu installs under a "Window" entry of a host MenuStrip,
 * which RemoveFromMenu undoes. Both menus set their enabled items from the selection just before
 * they open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AllaRia.Core.AppServices;

namespace AllaRia.Core.Controls
{
    public partial class TabbedControlManager : UserControl, IControlManager, IMenuProvider
    {
        private ToolStripMenuItem _parentMenuItem;
        /// <summary>
        /// Records whether the "Window" entry was found rather than created, which decides whether
        /// RemoveFromMenu deletes the whole entry or only the items added to it.
        /// </summary>
        private bool _parentMenuItemPreviouslyExisted;
        private ToolStripSeparator _parentMenuSeparator;
        /// <summary>
        /// Indexed by MenuCommands values, so the array built in AddToMenu must keep the order
        /// Close, CloseAllBut, CloseAll.
        /// </summary>
        private ToolStripMenuItem[] _menuItems;
        /// <summary>
        /// When true, AddControl passes titles through GetUniqueName so no two open tabs show the
        /// same text.
        /// </summary>
        private bool _assignUniqueTitles = true;

        public enum MenuCommands
        {
            Close = 0,
            CloseAllBut,
            CloseAll
        }

        public TabbedControlManager()
        {
            InitializeComponent();
            // Filling overrides the fixed location and size from the designer, so the tabs resize
            // with this control.
            tbTabControl.Dock = DockStyle.Fill;
            cmsTabs.Opening += cmsTabs_Opening;
        }


        #region IControlManager Members

        public bool AssignUniqueTitles
        {
            get { return _assignUniqueTitles; }
            set { _assignUniqueTitles = value; }
        }

        protected List<Control> _managedControls = new List<Control>();

        public List<Control> ManagedControls
        {
            get { return _managedControls; }
        }

        protected List<string> _tabNames = new List<string>();
        /// <summary>
        /// AddControl checks this map to reject a control instance that is already hosted.
        /// </summary>
        protected Dictionary<Control, TabPage> _controlHash = new Dictionary<Control, TabPage>();


        public bool AddControl(string title, Control ctrl, string key)
        {
            return AddControl(title, false, ctrl, key);
        }

        public bool AddControl(string title, bool includeExtension, Control ctrl, string key)
        {
            if (_controlHash.ContainsKey(ctrl))
            {
                return false;
            }

            var page = new TabPage(title);
            if (key != null)
            {
                page.Name = key;
            }
            // With unique titles on, adding a second "Log" tab shows "Log (0)", and that
            // de-duplicated text is what gets stored in _tabNames.
            if (AssignUniqueTitles)
            {
                page.Text = GetUniqueName(title);
            }
            ctrl.Dock = DockStyle.Fill;
            page.Controls.Add(ctrl);
            tbTabControl.TabPages.Add(page);
            tbTabControl.SelectedTab = page;
            _managedControls.Add(ctrl);
            _tabNames.Add(page.Text);
            _controlHash[ctrl] = page;
            return true;
        }

        public string GetUniqueName(string title)
        {
            var newTitle = title;
            var idx = 0;
            // The counter is only appended after a clash: with "Log" and "Log (0)" open, "Log"
            // tries "Log (0)" and then returns "Log (1)". Comparison is exact and case-sensitive.
            while (_tabNames.Contains(newTitle))
            {
                newTitle = String.Format("{0} ({1})", title, idx++);
            }
            return newTitle;
        }

        public bool CloseSelectedControl()
        {
            return DoRemoveControlPage(tbTabControl.SelectedTab);
        }

        public bool CloseAllControls()
        {
            // Walks backwards because each removal shifts the indices of later pages, and counting
            // upwards would skip pages.
            for (var i = tbTabControl.TabPages.Count - 1; i >= 0; i--)
            {
                DoRemoveControlPage(tbTabControl.TabPages[i]);
            }
            return true;
        }

        public bool CloseAllControlsBut(Control ctrl)
        {
            for (var i = tbTabControl.TabPages.Count - 1; i >= 0; i--)
            {
                // Keeps every page hosting the given control; if ctrl is not hosted at all, every
                // page is closed.
                if (GetControl(tbTabControl.TabPages[i]) != ctrl)
                {
                    DoRemoveControlPage(tbTabControl.TabPages[i]);
                }
            }
            return true;
        }

        public bool CloseControl(Control ctrl)
        {
            // Stops at the first page hosting ctrl; returns false when no page hosts it.
            for (var i = tbTabControl.TabPages.Count - 1; i >= 0; i--)
            {
                if (GetControl(tbTabControl.TabPages[i]) == ctrl)
                {
                    DoRemoveControlPage(tbTabControl.TabPages[i]);
                    return true;
                }
            }
            return false;
        }


        public bool RenameControl(Control document, string newTitle, bool includeExtension)
        {
            return false;
        }

        /// <summary>
        /// Detaches the page first, then drops its control, title and map entry; a null page
        /// returns false, and any exception is logged and also returns false.
        /// </summary>
        protected bool DoRemoveControlPage(TabPage page)
        { 
            try
            {
                if (page != null)
                {
                    tbTabControl.TabPages.Remove(page);
                    var ctrl = GetControl(page);
                    if (_managedControls.Contains(ctrl))
                    {
                        _managedControls.Remove(ctrl);

                    }
                    if (_tabNames.Contains(page.Text))
                    {
                        // List.Remove takes out only the first equal title, so with unique titles
                        // off, duplicate titles stay counted once per tab still open.
                        _tabNames.Remove(page.Text);
                    }
                    if (_controlHash.ContainsKey(ctrl))
                    {
                        _controlHash.Remove(ctrl);
                    }
                    return true;
                }
                return false;
            }
            catch (Exception exc)
            {
                LogService.Instance.Write(exc);
            }

            return false;
        }
      

        public Control GetSelectedControl()
        {
            return tbTabControl.SelectedTab == null ? null : GetControl(tbTabControl.SelectedTab);
        }

        /// <summary>
        /// Pages built by AddControl hold their control at index 0; a page with no children throws
        /// here.
        /// </summary>
        protected Control GetControl(TabPage page)
        {
            return page.Controls[0];
        }

        private void tsmCloseAll_Click(object sender, EventArgs e)
        {
            CloseAllControls();
        }

        private void tsmClose_Click(object sender, EventArgs e)
        {
            // GetControl dereferences the selected tab, so this relies on cmsTabs_Opening
            // disabling the item when nothing is selected.
            CloseControl(GetControl(tbTabControl.SelectedTab));
        }

        private void tsmCloseAllBut_Click(object sender, EventArgs e)
        {
            CloseAllControlsBut(GetControl(tbTabControl.SelectedTab));
        }

        private void cmsTabs_Opening(object sender, CancelEventArgs e)
        {
            var anySelected = tbTabControl.SelectedTab != null;
            tsmClose.Enabled = anySelected;
            tsmCloseAllBut.Enabled = anySelected;
        }

        #endregion

        #region IMenuProvider Commands

        protected ToolStripMenuItem GetMenuItem(MenuCommands cmd)
        {
            // Returns null until AddToMenu has built the items, and again after RemoveFromMenu.
            return (_menuItems == null) ? null : _menuItems[(int) cmd];
        }

        public void AddToMenu(MenuStrip menu)
        {
            if (_parentMenuItem != null)
            {
                return; //already installed in menu
            }

            _parentMenuItem = null;
            foreach (ToolStripMenuItem item in menu.Items)
            {
                // Matches the host entry by text, ignoring case and surrounding spaces, so "
                // window " also qualifies.
                if (item.Text.Trim().ToUpper() == "WINDOW")
                {
                    _parentMenuItem = item;
                    break;
                }
            }
            _parentMenuItemPreviouslyExisted = (_parentMenuItem != null);

            if (!_parentMenuItemPreviouslyExisted)
            {
                _parentMenuItem = new ToolStripMenuItem("Window");
            }

            // Items start disabled; UpdateMenu enables them from the tab state when the Window
            // menu opens.
            var closeitem = new ToolStripMenuItem("Close")
                                {
                                    Enabled = false
                                };
            closeitem.Click += tsmTabsClose_Click;

            var closeallbut = new ToolStripMenuItem("Close All But Selected")
                                  {
                                      Enabled = false
                                  };
            closeallbut.Click += tsmTabsCloseAllBut_Click;

            var closeall = new ToolStripMenuItem("Close All")
                               {
                                   Enabled = false
                               };
            closeall.Click += tsmTabsCloseAll_Click;

            _menuItems = new[]
                             {
                                 closeitem,
                                 closeallbut,
                                 closeall,
                             };

            if (_parentMenuItemPreviouslyExisted)
            {
                if (_parentMenuItem.DropDownItems.Count > 0)
                {
                    _parentMenuSeparator = new ToolStripSeparator();
                    _parentMenuItem.DropDownItems.Insert(0, _parentMenuSeparator);
                }
                // Inserting each item at index 0 reverses them: the menu shows Close All, Close
                // All But Selected, Close, then the separator and the existing entries.
                for (var ii = 0; ii < _menuItems.Length; ii++)
                {
                    _parentMenuItem.DropDownItems.Insert(0, _menuItems[ii]);
                }
            }
            else
            {
                _parentMenuItem.DropDownItems.AddRange(_menuItems);
                menu.Items.Insert(menu.Items.Count, _parentMenuItem);
            }
            // Subscribed on both paths so enabled states refresh every time the Window menu drops
            // down.
            _parentMenuItem.DropDownOpening += _parentMenuItem_DropDownOpening;
        }

        public void RemoveFromMenu(MenuStrip menu)
        {
            if (_menuItems == null)
            {
                return;
            }

            if (!_parentMenuItemPreviouslyExisted)
            {
                menu.Items.Remove(_parentMenuItem);
            }
            else
            {
                for (var ii = 0; ii < _menuItems.Length; ii++)
                {
                    _parentMenuItem.DropDownItems.Remove(_menuItems[ii]);
                }
                if (_parentMenuSeparator != null)
                {
                    _parentMenuItem.DropDownItems.Remove(_parentMenuSeparator);
                }
            }

            _parentMenuItem.DropDownOpening -= _parentMenuItem_DropDownOpening;
            _parentMenuItemPreviouslyExisted = false;
            _parentMenuItem = null;
            _menuItems = null;
            _parentMenuSeparator = null;
        }

        private void tsmTabsCloseAll_Click(object sender, EventArgs e)
        {
            CloseAllControls();
        }

        private void tsmTabsCloseAllBut_Click(object sender, EventArgs e)
        {
            CloseAllControlsBut(GetControl(tbTabControl.SelectedTab));
        }

        private void tsmTabsClose_Click(object sender, EventArgs e)
        {
            CloseSelectedControl();
        }

        private void _parentMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            UpdateMenu();
        }

        /// <summary>
        /// Must only run after AddToMenu, since GetMenuItem returns null before that and setting
        /// Enabled on it would throw.
        /// </summary>
        public void UpdateMenu()
        {
            // SelectedIndex is -1 with no pages, so both selection items disable while Close All
            // follows the page count.
            var haveSelection = (tbTabControl.SelectedIndex >= 0);
            var haveTabs = (tbTabControl.TabCount > 0);

            GetMenuItem(MenuCommands.Close).Enabled = haveSelection;
            GetMenuItem(MenuCommands.CloseAllBut).Enabled = haveSelection;
            GetMenuItem(MenuCommands.CloseAll).Enabled = haveTabs;
        }

        #endregion
    }
}
