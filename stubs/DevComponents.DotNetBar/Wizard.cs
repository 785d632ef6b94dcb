// Stand-in for DevComponents DotNetBar: Wizard, a page host with a header and Back/Next/Finish/
// Cancel buttons, and WizardPage.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class WizardPageChangeEventArgs : EventArgs
    {
        public WizardPageChangeEventArgs(WizardPage newPage, WizardPage oldPage, eWizardPageChangeSource pageChangeSource)
        {
            NewPage = newPage;
            OldPage = oldPage;
            PageChangeSource = pageChangeSource;
        }

        public WizardPage NewPage { get; set; }
        public WizardPage OldPage { get; private set; }
        public eWizardPageChangeSource PageChangeSource { get; private set; }
    }

    public class WizardCancelPageChangeEventArgs : WizardPageChangeEventArgs
    {
        public WizardCancelPageChangeEventArgs(WizardPage newPage, WizardPage oldPage, eWizardPageChangeSource pageChangeSource)
            : base(newPage, oldPage, pageChangeSource)
        {
        }

        public bool Cancel { get; set; }
    }

    public delegate void WizardPageChangeEventHandler(object sender, WizardPageChangeEventArgs e);
    public delegate void WizardCancelPageChangeEventHandler(object sender, WizardCancelPageChangeEventArgs e);

    public class WizardPageCollection : Collection<WizardPage>
    {
        private readonly Wizard _owner;

        internal WizardPageCollection(Wizard owner)
        {
            _owner = owner;
        }

        public void AddRange(WizardPage[] pages)
        {
            foreach (WizardPage page in pages)
                Add(page);
        }

        protected override void InsertItem(int index, WizardPage item)
        {
            base.InsertItem(index, item);
            _owner.OnPageAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            WizardPage page = this[index];
            base.RemoveItem(index);
            _owner.OnPageRemoved(page);
        }
    }

    public class WizardPage : Panel
    {
        private eWizardButtonState _back, _backVisible, _next, _nextVisible, _finish, _cancel, _cancelVisible;
        private bool _interiorPage = true;
        private string _pageTitle, _pageDescription;
        private readonly ElementStyle _style = new ElementStyle();

        public event WizardCancelPageChangeEventHandler BeforePageDisplayed;
        public event WizardPageChangeEventHandler AfterPageDisplayed;

        public eWizardButtonState BackButtonEnabled { get { return _back; } set { _back = value; Changed(); } }
        public eWizardButtonState BackButtonVisible { get { return _backVisible; } set { _backVisible = value; Changed(); } }
        public eWizardButtonState NextButtonEnabled { get { return _next; } set { _next = value; Changed(); } }
        public eWizardButtonState NextButtonVisible { get { return _nextVisible; } set { _nextVisible = value; Changed(); } }
        public eWizardButtonState FinishButtonEnabled { get { return _finish; } set { _finish = value; Changed(); } }
        public eWizardButtonState CancelButtonEnabled { get { return _cancel; } set { _cancel = value; Changed(); } }
        public eWizardButtonState CancelButtonVisible { get { return _cancelVisible; } set { _cancelVisible = value; Changed(); } }
        /// <summary>Help is not offered by this stand-in; the values are kept.</summary>
        public eWizardButtonState HelpButtonEnabled { get; set; }
        public eWizardButtonState HelpButtonVisible { get; set; }

        /// <summary>False for a full-size page without the header (welcome or completion style).</summary>
        public bool InteriorPage { get { return _interiorPage; } set { _interiorPage = value; Changed(); } }
        public string PageTitle { get { return _pageTitle; } set { _pageTitle = value; Changed(); } }
        public string PageDescription { get { return _pageDescription; } set { _pageDescription = value; Changed(); } }
        public bool AntiAlias { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        public ElementStyle Style
        {
            get { return _style; }
        }

        private void Changed()
        {
            Wizard wizard = Parent as Wizard;
            if (wizard != null && wizard.SelectedPage == this)
                wizard.RefreshPage();
        }

        internal void RaiseBeforePageDisplayed(WizardCancelPageChangeEventArgs e)
        {
            if (BeforePageDisplayed != null)
                BeforePageDisplayed(this, e);
        }

        internal void RaiseAfterPageDisplayed(WizardPageChangeEventArgs e)
        {
            if (AfterPageDisplayed != null)
                AfterPageDisplayed(this, e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (!_style.BackColor.IsEmpty)
            {
                using (Brush b = new SolidBrush(_style.BackColor))
                    e.Graphics.FillRectangle(b, ClientRectangle);
            }
            if (_style.BackgroundImage != null)
                e.Graphics.DrawImage(_style.BackgroundImage, 0, 0, _style.BackgroundImage.Width, _style.BackgroundImage.Height);
        }
    }

    public class Wizard : Control
    {
        private const int HeaderHeight = 60, FooterHeight = 46;
        private readonly WizardPageCollection _pages;
        private readonly ElementStyle _footerStyle = new ElementStyle(), _headerStyle = new ElementStyle();
        private readonly Button _back, _next, _finish, _cancel;
        private WizardPage _selectedPage;
        private bool _navigating, _pendingNext;

        public event CancelEventHandler FinishButtonClick;
        public event CancelEventHandler CancelButtonClick;
        public event WizardCancelPageChangeEventHandler WizardPageChanging;

        public Wizard()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            _pages = new WizardPageCollection(this);
            _back = AddButton("< &Back", delegate { if (!_navigating) Navigate(-1, eWizardPageChangeSource.BackButton); });
            _next = AddButton("&Next >", delegate { if (!_navigating) Navigate(1, eWizardPageChangeSource.NextButton); });
            _finish = AddButton("&Finish", delegate { if (!_navigating) RaiseCancelable(FinishButtonClick); });
            _cancel = AddButton("Cancel", delegate { if (!_navigating) RaiseCancelable(CancelButtonClick); });
        }

        #region Properties
        public WizardPageCollection WizardPages
        {
            get { return _pages; }
        }

        public WizardPage SelectedPage
        {
            get { return _selectedPage; }
            set { if (value == null || _pages.Contains(value)) ShowPage(value); }
        }

        public int FinishButtonTabIndex
        {
            get { return _finish.TabIndex; }
            set { _finish.TabIndex = value; }
        }

        public ElementStyle FooterStyle { get { return _footerStyle; } }
        public ElementStyle HeaderStyle { get { return _headerStyle; } }
        public Image HeaderImage { get; set; }
        public Size HeaderImageSize { get; set; }
        public string LicenseKey { get; set; }
        #endregion

        #region Navigation
        /// <summary>Moves to the next page as if the Next button had been pressed.</summary>
        public void NavigateNext()
        {
            if (_navigating)
            {
                // Called while a page change is under way: run once that change is complete.
                _pendingNext = true;
                return;
            }
            Navigate(1, eWizardPageChangeSource.NextButton);
        }

        private void Navigate(int step, eWizardPageChangeSource source)
        {
            int index = _pages.IndexOf(_selectedPage) + step;
            if (index < 0 || index >= _pages.Count)
                return;
            WizardPage oldPage = _selectedPage;
            WizardCancelPageChangeEventArgs e = new WizardCancelPageChangeEventArgs(_pages[index], oldPage, source);
            bool shownPage = false;
            _navigating = true;
            try
            {
                if (WizardPageChanging != null)
                    WizardPageChanging(this, e);
                // A BeforePageDisplayed handler may send the wizard on to yet another page.
                WizardPage shown = null;
                for (int guard = 0; !e.Cancel && e.NewPage != null && e.NewPage != shown && guard < _pages.Count; guard++)
                {
                    shown = e.NewPage;
                    shown.RaiseBeforePageDisplayed(e);
                }
                if (!e.Cancel && e.NewPage != null && _pages.Contains(e.NewPage))
                {
                    ShowPage(e.NewPage);
                    shownPage = true;
                }
            }
            finally
            {
                _navigating = false;
            }
            if (shownPage)
                e.NewPage.RaiseAfterPageDisplayed(new WizardPageChangeEventArgs(e.NewPage, oldPage, source));
            if (_pendingNext && !_navigating)
            {
                _pendingNext = false;
                NavigateNext();
            }
        }

        private void ShowPage(WizardPage page)
        {
            _selectedPage = page;
            foreach (WizardPage p in _pages)
                p.Visible = p == page;
            RefreshPage();
        }

        private void RaiseCancelable(CancelEventHandler handler)
        {
            if (handler != null)
                handler(this, new CancelEventArgs());
        }
        #endregion

        #region Layout and buttons
        internal void OnPageAdded(WizardPage page)
        {
            page.Visible = _selectedPage == null;
            Controls.Add(page);
            if (_selectedPage == null)
                ShowPage(page);
            else
                RefreshPage();
        }

        internal void OnPageRemoved(WizardPage page)
        {
            Controls.Remove(page);
            if (page == _selectedPage)
                ShowPage(_pages.Count > 0 ? _pages[0] : null);
        }

        private Button AddButton(string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Size = new Size(75, 23);
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        private static bool Resolve(eWizardButtonState state, bool defaultValue)
        {
            return state == eWizardButtonState.Default ? defaultValue : state == eWizardButtonState.True;
        }

        /// <summary>Applies the selected page's button states and header text.</summary>
        internal void RefreshPage()
        {
            WizardPage p = _selectedPage;
            int index = _pages.IndexOf(p), last = _pages.Count - 1;
            _back.Enabled = p != null && Resolve(p.BackButtonEnabled, index > 0);
            _back.Visible = p == null || Resolve(p.BackButtonVisible, true);
            _next.Enabled = p != null && Resolve(p.NextButtonEnabled, index < last);
            _next.Visible = p == null || Resolve(p.NextButtonVisible, true);
            _finish.Enabled = p != null && Resolve(p.FinishButtonEnabled, index == last);
            _cancel.Enabled = p == null || Resolve(p.CancelButtonEnabled, true);
            _cancel.Visible = p == null || Resolve(p.CancelButtonVisible, true);
            PerformLayout();
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            Size size = ClientSize;
            foreach (WizardPage page in _pages)
            {
                page.Bounds = page.InteriorPage
                    ? new Rectangle(7, HeaderHeight + 12, size.Width - 14, size.Height - HeaderHeight - FooterHeight - 24)
                    : new Rectangle(0, 0, size.Width, size.Height - FooterHeight);
            }
            if (_cancel == null)
                return;
            int x = size.Width - 8, y = size.Height - FooterHeight + (FooterHeight - 23) / 2;
            WizardPage p = _selectedPage;
            foreach (Button b in new Button[] { _cancel, _finish, _next, _back })
            {
                // Visible reads false until the form is shown, so the page's states decide
                if (p != null && (b == _back && !Resolve(p.BackButtonVisible, true)
                    || b == _next && !Resolve(p.NextButtonVisible, true)
                    || b == _cancel && !Resolve(p.CancelButtonVisible, true)))
                    continue;
                x -= b.Width;
                b.Location = new Point(x, y);
                x -= b == _finish ? 12 : b == _cancel ? 8 : 0;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int footerTop = ClientSize.Height - FooterHeight;
            using (Brush b = new SolidBrush(_footerStyle.BackColor.IsEmpty ? SystemColors.Control : _footerStyle.BackColor))
                g.FillRectangle(b, 0, footerTop, ClientSize.Width, FooterHeight);
            ControlPaint.DrawBorder3D(g, 0, footerTop, ClientSize.Width, 2, Border3DStyle.Etched, Border3DSide.Top);
            if (_selectedPage == null || !_selectedPage.InteriorPage)
                return;
            using (Brush b = new SolidBrush(_headerStyle.BackColor.IsEmpty ? SystemColors.Window : _headerStyle.BackColor))
                g.FillRectangle(b, 0, 0, ClientSize.Width, HeaderHeight);
            ControlPaint.DrawBorder3D(g, 0, HeaderHeight - 2, ClientSize.Width, 2, Border3DStyle.Etched, Border3DSide.Bottom);
            Size imageSize = HeaderImageSize.IsEmpty ? new Size(48, 48) : HeaderImageSize;
            int textRight = ClientSize.Width - 12;
            if (HeaderImage != null)
            {
                textRight -= imageSize.Width + 8;
                g.DrawImage(HeaderImage, new Rectangle(textRight + 8, (HeaderHeight - imageSize.Height) / 2, imageSize.Width, imageSize.Height));
            }
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(g, _selectedPage.PageTitle ?? string.Empty, bold, new Rectangle(12, 6, textRight - 12, 18),
                    ForeColor, TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            TextRenderer.DrawText(g, _selectedPage.PageDescription ?? string.Empty, Font, new Rectangle(24, 24, textRight - 24, HeaderHeight - 28),
                ForeColor, TextFormatFlags.Left | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
        #endregion
    }
}
