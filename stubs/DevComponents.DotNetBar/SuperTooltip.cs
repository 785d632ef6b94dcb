// Stand-in for DevComponents DotNetBar: SuperTooltip shows a tooltip's body text when the mouse
// rests over a control, after BeforeTooltipDisplay has let it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class SuperTooltipInfo
    {
        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color)
        {
            HeaderText = headerText;
            FooterText = footerText;
            BodyText = bodyText;
            BodyImage = bodyImage;
            FooterImage = footerImage;
            Color = color;
        }

        public string HeaderText { get; set; }
        public string FooterText { get; set; }
        public string BodyText { get; set; }
        public Image BodyImage { get; set; }
        public Image FooterImage { get; set; }
        public eTooltipColor Color { get; set; }
    }

    public class SuperTooltipEventArgs : EventArgs
    {
        public SuperTooltipEventArgs(object source, Point location, SuperTooltipInfo info)
        {
            Source = source;
            Location = location;
            TooltipInfo = info;
        }

        public object Source { get; private set; }
        /// <summary>The mouse position in the target control's client coordinates.</summary>
        public Point Location { get; private set; }
        public SuperTooltipInfo TooltipInfo { get; private set; }
        public bool Cancel { get; set; }
    }

    public delegate void SuperTooltipEventHandler(object sender, SuperTooltipEventArgs e);

    public class SuperTooltip : Component
    {
        private readonly Dictionary<Control, SuperTooltipInfo> _infos = new Dictionary<Control, SuperTooltipInfo>();
        private readonly ToolTip _tip = new ToolTip();
        private readonly Timer _timer = new Timer();
        private Control _hoverControl;
        private Point _hoverPoint;
        private bool _shown;

        public event SuperTooltipEventHandler BeforeTooltipDisplay;

        public SuperTooltip()
        {
            _timer.Interval = 600;
            _timer.Tick += OnTimerTick;
        }

        public string LicenseKey { get; set; }
        /// <summary>
        /// Stored only; DotNetBar sizes its tooltips to at least this.
        /// </summary>
        public Size MinimumTooltipSize { get; set; }

        public void SetSuperTooltip(Control target, SuperTooltipInfo info)
        {
            if (!_infos.ContainsKey(target))
            {
                target.MouseMove += OnMouseMove;
                target.MouseLeave += OnMouseLeave;
                target.MouseDown += OnMouseLeave;
            }
            if (info == null)
            {
                target.MouseMove -= OnMouseMove;
                target.MouseLeave -= OnMouseLeave;
                target.MouseDown -= OnMouseLeave;
                _infos.Remove(target);
            }
            else
            {
                _infos[target] = info;
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Small moves keep a shown tip; a bigger move hides it and starts a new wait.
            if (_shown && sender == _hoverControl && Math.Abs(e.X - _hoverPoint.X) + Math.Abs(e.Y - _hoverPoint.Y) < 6)
                return;
            if (e.Location == _hoverPoint && sender == _hoverControl)
                return;
            HideTip();
            _hoverControl = (Control)sender;
            _hoverPoint = e.Location;
            _timer.Start();
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            HideTip();
            _hoverControl = null;
        }

        private void HideTip()
        {
            _timer.Stop();
            if (_shown && _hoverControl != null && !_hoverControl.IsDisposed)
                _tip.Hide(_hoverControl);
            _shown = false;
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            _timer.Stop();
            Control target = _hoverControl;
            SuperTooltipInfo info;
            if (target == null || target.IsDisposed || !_infos.TryGetValue(target, out info))
                return;
            SuperTooltipEventArgs args = new SuperTooltipEventArgs(target, _hoverPoint, info);
            if (BeforeTooltipDisplay != null)
                BeforeTooltipDisplay(this, args);
            // With no body text nothing shows here, while DotNetBar would still show the header
            // and footer.
            if (args.Cancel || string.IsNullOrEmpty(info.BodyText))
                return;
            _tip.Show(info.BodyText, target, _hoverPoint.X, _hoverPoint.Y + 20);
            _shown = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
                _tip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
