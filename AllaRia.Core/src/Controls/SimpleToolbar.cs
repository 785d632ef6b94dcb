/*
 * Hosts an image popup inside a user control and turns clicks on its image panels into toolbar
 * button presses. The constructor takes an image list and an ArrayList of SimpleToolbarButton
 * objects. It then builds a nested ToolBarPopup that reads both back through the toolbar, sizes it
 * to the client area and sizes the control from the image count. A click on panel i is treated as
 * button i: ButtonPressed subscribers are notified first, then that button's OnPress runs.
 * Resizing keeps the popup matching the client area.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace AllaRia.Core.Controls
{
    public class SimpleToolbar : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Holds SimpleToolbarButton items whose list position must match image position, because
        /// clicks and enablement both look buttons up by panel index.
        /// </summary>
        protected ArrayList m_oButtons;
        public ArrayList Buttons
        {
            get { return m_oButtons; }
            set { m_oButtons = value; }
        }

        /// <summary>
        /// Popup variant hosted inside its owning toolbar rather than as a separate window. It
        /// takes tooltip texts as image names and asks the toolbar's buttons whether each panel is
        /// enabled.
        /// </summary>
        protected class ToolBarPopup : ImagePopup
        {
            protected SimpleToolbar m_oToolBar;
            public SimpleToolbar ToolBar
            {
                get { return m_oToolBar; }
                set { m_oToolBar = value; }
            }
            public ToolBarPopup(SimpleToolbar p_oToolBar, int nNumColumns)
            {
                ToolBar = p_oToolBar;
                Behaviour = ImagePopup.Behaviours.ToolBar;
                this.TopMost = false;
                this.TopLevel = false;
                this.Location = new Point(0, 0);
                // Names are built in Buttons order, so the i-th tooltip text pairs with the i-th
                // image; with no buttons, ImageNames is left untouched.
                if (ToolBar.Buttons.Count > 0)
                {
                    string[] asButtonNames = new string[ToolBar.Buttons.Count];
                    for (int i = 0; i < ToolBar.Buttons.Count; i++)
                    {
                        SimpleToolbarButton tb = (SimpleToolbarButton)ToolBar.Buttons[i];
                        asButtonNames[i] = tb.ToolTipText;
                    }
                    this.ImageNames = asButtonNames;
                }
                // The column count comes from the toolbar constructor (5 there), and each panel is
                // requested at 23 by 22 pixels.
                this.InitPanels(0, 0, ToolBar.Images, nNumColumns, new Size(23, 22));
            }
            protected override void BuildImages()
            {
                base.BuildImages();
            }
            protected override bool IsEnabled(System.Windows.Forms.Panel p_oPanel)
            {
                // The panel's Tag is taken as a button index: a Tag that is not an int throws
                // here, and an index past Buttons.Count throws from the ArrayList.
                int nSelectedIndex = (int)p_oPanel.Tag;
                SimpleToolbarButton tb = (SimpleToolbarButton)ToolBar.Buttons[nSelectedIndex];
                return tb != null && tb.Enabled;
            }
        }

        private ToolBarPopup m_ipImages;

        public class ToolBarEventArgs : EventArgs
        {
            public SimpleToolbarButton Button;
            public ToolBarEventArgs(SimpleToolbarButton p_oButton)
            {
                Button = p_oButton;
            }
        }

        public delegate void ButtonEventHandler(SimpleToolbar toolbar, SimpleToolbar.ToolBarEventArgs args);

        /// <summary>
        /// Backing delegate for ButtonPressed; the add and remove accessors are Synchronized, so
        /// they lock on this instance.
        /// </summary>
        private ButtonEventHandler m_eToolBarButtonClicked = null;

        public event ButtonEventHandler ButtonPressed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_eToolBarButtonClicked += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_eToolBarButtonClicked -= value; }
        }

        private ImageList ilToolBarImages;
        public ImageList Images
        {
            get { return ilToolBarImages; }
            set
            {
                ilToolBarImages = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Images and buttons are stored before the popup is created because the ToolBarPopup
        /// constructor reads ToolBar.Buttons and ToolBar.Images.
        /// </summary>
        public SimpleToolbar(ImageList p_ilButtonImages, ArrayList p_slButtons, bool p_bSizedToFloat)
        {
            ilToolBarImages = p_ilButtonImages;
            this.Buttons = p_slButtons;
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_ipImages = new ToolBarPopup(this, 5);
            // A border of 2 is set only in the docked case; when sized to float, the popup keeps
            // its own border value.
            if (!p_bSizedToFloat)
                m_ipImages.Border = 2;
            m_ipImages.Size = this.ClientSize;
            m_ipImages.Show();
            this.Controls.Add(m_ipImages);
            m_ipImages.ImageClick += new ImagePopup.ImagePopupEventHandler(m_ipImages_ImageClick);

            // Width is three borders, plus panel width and spacing per image, plus 5; e.g. with
            // Border 2 and 4 images it is 6 + 4 × (PanelSize.Width + Spacing) + 5. The floating
            // height uses three borders plus 5, the docked height only two borders.
            if (p_bSizedToFloat)
                this.ClientSize = new System.Drawing.Size(3 * m_ipImages.Border + p_ilButtonImages.Images.Count * (m_ipImages.PanelSize.Width + m_ipImages.Spacing) + 5, m_ipImages.PanelSize.Height + 3 * m_ipImages.Border + 5);
            else
                this.ClientSize = new System.Drawing.Size(3 * m_ipImages.Border + p_ilButtonImages.Images.Count * (m_ipImages.PanelSize.Width + m_ipImages.Spacing) + 5, m_ipImages.PanelSize.Height + 2 * m_ipImages.Border);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void SimpleToolbar_Resize(object sender, System.EventArgs e)
        {
            // Resize can fire before the popup is created, so the guard skips the size sync until
            // then.
            if (m_ipImages != null)
                m_ipImages.Size = this.ClientSize;
            this.Invalidate();
        }

        private void m_ipImages_ImageClick(object sender, ImagePopup.ImagePopupEventArgs e)
        {
            // SelectedImage is used directly as the button index; listeners receive the event
            // before the button's own OnPress runs.
            SimpleToolbarButton tb = (SimpleToolbarButton)this.Buttons[e.SelectedImage];
            if (m_eToolBarButtonClicked != null)
                m_eToolBarButtonClicked(this, new ToolBarEventArgs(tb));
            if (tb != null)
                tb.OnPress();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Name = "SimpleToolbar";
            this.Resize += new System.EventHandler(this.SimpleToolbar_Resize);

        }
        #endregion


    }
}
