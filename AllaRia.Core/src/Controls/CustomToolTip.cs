using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using AllaRia.Core.AppServices;


namespace AllaRia.Core.Controls
{
    /// <summary>
    /// Extends the tooltip class so that it can display nicer tool tips.
    /// </summary>
    public class CustomToolTip : ToolTip
    {

        #region Fields
        /// <summary>
        /// Specifies how the image is aligned
        /// </summary>
        [Description("How to align the image")]
        [Category("Misc")]
        public ItemImageAlign ImageAlignment
        {
            get { return _imageAlign; }
            set { _imageAlign = value; }
        }
        ItemImageAlign _imageAlign = ItemImageAlign.Middle;

        object _data;

        // Data given to each control through SetCustomToolTip, looked up when its tip pops up.
        Dictionary<Control, object> _controlData = new Dictionary<Control, object>();

        public object TipData
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// Margin used to modify the space taken up by the contents
        /// </summary>
        [Category("Misc")]
        [Description("Margin used to modify the space taken up by the contents")]
        public Padding Margin
        {
            get { return _margin; }
            set { _margin = value; }
        }
        Padding _margin = new Padding(3);

        /// <summary>
        /// Margin used to modify the space taken up by the image
        /// </summary>
        [Category("Misc")]
        [Description("Margin used to modify the space taken up by the image")]
        public Padding MarginImage
        {
            get { return _imageMargin; }
            set { _imageMargin = value; }
        }
        Padding _imageMargin;

        /// <summary>
        /// Margin used to modify the space taken up by the title area
        /// </summary>
        [Category("Misc")]
        [Description("Margin used to modify the space taken up by the title area")]
        public Padding MarginTitle
        {
            get { return _titleMargin; }
            set { _titleMargin = value; }
        }
        Padding _titleMargin;

        /// <summary>
        /// Margin used to modify the space taken up by the description area
        /// </summary>
        [Category("Misc")]
        [Description("Margin used to modify the space taken up by the description area")]
        public Padding MarginDescription
        {
            get { return _descMargin; }
            set { _descMargin = value; }
        }
        Padding _descMargin;

        /// <summary>
        /// Maximum width of the tooltip
        /// </summary>
        [Category("Misc")]
        [Description("Maximum width of the tooltip")]
        public int MaximumWidth
        {
            get { return _maxWidth; }
            set { _maxWidth = value; }
        }
        int _maxWidth = 200;
        #endregion

        #region Construction
        public CustomToolTip()
            : base()
        {
            // Owner drawing must be on, or the Draw handler below never runs and the default
            // system tip is shown instead.
            OwnerDraw = true;
            Popup += new PopupEventHandler(CustomToolTip_Popup);
            Draw += new DrawToolTipEventHandler(CustomToolTip_Draw);
        }
        #endregion

        #region Overrides / methods called by base class

        /// <summary>
        /// Sets tool tip on the specified component/control. 
        /// Use this method instead of the usual SetToolTip method.
        /// </summary>
        public void SetCustomToolTip(Control ctrl, object data)
        {
            TipData = data;
            _controlData[ctrl] = data;
            // TipData is set first because OnGenerateTip reads it; for an INamedObject this also
            // sets ToolTipTitle as a side effect, so the title follows the last control given a
            // tip.
            SetToolTip(ctrl, OnGenerateTip());
        }

        /// <summary>
        /// Defaults to calling TipData.ToString, but can be overriden to provide alternative behaviors
        /// </summary>
        public virtual string OnGenerateTip()
        {
            // The returned string is what the base class shows when DrawText is used, so it must
            // never be null; an absent TipData yields an empty string.
            if (TipData is INamedObject)
            {
                INamedObject data = TipData as INamedObject;
                this.ToolTipTitle = data.Name;
                return data.Description;
            }
            else if (TipData != null)
                return TipData.ToString();
            else
                return "";
        }

        /// <summary>
        /// Only INamedObject tips are resized here; any other data keeps the size the base class
        /// measured for the plain text.
        /// </summary>
        void CustomToolTip_Popup(object sender, PopupEventArgs e)
        {
            /*
             *  Size something reasonably sensible and then check if we are about to exceed the graphics 
             *  boundary. Resize accordingly if we do.
             */

            object ctrlData;
            if (e.AssociatedControl != null && _controlData.TryGetValue(e.AssociatedControl, out ctrlData))
                TipData = ctrlData;

            if (this.TipData is INamedObject)
            {
                INamedObject obj = this.TipData as INamedObject;
                IntPtr hWnd = e.AssociatedWindow.Handle;

                // Lovely bit of P/Invoke, seems to be the quickest way to get the desired hDC
                IntPtr hDC = User32.GetWindowDC(hWnd);

                // This instance is replaced by the result of CalcTipLayout below, so its own
                // values are never read.
                TipLayout layout = new TipLayout();

                // Construct a GDI+ Graphics instance by passing in the hDC
                Graphics gr = Graphics.FromHdc(hDC);

                // Create a bold version of the associated control's Font
                using (Font titleFont = new Font(e.AssociatedControl.Font, FontStyle.Bold))
                    layout = CalcTipLayout(gr,
                                            new Rectangle(0, 0, this.MaximumWidth, 200),
                                            titleFont,
                                            e.AssociatedControl.Font,
                                            obj.Name,
                                            obj.Description,
                                            obj.Image);

                // The window DC from GetWindowDC has to be handed back with ReleaseDC for the same
                // window, or a device context is leaked on every popup.
                User32.ReleaseDC(e.AssociatedWindow.Handle, hDC);

                // The width is taken from the right edge of whichever text block reaches further,
                // plus its right margin. Example: title right 150 with margin 2 and description
                // right 170 with margin 4 gives 174, which is then capped at MaximumWidth.
                int desiredWidth = Math.Max(layout.TitleBounds.Right + this.MarginTitle.Right,
                                            layout.DescriptionBounds.Right + this.MarginDescription.Right);

                // The height comes from the lower of the two text blocks plus its bottom margin.
                // The image bounds are not included, so a tall image with short text is sized only
                // by the text.
                e.ToolTipSize = new Size(Math.Min(this.MaximumWidth, desiredWidth),
                                            Math.Max(layout.TitleBounds.Bottom + this.MarginTitle.Bottom,
                                                     layout.DescriptionBounds.Bottom + this.MarginDescription.Bottom));
            }
        }


        void CustomToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            // The gradient is filled before the border and content are drawn, so those sit on top
            // of it.
            using (Brush backgroundBrush = new LinearGradientBrush(e.Bounds,
                                                            Color.FromArgb(253, 253, 254),
                                                            Color.FromArgb(230, 230, 241),
                                                            LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
            }


            e.DrawBorder();

            if (TipData is INamedObject)
            {
                INamedObject info = TipData as INamedObject;

                // Without an image, the base class text drawing is used even for INamedObject
                // data, relying on the title and text set in OnGenerateTip.
                if (info.Image != null)
                    DrawTip(e, info.Name, info.Description, info.Image);
                else
                    e.DrawText();

            }
            else
                e.DrawText();

        }

        /// <summary>
        /// Layout is recalculated here against the final tip bounds, so positions may differ
        /// slightly from the estimate made in the Popup handler.
        /// </summary>
        protected virtual void DrawTip(DrawToolTipEventArgs e, string title, string description, Image img)
        {
            Graphics gr = e.Graphics;

            // Create a bold version of the associated control's Font
            using (Font titleFont = new Font(e.AssociatedControl.Font, FontStyle.Bold))
            using (Font descFont = new Font(e.AssociatedControl.Font, FontStyle.Regular))
            {
                // calc layout with new client size!
                TipLayout tipLayout = CalcTipLayout(e.Graphics,
                                                    e.Bounds,
                                                    titleFont,
                                                    descFont,
                                                    title,
                                                    description,
                                                    img);
                if (img != null)
                {
                    // Only the location is used, so the image is drawn at its natural size and is
                    // never scaled to its bounds.
                    gr.DrawImage(img, tipLayout.ImageBounds.Location);
                }
                if (title != null)
                    gr.DrawString(title, titleFont, new SolidBrush(this.ForeColor), tipLayout.TitleBounds);
                if (description != null)
                    gr.DrawString(description, descFont, new SolidBrush(this.ForeColor), tipLayout.DescriptionBounds);
            }
        }

        /// <summary>
        /// Specifies how the image should be aligned inside the tooltip
        /// </summary>
        [Description("Image alignment types")]
        public enum ItemImageAlign
        {
            /// <summary>
            /// Align image to the top left corner of the tooltip
            /// </summary>
            Top = 0,
            /// <summary>
            /// Align image to the middle left
            /// </summary>
            Middle,
            /// <summary>
            /// Align image to the bottom left
            /// </summary>
            Bottom
        }

        /// <summary>
        /// Specifies the layout anchor points and size of the text and images
        /// </summary>
        public class TipLayout
        {
            public Rectangle ImageBounds = new Rectangle();
            public Rectangle TitleBounds = new Rectangle();
            public Rectangle DescriptionBounds = new Rectangle();
        }

        /// <summary>
        /// Calculates the anchor points (in graphic coordinates of the tip window)
        /// and size of the text and images
        /// </summary>
        protected virtual TipLayout CalcTipLayout(Graphics g, Rectangle roughBounds, Font titleFont, Font descFont, string title, string description, Image img)
        {
            //  An int used to modify overly zealous behavior on the part of GDI+'s string measuring
            // (It fails to recognize that the last char in a string has no preceding whitespace)
            int fudgeFactor = 5;

            // A text block that is skipped because its string is null keeps an empty rectangle at
            // the origin; the code after this relies on that, for example when it reads
            // TitleBounds.Bottom as 0.
            TipLayout layout = new TipLayout();

            // start layout
            Rectangle usableBounds = Shrink(roughBounds, this.Margin);

            // Reserver image area
            Point imgAnchor = new Point(usableBounds.Left + this.MarginImage.Left,
                                        usableBounds.Top + this.MarginImage.Top);

            // This first image rectangle includes the right and bottom image margins, so the text
            // starts past the margin. The rectangle is replaced at the end with the bare image
            // size.
            if (img != null)
                layout.ImageBounds = new Rectangle(imgAnchor.X,
                                                    imgAnchor.Y,
                                                    img.Width + this.MarginImage.Right,
                                                    img.Height + this.MarginImage.Bottom);

            // Set start position
            Point anchor = new Point(usableBounds.Top, usableBounds.Left);
            // Calculate width to use by taking remaining width and removing margins and any part used by image
            int width = usableBounds.Right - layout.ImageBounds.Right
                                            - Math.Max(this.MarginTitle.Left, this.MarginDescription.Left)
                                            - Math.Max(this.MarginTitle.Right, this.MarginDescription.Right);
            // Determie height title and description will use given width
            SizeF size;

            int titleHeight, descHeight;
            if (title != null)
            {
                size = g.MeasureString(title, titleFont, width);
                // One pixel is added because truncating the measured float height could otherwise
                // cut off the last line of text.
                titleHeight = 1 + (int)size.Height;
                int start = (img != null) ? layout.ImageBounds.Right : usableBounds.Left;
                // Text starts after the image when there is one, so title and description sit in a
                // column to its right.
                anchor = new Point(start + this.MarginTitle.Left,
                                                usableBounds.Top + this.MarginTitle.Top);
                // use moderate width (and add some fudge factor)
                layout.TitleBounds = new Rectangle(anchor.X,
                                                    anchor.Y,
                                                    fudgeFactor + Math.Min(usableBounds.Right - anchor.X,
                                                                            (int)(size.Width + 1.0f))
                                                        - this.MarginTitle.Horizontal,
                                                    titleHeight + this.MarginTitle.Bottom);
            }

            SizeF descSize;
            int desiredDescHeight;
            Point descPoint;
            if (description != null)
            {
                descSize = g.MeasureString(description, descFont, width);
                desiredDescHeight = 1 + (int)descSize.Height;
                // The description uses the title's X, so both line up. With no title, anchor keeps
                // its initial value, built with Top and Left swapped, and TitleBounds.Bottom is 0.
                descPoint = new Point(anchor.X, layout.TitleBounds.Bottom + this.MarginDescription.Top);
                layout.DescriptionBounds = new Rectangle(descPoint.X,
                                                    descPoint.Y,
                                                    fudgeFactor + Math.Min(usableBounds.Right - descPoint.X,
                                                                            (int)(descSize.Width + 1.0f))
                                                        - this.MarginDescription.Horizontal,
                                                    desiredDescHeight + this.MarginDescription.Bottom);
            }

            // Is there an image?
            // If so, we want to try and position it according to its alignment choice
            int combHeight, imgStart;
            if (img != null)
            {
                combHeight = Math.Max(layout.TitleBounds.Bottom,
                    layout.DescriptionBounds.Bottom);
                // The middle alignment centres the image within the usable height, which is the
                // roughBounds height reduced by the Margin.
                imgStart = (usableBounds.Height - img.Height) / 2;
                switch (this.ImageAlignment)
                {
                    case ItemImageAlign.Top:
                        imgStart = 0;
                        break;
                    case ItemImageAlign.Bottom:
                        // The bottom alignment lines up the image's bottom with the lower edge of
                        // the text blocks. This result can be negative when the text is shorter
                        // than the image.
                        imgStart = combHeight - img.Height - this.MarginImage.Bottom - imgAnchor.Y;
                        break;
                    default:
                        break;
                }
                layout.ImageBounds = new Rectangle(imgAnchor.X, imgAnchor.Y + imgStart,
                    img.Width, img.Height);
            }

            return layout;
        }

        /// <summary>
        /// Utility method that shrinks a rectangle by removing the margins from its boundaries
        /// </summary>
        protected Rectangle Shrink(Rectangle rect, Padding padding)
        {
            // The padding argument is not used; the result is always shrunk by this.Margin.
            return new Rectangle(rect.Left + this.Margin.Left,
                                    rect.Top + this.Margin.Top,
                                    rect.Width - this.Margin.Horizontal,
                                    rect.Height - this.Margin.Vertical);
        }
        #endregion
    }
}
