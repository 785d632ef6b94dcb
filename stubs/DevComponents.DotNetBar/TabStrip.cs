// Stand-in for DevComponents DotNetBar: TabStrip, a painted strip of tabs that shows the
// selected tab's attached control, and TabItem.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class TabItem : BaseItem
    {
        private Control _attachedControl;

        public TabItem()
        {
        }

        public TabItem(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        internal TabStrip Owner { get; set; }

        public Control AttachedControl
        {
            get { return _attachedControl; }
            set { _attachedControl = value; OnItemChanged(); }
        }

        public bool Selected
        {
            get { return Owner != null && Owner.SelectedTab == this; }
            set { if (value && Owner != null) Owner.SelectedTab = this; }
        }
    }

    public class TabsCollection : ItemCollectionBase<TabItem>
    {
    }

    public class TabStripTabChangedEventArgs : EventArgs
    {
        public TabStripTabChangedEventArgs(TabItem newTab, TabItem oldTab)
        {
            NewTab = newTab;
            OldTab = oldTab;
        }

        public TabItem NewTab { get; private set; }
        public TabItem OldTab { get; private set; }
    }

    public class TabStripActionEventArgs : EventArgs
    {
        public TabStripActionEventArgs(TabItem tab)
        {
            Tab = tab;
        }

        public TabItem Tab { get; private set; }
        public bool Cancel { get; set; }
    }

    public class TabStrip : Control
    {
        public delegate void SelectedTabChangedEventHandler(object sender, TabStripTabChangedEventArgs e);
        public delegate void UserActionEventHandler(object sender, TabStripActionEventArgs e);

        private const int CloseGlyph = 14;
        private readonly TabsCollection _tabs = new TabsCollection();
        private readonly List<Rectangle> _tabBounds = new List<Rectangle>();
        private TabItem _selectedTab;

        public event SelectedTabChangedEventHandler SelectedTabChanged;
        public event UserActionEventHandler TabItemClose;
        /// <summary>Raised when a tab is added to the strip.</summary>
        public event EventHandler TabItemOpen;

        public TabStrip()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            _tabs.ItemAdded += OnTabAdded;
            _tabs.ItemRemoved += OnTabRemoved;
        }

        #region Properties
        public TabsCollection Tabs
        {
            get { return _tabs; }
        }

        public TabItem SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (value != null && !_tabs.Contains(value))
                    return;
                if (value == _selectedTab)
                    return;
                TabItem old = _selectedTab;
                _selectedTab = value;
                SyncAttachedControls();
                Invalidate();
                if (SelectedTabChanged != null)
                    SelectedTabChanged(this, new TabStripTabChangedEventArgs(value, old));
            }
        }

        public int SelectedTabIndex
        {
            get { return _selectedTab == null ? -1 : _tabs.IndexOf(_selectedTab); }
            set { SelectedTab = value >= 0 && value < _tabs.Count ? _tabs[value] : null; }
        }

        /// <summary>Shows the selected tab's attached control and hides the others'.</summary>
        public bool AutoSelectAttachedControl { get; set; }
        /// <summary>
        /// Stored only: tabs cannot be dragged to a new order here, unlike DotNetBar.
        /// </summary>
        public bool CanReorderTabs { get; set; }
        public bool CloseButtonOnTabsVisible { get; set; }
        /// <summary>A close glyph at the strip's right end that closes the selected tab.</summary>
        public bool CloseButtonVisible { get; set; }
        public Font SelectedTabFont { get; set; }
        /// <summary>
        /// Ignored here; tabs always take one system-colour look.
        /// </summary>
        public eTabStripStyle Style { get; set; }
        /// <summary>
        /// Ignored here: tabs are always laid out along the top, whatever the alignment.
        /// </summary>
        public eTabStripAlignment TabAlignment { get; set; }
        /// <summary>
        /// Ignored here: tabs that overflow are always shrunk to fit, to at least 24 pixels each,
        /// with no navigation box.
        /// </summary>
        public eTabLayoutType TabLayoutType { get; set; }
        #endregion

        #region Methods
        /// <summary>Returns the tab at a point in client coordinates, or null.</summary>
        public TabItem HitTest(int x, int y)
        {
            LayoutTabs();
            for (int i = 0; i < _tabBounds.Count; i++)
            {
                if (_tabBounds[i].Contains(x, y))
                    return _tabs[i];
            }
            return null;
        }

        private void OnTabAdded(TabItem tab)
        {
            tab.Owner = this;
            tab.ItemChanged += OnTabChanged;
            SyncAttachedControls();
            Invalidate();
            if (TabItemOpen != null)
                TabItemOpen(this, EventArgs.Empty);
        }

        private void OnTabRemoved(TabItem tab, int index)
        {
            tab.Owner = null;
            tab.ItemChanged -= OnTabChanged;
            Invalidate();
            if (tab == _selectedTab)
            {
                // The tab that took the removed one's place (or the one before it) is selected.
                index = Math.Min(index, _tabs.Count - 1);
                _selectedTab = index >= 0 ? _tabs[index] : null;
                SyncAttachedControls();
                if (SelectedTabChanged != null)
                    SelectedTabChanged(this, new TabStripTabChangedEventArgs(_selectedTab, tab));
            }
            else
            {
                SyncAttachedControls();
            }
        }

        private void OnTabChanged(object sender, EventArgs e)
        {
            SyncAttachedControls();
            Invalidate();
        }

        private void SyncAttachedControls()
        {
            if (!AutoSelectAttachedControl)
                return;
            foreach (TabItem tab in _tabs)
            {
                if (tab.AttachedControl != null && tab != _selectedTab)
                    tab.AttachedControl.Visible = false;
            }
            if (_selectedTab != null && _selectedTab.AttachedControl != null)
            {
                _selectedTab.AttachedControl.Visible = true;
                _selectedTab.AttachedControl.BringToFront();
            }
        }

        private int StripCloseWidth
        {
            get { return CloseButtonVisible && !CloseButtonOnTabsVisible ? CloseGlyph + 6 : 0; }
        }

        private void LayoutTabs()
        {
            _tabBounds.Clear();
            int available = Math.Max(0, ClientSize.Width - StripCloseWidth - 2);
            int[] widths = new int[_tabs.Count];
            int total = 0;
            for (int i = 0; i < _tabs.Count; i++)
            {
                Font f = _tabs[i] == _selectedTab && SelectedTabFont != null ? SelectedTabFont : Font;
                widths[i] = TextRenderer.MeasureText(_tabs[i].Text ?? string.Empty, f).Width + 12
                    + (CloseButtonOnTabsVisible ? CloseGlyph + 4 : 0);
                total += widths[i];
            }
            int x = 2;
            for (int i = 0; i < _tabs.Count; i++)
            {
                int w = total > available && total > 0 ? Math.Max(24, widths[i] * available / total) : widths[i];
                _tabBounds.Add(new Rectangle(x, 2, w, Math.Max(0, ClientSize.Height - 2)));
                x += w;
            }
        }

        private Rectangle GetCloseBounds(Rectangle tabBounds)
        {
            return new Rectangle(tabBounds.Right - CloseGlyph - 4, tabBounds.Top + (tabBounds.Height - CloseGlyph) / 2,
                CloseGlyph, CloseGlyph);
        }

        private Rectangle StripCloseBounds
        {
            get { return new Rectangle(ClientSize.Width - CloseGlyph - 4, (ClientSize.Height - CloseGlyph) / 2, CloseGlyph, CloseGlyph); }
        }

        /// <summary>Selects the tab, raises TabItemClose and removes the tab unless the handler cancelled or removed it.</summary>
        private void CloseTab(TabItem tab)
        {
            SelectedTab = tab;
            TabStripActionEventArgs e = new TabStripActionEventArgs(tab);
            if (TabItemClose != null)
                TabItemClose(this, e);
            if (!e.Cancel && _tabs.Contains(tab))
                _tabs.Remove(tab);
        }
        #endregion

        #region Overrides
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            if (StripCloseWidth > 0 && StripCloseBounds.Contains(e.Location))
            {
                if (_selectedTab != null)
                    CloseTab(_selectedTab);
                return;
            }
            TabItem tab = HitTest(e.X, e.Y);
            if (tab == null)
                return;
            if (CloseButtonOnTabsVisible && GetCloseBounds(_tabBounds[_tabs.IndexOf(tab)]).Contains(e.Location))
                CloseTab(tab);
            else
                SelectedTab = tab;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_tabs.Count == 0)
                return;
            int index = SelectedTabIndex + (e.Delta > 0 ? -1 : 1);
            if (index >= 0 && index < _tabs.Count)
                SelectedTabIndex = index;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            LayoutTabs();
            for (int i = 0; i < _tabs.Count; i++)
            {
                Rectangle r = _tabBounds[i];
                bool selected = _tabs[i] == _selectedTab;
                using (Brush b = new SolidBrush(selected ? SystemColors.Window : SystemColors.Control))
                    g.FillRectangle(b, r);
                g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height);
                Rectangle textBounds = new Rectangle(r.X + 6, r.Y, r.Width - 12 - (CloseButtonOnTabsVisible ? CloseGlyph + 4 : 0), r.Height);
                Font f = selected && SelectedTabFont != null ? SelectedTabFont : Font;
                TextRenderer.DrawText(g, _tabs[i].Text ?? string.Empty, f, textBounds, ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                if (CloseButtonOnTabsVisible)
                    DrawCross(g, GetCloseBounds(r));
            }
            if (StripCloseWidth > 0)
                DrawCross(g, StripCloseBounds);
            g.DrawLine(SystemPens.ControlDark, 0, ClientSize.Height - 1, ClientSize.Width, ClientSize.Height - 1);
        }

        internal static void DrawCross(Graphics g, Rectangle r)
        {
            r.Inflate(-3, -3);
            using (Pen p = new Pen(SystemColors.ControlText, 1.5f))
            {
                g.DrawLine(p, r.Left, r.Top, r.Right, r.Bottom);
                g.DrawLine(p, r.Left, r.Bottom, r.Right, r.Top);
            }
        }
        #endregion
    }
}
