/*
 * A WinForms control that animates by repainting itself on a timer. Start and Stop switch a
 * Windows Forms timer whose Tick only invalidates the control, which requests a repaint.
 * DrawInternal, an override of the rounded base control's drawing step, raises DrawFrame with the
 * graphics, the outline path and whether animation is running, then calls the OnDrawFrame hook.
 * Subclasses can override that hook instead of subscribing. The timer interval is read only in
 * Start, so changing UpdateInterval while animating takes effect after the next Stop and Start.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using AllaRia.Core.Controls;
using AllaRia.Core.Graphix;

namespace AllaRia.Core.Animation {
    [Description("Control that handles animation threading and frames")]
    [DefaultEvent("DrawFrame")]
    public class AnimationControl : RoundedControl {
        #region Delegates
        public class AnimateEventArgs : EventArgs {
            public Graphics Graphics;
            public GraphicsPath Bounds;
            /// <summary>
            /// Carries IsAnimating at draw time; false means the paint did not come from a running
            /// animation, so a handler can redraw the current frame without advancing.
            /// </summary>
            public bool NextFrame;

            public AnimateEventArgs(Graphics g, GraphicsPath bounds, bool nextFrame) {
                Graphics = g;
                Bounds = bounds;
                NextFrame = nextFrame;
            }
        }

        public delegate void DrawFrameEventHandler(
            object sender, AnimateEventArgs args);
        #endregion

        #region Events
        private DrawFrameEventHandler DrawFrameEvent;

        [Description("Fired when a new frame needs to be drawn")]
        public event DrawFrameEventHandler DrawFrame {
            // Synchronized accessors lock the instance so concurrent += and -= calls cannot lose a
            // handler during the read-modify-write of the delegate field.
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                DrawFrameEvent += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                DrawFrameEvent -= value;
            }
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// Milliseconds; the default of 40 gives 25 ticks per second.
        /// </summary>
        private int _updateInterval = 40;
        private System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        private bool _isAnimating;
        private IContainer components;
        #endregion

        #region Properties
        [DefaultValue(40)]
        [Category("Extended")]
        [Description("The time between frame updates (in milliseconds)")]
        public int UpdateInterval {
            get { return _updateInterval; }
            set {
                // Clamped to 1..5000 ms, so 0 becomes 1 and 10000 becomes 5000.
                _updateInterval = Math.Max(1, Math.Min(value, 5000));
            }
        }

        [Browsable(false)]
        [Description("Returns whether or not the control is currently animating")]
        public bool IsAnimating {
            get { return _isAnimating; }
        }

        private bool _disableBackPaint = false;
        [DefaultValue(false)]
        [Description("Allows you disable the default background painting for more performance")]
        public bool DisableBackPaint {
            get { return _disableBackPaint; }
            set { _disableBackPaint = value; ReCalcAll(); }
        }
        #endregion

        public AnimationControl() : base() {
            InitializeComponent();

            // The tick handler is attached once here; Start and Stop only toggle the timer.
            _timer.Tick += new EventHandler(_timer_Tick);
        }

        #region Methods
        protected override void Dispose(bool disposing) {
            // Stopping the timer first means no further Tick can invalidate the control while it
            // is being disposed.
            this.Stop();
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.Name = "AnimationControl";
            OutlineThickness = 0;
            RadiusBottomLeft = 0.0F;
            RadiusBottomRight = 0.0F;
            RadiusTopLeft = 0.0F;
            RadiusTopRight = 0.0F;
        }

        public void Start() {
            // Returning early keeps a repeated Start from reapplying the interval or restarting
            // the timer.
            if(_isAnimating){ return; }

            _isAnimating = true;
            _timer.Interval = this.UpdateInterval;
            _timer.Start();
        }

        public void Stop() {
            if(!_isAnimating) return;

            _timer.Stop();
            _isAnimating = false;
        }

        protected virtual void OnDrawFrame(){
            
        }
        #endregion

        protected override void DrawInternal(Graphics g, RenderHint style, 
            GraphicsPath outline) {
            // With no subscribers the event is skipped, but OnDrawFrame below still runs.
            if(DrawFrameEvent != null){
                DrawFrameEvent(this, new AnimateEventArgs(
                    g, outline, this.IsAnimating));
            }

            OnDrawFrame();
        }

        #region Event Handlers
        private void _timer_Tick(object sender, EventArgs e) {
            // Invalidate only queues a repaint; this timer ticks on the UI thread, so no
            // cross-thread marshalling is needed.
            this.Invalidate();
        }
        #endregion
    }
}
