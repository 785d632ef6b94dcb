// Stand-in for DevComponents DotNetBar: Bar, here a document host that shows its
// DockContainerItems as closable tabs, and DockContainerItem.
using System;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class DockContainerItem : BaseItem
    {
        private Control _control;

        internal TabItem Tab { get; set; }
        internal Bar Owner { get; set; }

        /// <summary>The control shown while this item's tab is selected.</summary>
        public Control Control
        {
            get { return _control; }
            set
            {
                Control old = _control;
                _control = value;
                if (Owner != null)
                    Owner.SwapControl(this, old);
            }
        }
    }

    public class DockTabClosingEventArgs : EventArgs
    {
        public DockTabClosingEventArgs(DockContainerItem item)
        {
            DockContainerItem = item;
        }

        public DockContainerItem DockContainerItem { get; private set; }
        public bool Cancel { get; set; }
    }

    public delegate void DockTabClosingEventHandler(object sender, DockTabClosingEventArgs e);

    public class Bar : Control
    {
        private readonly SubItemsCollection _items = new SubItemsCollection();
        private TabStrip _tabStrip;

        /// <summary>Raised when the user closes a tab; the bar then removes the item itself.</summary>
        public event DockTabClosingEventHandler DockTabClosing;

        public Bar()
        {
            _items.ItemAdded += OnItemAdded;
            _items.ItemRemoved += OnItemRemoved;
        }

        public SubItemsCollection Items
        {
            get { return _items; }
        }

        /// <summary>The strip that shows the document tabs; null until the first tab is added.</summary>
        public TabStrip DockTabControl
        {
            get { return _tabStrip; }
        }

        public int SelectedDockTab
        {
            get { return _items.IndexOf(SelectedDockContainerItem); }
            set
            {
                DockContainerItem item = value >= 0 && value < _items.Count ? _items[value] as DockContainerItem : null;
                if (_tabStrip != null && item != null)
                    _tabStrip.SelectedTab = item.Tab;
            }
        }

        public DockContainerItem SelectedDockContainerItem
        {
            get
            {
                if (_tabStrip == null || _tabStrip.SelectedTab == null)
                    return null;
                return _tabStrip.SelectedTab.Tag as DockContainerItem;
            }
        }

        public void RecalcLayout()
        {
            PerformLayout();
            Invalidate(true);
        }

        private void OnItemAdded(BaseItem baseItem)
        {
            DockContainerItem item = baseItem as DockContainerItem;
            if (item == null)
                return;
            if (_tabStrip == null)
            {
                _tabStrip = new TabStrip();
                _tabStrip.Dock = DockStyle.Top;
                _tabStrip.Height = 23;
                _tabStrip.AutoSelectAttachedControl = true;
                _tabStrip.CloseButtonOnTabsVisible = true;
                _tabStrip.TabItemClose += OnTabItemClose;
                Controls.Add(_tabStrip);
            }
            item.Owner = this;
            item.Tab = new TabItem();
            item.Tab.Tag = item;
            item.Tab.Text = item.Text;
            item.ItemChanged += OnItemTextChanged;
            SwapControl(item, null);
            _tabStrip.Tabs.Add(item.Tab);
        }

        private void OnItemRemoved(BaseItem baseItem, int index)
        {
            DockContainerItem item = baseItem as DockContainerItem;
            if (item == null || item.Owner != this)
                return;
            item.ItemChanged -= OnItemTextChanged;
            _tabStrip.Tabs.Remove(item.Tab);
            item.Owner = null;
            item.Tab = null;
            if (item.Control != null)
                Controls.Remove(item.Control);
        }

        private void OnItemTextChanged(object sender, EventArgs e)
        {
            DockContainerItem item = (DockContainerItem)sender;
            if (item.Tab != null)
                item.Tab.Text = item.Text;
        }

        /// <summary>Puts the item's control into the bar in place of its previous one.</summary>
        internal void SwapControl(DockContainerItem item, Control old)
        {
            if (old != null && old != item.Control)
                Controls.Remove(old);
            if (item.Control != null)
            {
                item.Control.Dock = DockStyle.Fill;
                if (!Controls.Contains(item.Control))
                    Controls.Add(item.Control);
            }
            // The strip stays last in z-order so it is docked before the fill controls.
            _tabStrip.SendToBack();
            item.Tab.AttachedControl = item.Control;
        }

        private void OnTabItemClose(object sender, TabStripActionEventArgs e)
        {
            // The strip keeps its tab; the item (and with it the tab) is removed here.
            e.Cancel = true;
            DockContainerItem item = e.Tab.Tag as DockContainerItem;
            if (item == null)
                return;
            DockTabClosingEventArgs args = new DockTabClosingEventArgs(item);
            if (DockTabClosing != null)
                DockTabClosing(this, args);
            if (!args.Cancel && _items.Contains(item))
                _items.Remove(item);
        }
    }
}
