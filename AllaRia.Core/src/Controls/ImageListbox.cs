using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace AllaRia.Core.Controls
{
	/// <summary>
	/// A listbox that allows a single image to be shown for each item
	/// </summary>
	public class ImageListbox : ListBox
	{
		/// <summary>
		/// Image alignment types
		/// </summary>
		[Description("Image alignment types")]
		public enum ItemImageAlign {
			/// <summary>
			/// Aligns the image to the top
			/// </summary>
			Top,
			/// <summary>
			/// Aligns the image in the middle
			/// </summary>
			Middle,
			/// <summary>
			/// Aligns the image to the bottom
			/// </summary>
			Bottom,
			/// <summary>
			/// Aligns the image in the middle of the title
			/// </summary>
			MiddleTitle
		};

		private IContainer components;
		private ItemImageAlign _imageAlign = ItemImageAlign.MiddleTitle;
		private ImageList _imglist;
		private Font _descriptionFont;
		private string _titleSeparator = "\r\n";
		private Padding _imageMargin;
		private Padding _textMargin;
		private Size _titleOffset = new Size(0, 0);
		private Size _descOffset = new Size(0, 0);
		private Size _imageOffset = new Size(0, 0);

		/// <summary>
		/// Creates a new instance of the ImageListbox class
		/// </summary>
		public ImageListbox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		void InitializeComponent ()
		{
			this.SuspendLayout ();
			
			//
			// ImageListbox
			//
			this.DrawMode = DrawMode.OwnerDrawVariable;
			this.Size = new System.Drawing.Size (120, 95);
			this.DrawItem += new DrawItemEventHandler (ImageListbox_DrawItem);
			this.MeasureItem += new MeasureItemEventHandler (ImageListbox_MeasureItem);
			
			this.ResumeLayout (false);
		}

		/// <summary>
		/// Gets or sets the image alignment
		/// </summary>
		[Category("Misc"), Description("How to align the image")]
		public ItemImageAlign ImageAlignment
		{
			get { return _imageAlign; }
			set {
				_imageAlign = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the image list
		/// </summary>
		[Category("Misc"), Description("Holds the images to use for each item, for non INamedObject-based items")]
		public ImageList Images
		{
			get { return _imglist; }
			set {
				_imglist = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the title separator
		/// </summary>
		[Category("Misc"), Description("The separator used between title and description, for non INamedOjbect-based items")]
		public string TitleSeparator
		{
			get { return _titleSeparator; }
			set {
				_titleSeparator = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the font to use for the description
		/// </summary>
		[Category("Misc"), Description("Font used to display the description text")]
		public Font DescriptionFont
		{
			get {
				if (_descriptionFont == null)
					_descriptionFont = new Font(this.Font, FontStyle.Italic);
				return _descriptionFont;
			}
			set {
				_descriptionFont = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the margin for the image area
		/// </summary>
		[Category("Misc"), Description("Margin used to modify the space taken up by the image")]
		public Padding ImageMargin
		{
			get { return _imageMargin; }
			set {
				_imageMargin = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the margin for the text area
		/// </summary>
		[Category("Misc"), Description("Margin used to modify the space taken up by the text area")]
		public Padding TextMargin
		{
			get { return _textMargin; }
			set {
				_textMargin = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets an offset for the title
		/// </summary>
		[Category("Misc"), Description("Optional offset added to the title location")]
		public Size OffsetTitle {
			get { return _titleOffset; }
			set { _titleOffset = value; }
		}

		/// <summary>
		/// Gets or sets an offset for the description
		/// </summary>
		[Category("Misc"), Description("Optional offset added to the description location")]
		public Size OffsetDescription {
			get { return _descOffset; }
			set { _descOffset = value; }
		}

		/// <summary>
		/// Gets or sets an offset for the image
		/// </summary>
		[Category("Misc"), Description("Optional offset added to the image location")]
		public Size OffsetImage {
			get { return _imageOffset; }
			set { _imageOffset = value; }
		}

		void ImageListbox_DrawItem (object sender, DrawItemEventArgs e)
		{
			Rectangle rect = e.Bounds;
			float x = rect.Left;

			// Draw the background
			e.DrawBackground ();
			e.DrawFocusRectangle ();

			// Painting the background and focus rectangle before this check keeps an empty list,
			// or a repaint with index -1, drawn in the normal colours with no text.
			if (this.Items.Count == 0 || e.Index < 0)	return;

			// get the color
			Color color = e.ForeColor;
			if (!this.Enabled)
				color = SystemColors.Control;

			// get the item descriptors
			string name = "";
			string title = "";
			string desc = "";
			Image img = null;
			// INamedObject items supply title, description and image directly. Any other item's
			// ToString() is split on TitleSeparator, so with the default "\r\n" the text
			// "Open\r\nOpens a file" gives title "Open" and description "Opens a file".
			if (this.Items [e.Index] is INamedObject) {
				INamedObject item = (INamedObject) this.Items [e.Index];
				name = item.DisplayName;
				// Substitute a visible placeholder built from the item's type name and index, so
				// an empty name is never drawn as a blank row.
				if (String.IsNullOrEmpty (name))
					name = String.Format ("({0}{1})", this.Items [e.Index].GetType ().Name, e.Index);
				desc = item.Description;
				title = name;
				img = item.Image;
			} else {
				name = this.Items [e.Index].ToString ();
				if (String.IsNullOrEmpty (name))
					name = String.Format ("({0}{1})", this.Items [e.Index].GetType ().Name, e.Index);
				title = this.GetTitleText (name);
				desc = this.GetDescriptionText (name);
			}
			// When an item has no image of its own, the first image in Images is shared by every
			// such item.
			if (img == null & this.Images != null && this.Images.Images.Count > 0)
				img = this.Images.Images [0];

			// Get the heights
			int titleheight = GetTitleHeight (e.Graphics, title);
			// These sizes include ImageMargin, so text placement below starts after the image plus
			// its left and right margins.
			int imageheight = img == null ? 0 : img.Height + this.ImageMargin.Top + this.ImageMargin.Bottom;
			int imagewidth = img == null ? 0 : img.Width + this.ImageMargin.Left + this.ImageMargin.Right;

			// Draw the image
			if (img != null) {
				PointF pt;
				// Middle is the default; this is also what any alignment not handled by the switch
				// ends up with.
				int imgy = (rect.Height - imageheight) / 2;
				// for the alignment, we will center on the first title
				switch (this.ImageAlignment) {
				case ItemImageAlign.Top: imgy = 0; break;
				case ItemImageAlign.Bottom: imgy = rect.Height - imageheight; break;
				// MiddleTitle centres on the first title line only, not on the whole row. For a
				// 16px image with a 14px title, imgy = (14 - 16) / 2 = -1, which starts the image
				// one pixel above the row top.
				case ItemImageAlign.MiddleTitle: imgy = (titleheight - imageheight) / 2; break;
				}
				pt = new PointF (x + this.ImageMargin.Left + OffsetImage.Width, rect.Top + imgy + this.ImageMargin.Top + OffsetImage.Height);
				if (this.Enabled)
					e.Graphics.DrawImage (img, pt);
				else
					ControlPaint.DrawImageDisabled (e.Graphics, img, (int)pt.X, (int)pt.Y, SystemColors.Control);
			}
			// The text rectangles start to the right of the image area; with no image, imagewidth
			// is 0 and text starts at the row's left edge.
			x += imagewidth;

			// Draw the title and the description, if any
			RectangleF trect = new RectangleF (x + TextMargin.Left + OffsetTitle.Width, rect.Top + TextMargin.Top + OffsetTitle.Height, 
				rect.Width - TextMargin.Left - TextMargin.Right, rect.Height - TextMargin.Top - TextMargin.Bottom);
			// The description sits directly below the title, and its height is reduced by
			// titleheight so it stays inside the row.
			RectangleF drect = new RectangleF (x  + TextMargin.Left + OffsetDescription.Width, rect.Top + TextMargin.Top + titleheight + OffsetDescription.Height,
				rect.Width - TextMargin.Left - TextMargin.Right, rect.Height - TextMargin.Top - TextMargin.Bottom - titleheight);
			// A null description means the text had no separator (or the INamedObject had none),
			// so only the name is drawn, and it may wrap because no NoWrap format is used.
			if (desc != null) {
				StringFormat fmt = new StringFormat ();
				fmt.FormatFlags = StringFormatFlags.NoWrap;
				// use our color now
				e.Graphics.DrawString (title, this.Font, new SolidBrush (color), trect, fmt);
				e.Graphics.DrawString (desc, this.DescriptionFont, new SolidBrush (color), drect, fmt);
			} else
				e.Graphics.DrawString (name, this.Font, new SolidBrush (color), trect);
		}

		void ImageListbox_MeasureItem (object sender, MeasureItemEventArgs e)
		{
			// MeasureItem is raised only because DrawMode is OwnerDrawVariable; the row height
			// found here decides the bounds later passed to DrawItem.
			if (this.Items.Count == 0 || e.Index < 0)	return;

			// get the item descriptors
			string name, title, desc;
			Image img = null;
			if (this.Items [e.Index] is INamedObject) {
				INamedObject item = (INamedObject) this.Items [e.Index];
				// The title here is measured from Name, while DrawItem draws DisplayName, so row
				// height follows Name.
				name = item.Name;
				if (String.IsNullOrEmpty (name))
					name = String.Format ("({0}{1})", this.Items [e.Index].GetType ().Name, e.Index);
				desc = item.Description;
				title = name;
				img = item.Image;
			} else {
				name = this.Items [e.Index].ToString ();
				if (String.IsNullOrEmpty (name))
					name = String.Format ("({0}{1})", this.Items [e.Index].GetType ().Name, e.Index);
				title = this.GetTitleText (name);
				desc = this.GetDescriptionText (name);
			}
			if (img == null && this.Images != null && this.Images.Images.Count > 0)
				img = this.Images.Images [0];

			// measure the size
			int textheight = GetTextHeight (e.Graphics, title, desc);
			int imageheight = GetImageHeight (img);
			// The row height is whichever is taller, the text block or the image with its vertical
			// margins.
			e.ItemHeight = Math.Max (textheight, imageheight);
		}

		int GetTextHeight (Graphics g, string title, string desc)
		{
			int val = GetTitleHeight (g, title) + GetDescriptionHeight (g, desc);
			val += TextMargin.Top + TextMargin.Bottom;
			return val;
		}

		int GetTitleHeight (Graphics g, string title)
		{
			// The extra pixel compensates for truncating the float height to int, so text is not
			// clipped by a fraction of a pixel.
			return 1 + (int) g.MeasureString (title, this.Font).Height;
		}

		int GetDescriptionHeight (Graphics g, string desc)
		{
			return 1 + (int) g.MeasureString (desc, this.DescriptionFont).Height;
		}

		int GetImageHeight (Image img)
		{
			int val = img == null ? 0 : img.Height;
			val += ImageMargin.Top + ImageMargin.Bottom;
			return val;
		}

		/// <summary>
		/// Gets the item's title, if applicable.
		/// </summary>
		protected string GetTitleText (string itemText)
		{
			// Only the first separator is used. Everything after it, including any further
			// separators, becomes the description.
			int pos = itemText.IndexOf (this.TitleSeparator);
			if (pos >= 0)
				return itemText.Substring (0, pos);
			return itemText;	// full text
		}

		/// <summary>
		/// Gets the item's description, if applicable.
		/// </summary>
		protected string GetDescriptionText (string itemText)
		{
			int pos = itemText.IndexOf (this.TitleSeparator);
			if (pos >= 0)
				return itemText.Substring (pos + this.TitleSeparator.Length);
			// A null return here tells DrawItem to draw the full name as a single title.
			return null; // no desc
		}

		/// <summary>
		/// Represents an INamedObject-based item in the listbox
		/// </summary>
		public class ImageListboxItem : BaseNamedObject
		{
			/// <summary>
			/// Creates a new instance of the ImageListboxItem class
			/// </summary>
			public ImageListboxItem (string name)
			{
				this.Name = name;
			}

			/// <summary>
			/// Creates a new instance of the ImageListboxItem class
			/// </summary>
			public ImageListboxItem (string name, string desc)
			{
				this.Name = name;
				this.Description = desc;
			}

			/// <summary>
			/// Creates a new instance of the ImageListboxItem class
			/// </summary>
			public ImageListboxItem (string name, string desc, Image img)
			{
				this.Name = name;
				this.Description = desc;
				this.Image = img;
			}
		}

		#region tooltips
		/// <summary>
		/// Overrides the mouse down event to update selection first before updating the menu
		/// to allow the proper context menu items to be shown and shown enabled
		/// </summary>
		protected override void OnMouseDown (MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Right)
				{
					// On a right click the item under the cursor is selected before OnUpdateMenu
					// runs, so overrides see the clicked item. A click on empty space gives -1,
					// which clears the selection.
					int index = this.IndexFromPoint (e.Location);
					this.SelectedIndex = index;
				}
				// Any exception from selection or OnUpdateMenu is swallowed, and the base handler
				// still runs in finally.
				this.OnUpdateMenu ();
			} catch (Exception) {
			} finally {
				base.OnMouseDown (e);
			}
		}

		/// <summary>
		/// Allows our parent to fill in the context menu with the proper values and
		/// enable/disable the proper values.
		/// </summary>
		protected virtual void OnUpdateMenu ()
		{
		}

		/// <summary>
		/// Allows the tooltip to be filled in based on the item's description
		/// </summary>
		public ToolTip ToolTip
		{
			get { return this._tooltip; }
			set { this._tooltip = value; }
		}

		private ToolTip _tooltip;
		private object _lastToolTipItem;

		/// <summary>
		/// Overrides the mouse moving event, getting the appropriate description for the entry
		/// then showing it in a tooltip
		/// </summary>
		
		protected override void OnMouseMove (MouseEventArgs e)
		{
			base.OnMouseMove (e);
			if (this.ToolTip == null) {
				this._lastToolTipItem = null;
				return;
			}

			int index = this.IndexFromPoint (e.X, e.Y);
			// The tooltip is only set again when the hovered item changes, so moving within one
			// row does not call SetToolTip on every mouse move.
			if (index == -1 || index >= this.Items.Count || this._lastToolTipItem == this.Items[index])
				return;

			INamedObject item = this.Items[index] as INamedObject;
			// Only INamedObject items with a non-blank description get a tooltip; other items
			// leave whatever tooltip was set before.
			if (item == null || item.Description == null || item.Description.Trim ().Length == 0)
				return;

			if (this._tooltip is CustomToolTip)
				((CustomToolTip) this._tooltip).SetCustomToolTip (this, this.Items[index]);
			else
			{
				// Tag carries the hovered item so handlers of the tooltip can identify which entry
				// it belongs to.
				this._tooltip.Tag = this.Items[index];
				this._tooltip.SetToolTip (this, item.Description);
			}
			this._lastToolTipItem = this.Items[index];
		}
		#endregion
	}
}
