// Stand-in for DevComponents DotNetBar: a plain ribbon for the main window. RibbonControl shows
// a row of tab headers (after the quick access buttons) above the checked tab's panel; each
// panel holds RibbonBars, which show their ButtonItems as buttons.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class ButtonItem : BaseItem
    {
        private Image _image;
        private bool _enabled = true;

        public event EventHandler Click;

        public ButtonItem()
        {
        }

        public ButtonItem(string name, string text)
        {
            Name = name;
            Text = text;
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; OnItemChanged(); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; OnItemChanged(); }
        }

        public void RaiseClick()
        {
            if (_enabled && Click != null)
                Click(this, EventArgs.Empty);
        }

        /// <summary>Makes a button that shows this item and raises its Click.</summary>
        internal Button CreateButton(bool small)
        {
            Button button = new Button();
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.Tag = this;
            button.Name = Name;
            button.Size = small ? new Size(24, 22) : new Size(64, 66);
            button.TextImageRelation = TextImageRelation.ImageAboveText;
            EventHandler update = delegate
            {
                button.Text = small && _image != null ? string.Empty : Text;
                button.Image = _image;
                button.Enabled = _enabled;
                if (small && _image == null)
                    button.Width = TextRenderer.MeasureText(Text ?? string.Empty, button.Font).Width + 10;
            };
            update(this, EventArgs.Empty);
            ItemChanged += update;
            button.Disposed += delegate { ItemChanged -= update; };
            button.Click += delegate { RaiseClick(); };
            return button;
        }
    }

    /// <summary>A captioned group of buttons on a ribbon panel (dock it Left).</summary>
    public class RibbonBar : Control
    {
        private readonly SubItemsCollection _items = new SubItemsCollection();

        public RibbonBar()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            Dock = DockStyle.Left;
            _items.ItemAdded += delegate { Rebuild(); };
            _items.ItemRemoved += delegate { Rebuild(); };
        }

        public SubItemsCollection Items
        {
            get { return _items; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        private void Rebuild()
        {
            while (Controls.Count > 0)
                Controls[0].Dispose();
            int x = 3;
            foreach (BaseItem item in _items)
            {
                ButtonItem buttonItem = item as ButtonItem;
                if (buttonItem == null)
                    continue;
                Button button = buttonItem.CreateButton(false);
                button.Location = new Point(x, 2);
                Controls.Add(button);
                x += button.Width + 2;
            }
            Width = Math.Max(x + 3, TextRenderer.MeasureText(Text ?? string.Empty, Font).Width + 10);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle caption = new Rectangle(0, ClientSize.Height - 16, ClientSize.Width, 16);
            TextRenderer.DrawText(e.Graphics, Text ?? string.Empty, Font, caption, SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            e.Graphics.DrawLine(SystemPens.ControlDark, ClientSize.Width - 1, 4, ClientSize.Width - 1, ClientSize.Height - 4);
        }
    }

    /// <summary>The page a RibbonTabItem shows; holds RibbonBars.</summary>
    public class RibbonPanel : Panel
    {
    }

    public class RibbonTabItem : BaseItem
    {
        private bool _checked;
        private RibbonPanel _panel;

        internal RibbonControl Owner { get; set; }

        public RibbonPanel Panel
        {
            get { return _panel; }
            set { _panel = value; OnItemChanged(); }
        }

        /// <summary>True for the ribbon's active tab; setting it true activates this tab.</summary>
        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (Owner != null && value)
                    Owner.SelectTab(this);
                else
                    _checked = value;
            }
        }

        internal void SetChecked(bool value)
        {
            _checked = value;
        }
    }

    public class RibbonControl : Control
    {
        private readonly SubItemsCollection _items = new SubItemsCollection();
        private readonly FlowLayoutPanel _header = new FlowLayoutPanel();
        private readonly List<Control> _qatButtons = new List<Control>();
        private readonly Dictionary<RibbonTabItem, Button> _tabButtons = new Dictionary<RibbonTabItem, Button>();
        private string _qatLayout;
        private Font _boldFont;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = 122;
            _header.Dock = DockStyle.Top;
            _header.Height = 26;
            _header.WrapContents = false;
            Controls.Add(_header);
            _items.ItemAdded += OnItemAdded;
            _items.ItemRemoved += OnItemRemoved;
        }

        /// <summary>The ribbon's tabs (RibbonTabItem).</summary>
        public SubItemsCollection Items
        {
            get { return _items; }
        }

        public RibbonTabItem SelectedRibbonTabItem
        {
            get
            {
                foreach (BaseItem item in _items)
                {
                    RibbonTabItem tab = item as RibbonTabItem;
                    if (tab != null && tab.Checked)
                        return tab;
                }
                return null;
            }
        }

        /// <summary>
        /// The quick access toolbar layout: comma-separated names of ButtonItems on the ribbon's
        /// bars (other entries are kept but show nothing). The named buttons are shown before the tabs.
        /// </summary>
        public string QatLayout
        {
            get { return _qatLayout; }
            set
            {
                _qatLayout = value;
                RebuildQat();
            }
        }

        internal void SelectTab(RibbonTabItem selected)
        {
            foreach (BaseItem item in _items)
            {
                RibbonTabItem tab = item as RibbonTabItem;
                if (tab == null)
                    continue;
                tab.SetChecked(tab == selected);
                if (tab.Panel != null)
                    tab.Panel.Visible = tab == selected;
                Button button;
                if (_tabButtons.TryGetValue(tab, out button))
                {
                    button.BackColor = tab == selected ? SystemColors.Window : SystemColors.Control;
                    if (_boldFont == null)
                        _boldFont = new Font(Font, FontStyle.Bold);
                    button.Font = tab == selected ? _boldFont : Font;
                }
            }
            if (selected != null && selected.Panel != null)
                selected.Panel.BringToFront();
        }

        private void OnItemAdded(BaseItem item)
        {
            RibbonTabItem tab = item as RibbonTabItem;
            if (tab == null)
                return;
            tab.Owner = this;
            Button button = new Button();
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.AutoSize = true;
            button.Height = 24;
            button.Text = tab.Text;
            button.Click += delegate { SelectTab(tab); };
            _tabButtons[tab] = button;
            _header.Controls.Add(button);
            tab.ItemChanged += OnTabChanged;
            OnTabChanged(tab, EventArgs.Empty);
        }

        private void OnItemRemoved(BaseItem item, int index)
        {
            RibbonTabItem tab = item as RibbonTabItem;
            if (tab == null)
                return;
            tab.ItemChanged -= OnTabChanged;
            tab.Owner = null;
            _tabButtons[tab].Dispose();
            _tabButtons.Remove(tab);
            if (tab.Panel != null)
                Controls.Remove(tab.Panel);
            if (tab.Checked)
                SelectTab(FirstTab());
        }

        private void OnTabChanged(object sender, EventArgs e)
        {
            RibbonTabItem tab = (RibbonTabItem)sender;
            _tabButtons[tab].Text = tab.Text;
            if (tab.Panel != null && tab.Panel.Parent != this)
            {
                tab.Panel.Dock = DockStyle.Fill;
                Controls.Add(tab.Panel);
                // The header stays last in z-order so it is docked above the panels.
                _header.SendToBack();
            }
            RibbonTabItem selected = SelectedRibbonTabItem ?? FirstTab();
            SelectTab(selected);
        }

        private RibbonTabItem FirstTab()
        {
            foreach (BaseItem item in _items)
            {
                if (item is RibbonTabItem)
                    return (RibbonTabItem)item;
            }
            return null;
        }

        /// <summary>Finds a ButtonItem by name on any bar of any tab.</summary>
        public ButtonItem FindButtonItem(string name)
        {
            foreach (BaseItem item in _items)
            {
                RibbonTabItem tab = item as RibbonTabItem;
                if (tab == null || tab.Panel == null)
                    continue;
                foreach (Control c in tab.Panel.Controls)
                {
                    RibbonBar bar = c as RibbonBar;
                    if (bar == null)
                        continue;
                    foreach (BaseItem barItem in bar.Items)
                    {
                        if (barItem is ButtonItem && barItem.Name == name)
                            return (ButtonItem)barItem;
                    }
                }
            }
            return null;
        }

        private void RebuildQat()
        {
            foreach (Control c in _qatButtons)
                c.Dispose();
            _qatButtons.Clear();
            if (_qatLayout == null)
                return;
            int index = 0;
            foreach (string name in _qatLayout.Split(','))
            {
                ButtonItem item = FindButtonItem(name.Trim());
                if (item == null)
                    continue;
                Button button = item.CreateButton(true);
                _header.Controls.Add(button);
                _header.Controls.SetChildIndex(button, index++);
                _qatButtons.Add(button);
            }
        }
    }

    /// <summary>A splitter that can collapse (hide) its ExpandableControl.</summary>
    public class ExpandableSplitter : Splitter
    {
        private bool _expanded = true;
        private Control _expandableControl;

        public Control ExpandableControl
        {
            get { return _expandableControl; }
            set { _expandableControl = value; Apply(); }
        }

        public bool Expanded
        {
            get { return _expanded; }
            set { _expanded = value; Apply(); }
        }

        private void Apply()
        {
            if (_expandableControl != null)
                _expandableControl.Visible = _expanded;
        }

        /// <summary>A double-click on the splitter collapses or expands its control.</summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            Expanded = !Expanded;
        }

        /// <summary>No drag while collapsed: the splitter would size the neighbour it now touches.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_expanded)
                base.OnMouseDown(e);
        }
    }

    /// <summary>
    /// A panel with a title bar whose button collapses it to that bar (along its docking side).
    /// Width reports the expanded width also while collapsed.
    /// </summary>
    public class ExpandablePanel : Panel
    {
        private const int TitleSize = 26;
        private readonly Panel _title = new Panel();
        private readonly Button _toggle = new Button();
        private readonly Label _titleLabel = new Label();
        private bool _expanded = true;
        private Size _expandedSize;

        public ExpandablePanel()
        {
            _title.Dock = DockStyle.Top;
            _title.Height = TitleSize;
            _toggle.Dock = DockStyle.Right;
            _toggle.Width = TitleSize;
            _toggle.FlatStyle = FlatStyle.Flat;
            _toggle.FlatAppearance.BorderSize = 0;
            _toggle.Click += delegate { Expanded = !Expanded; };
            _titleLabel.Dock = DockStyle.Fill;
            _titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            _title.Controls.Add(_titleLabel);
            _title.Controls.Add(_toggle);
            Controls.Add(_title);
            UpdateToggle();
        }

        public string TitleText
        {
            get { return _titleLabel.Text; }
            set { _titleLabel.Text = value; }
        }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (value == _expanded)
                    return;
                if (!value)
                    _expandedSize = Size;
                _expanded = value;
                bool vertical = Dock == DockStyle.Top || Dock == DockStyle.Bottom;
                if (!value)
                    Size = vertical ? new Size(base.Width, TitleSize) : new Size(TitleSize, Height);
                else
                    Size = vertical ? new Size(base.Width, _expandedSize.Height) : new Size(_expandedSize.Width, base.Height);
                _titleLabel.Visible = value || vertical;
                // Collapsed, only the title bar shows; the content is not squeezed into it.
                foreach (Control c in Controls)
                {
                    if (c != _title)
                        c.Visible = value;
                }
                UpdateToggle();
            }
        }

        public new int Width
        {
            get { return _expanded ? base.Width : _expandedSize.Width; }
            set
            {
                if (_expanded)
                    base.Width = value;
                else
                    _expandedSize.Width = value;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // The title stays last in z-order so it is docked before the content.
            if (e.Control != _title)
                _title.SendToBack();
        }

        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);
            UpdateToggle();
        }

        private void UpdateToggle()
        {
            bool right = Dock == DockStyle.Right;
            _toggle.Text = _expanded ^ right ? "\u00AB" : "\u00BB";
        }
    }
}
