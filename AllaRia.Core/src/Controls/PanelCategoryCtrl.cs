/*
 * Hosts a stack of category panels, each under a clickable header button, so that only the
 * selected category's panel shows beneath its header. Callers add panels through AddCategory or
 * AddCategoryForControl, which parent the panel into the inner bordered panel, create or adopt a
 * header whose Tag points back at the panel, append that header to the header list and select the
 * new panel. Selecting a panel recolors the old and new headers, relayouts the control and raises
 * CategoryChanged. The Layout handler then stacks the headers and fills the gap below the selected
 * header with its panel. Header clicks and optional drag events are forwarded to subscribers with
 * the header's index.
 */
namespace AllaRia.Core.Controls {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    public class PanelCategoryCtrl : System.Windows.Forms.UserControl {
        /// <summary>
        /// Panels in the order they were added; ClearAll empties it, and it is not read back by the
        /// selection or layout code, which work from the header list instead.
        /// </summary>
        protected System.Collections.ArrayList _panels = new System.Collections.ArrayList();
        
        /// <summary>
        /// Header controls in add order, one per added panel, each with its Tag set to its panel;
        /// every index this control reports (selection, clicks, drags) is a position in this list.
        /// </summary>
        protected System.Collections.ArrayList _buttons = new System.Collections.ArrayList();
        
        /// <summary>
        /// Default header settings such as this font, the alignments, image margin, height and drag
        /// flag are copied into a header only when CreateHeaderButton builds it, so changing them
        /// later leaves existing headers as they are.
        /// </summary>
        protected System.Drawing.Font _headerFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        
        protected System.Drawing.ContentAlignment _headerTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        
        protected System.Drawing.ContentAlignment _headerImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        
        private System.Drawing.Size _imageMargin = new System.Drawing.Size(0, 0);
        
        protected int _headerHeight = 24;
        
        protected System.Drawing.Size _panelOffset = new System.Drawing.Size(0, 0);
        
        protected System.Drawing.Color _headerActiveTextColor = System.Drawing.SystemColors.ControlText;
        
        protected System.Drawing.Color _headerInactiveTextColor = System.Drawing.SystemColors.ControlText;
        
        private PanelCategoryCtrl.CategoryChangeEventHandler categoryChanged;
        
        private PanelCategoryCtrl.HeaderEventHandler headerClick;
        
        private PanelCategoryCtrl.HeaderDragDropEventHandler headerDragDrop;
        
        private PanelCategoryCtrl.HeaderDragDropEventHandler headerDragEnter;
        
        private PanelCategoryCtrl.HeaderDragDropEventHandler headerDragOver;
        
        private PanelCategoryCtrl.HeaderEventHandler headerDragLeave;
        
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.Panel panelControl;
        
        /// <summary>
        /// The current category panel, or null before any add and after ClearAll; change it through
        /// SelectedPanel so headers, layout and the event stay in step.
        /// </summary>
        protected System.Windows.Forms.Panel _selectedPanel;
        
        protected bool _headerAllowDrop;
        
        /// <summary>
        /// Double buffering is turned on after the designer setup to cut flicker when Layout moves
        /// headers and panels.
        /// </summary>
        public PanelCategoryCtrl() {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.DoubleBuffer, true);
        }
        
        /// <summary>
        /// Each add and remove accessor here and in the events below is marked Synchronized, so
        /// subscriptions on one instance are serialized by the runtime's lock.
        /// </summary>
        public event PanelCategoryCtrl.CategoryChangeEventHandler CategoryChanged {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                categoryChanged = ((PanelCategoryCtrl.CategoryChangeEventHandler)(System.Delegate.Combine(categoryChanged, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                categoryChanged = ((PanelCategoryCtrl.CategoryChangeEventHandler)(System.Delegate.Remove(categoryChanged, value)));
            }
        }
        
        public event PanelCategoryCtrl.HeaderEventHandler HeaderClick {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                headerClick = ((PanelCategoryCtrl.HeaderEventHandler)(System.Delegate.Combine(headerClick, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                headerClick = ((PanelCategoryCtrl.HeaderEventHandler)(System.Delegate.Remove(headerClick, value)));
            }
        }
        
        public event PanelCategoryCtrl.HeaderDragDropEventHandler HeaderDragDrop {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                headerDragDrop = ((PanelCategoryCtrl.HeaderDragDropEventHandler)(System.Delegate.Combine(headerDragDrop, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                headerDragDrop = ((PanelCategoryCtrl.HeaderDragDropEventHandler)(System.Delegate.Remove(headerDragDrop, value)));
            }
        }
        
        public event PanelCategoryCtrl.HeaderDragDropEventHandler HeaderDragEnter {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                headerDragEnter = ((PanelCategoryCtrl.HeaderDragDropEventHandler)(System.Delegate.Combine(headerDragEnter, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                headerDragEnter = ((PanelCategoryCtrl.HeaderDragDropEventHandler)(System.Delegate.Remove(headerDragEnter, value)));
            }
        }
        
        public event PanelCategoryCtrl.HeaderDragDropEventHandler HeaderDragOver {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                headerDragOver = ((PanelCategoryCtrl.HeaderDragDropEventHandler)(System.Delegate.Combine(headerDragOver, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                headerDragOver = ((PanelCategoryCtrl.HeaderDragDropEventHandler)(System.Delegate.Remove(headerDragOver, value)));
            }
        }
        
        public event PanelCategoryCtrl.HeaderEventHandler HeaderDragLeave {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                headerDragLeave = ((PanelCategoryCtrl.HeaderEventHandler)(System.Delegate.Combine(headerDragLeave, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                headerDragLeave = ((PanelCategoryCtrl.HeaderEventHandler)(System.Delegate.Remove(headerDragLeave, value)));
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        public System.Collections.ArrayList Panels {
            get {
                return this._panels;
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        public System.Windows.Forms.Panel SelectedPanel {
            get {
                return this._selectedPanel;
            }
            set {
                System.Windows.Forms.Panel oldSelected = this._selectedPanel;
                this._selectedPanel = value;
                // Layout and CategoryChanged run before the header colors change, so handlers see
                // the new panel and index but the old colors.
                if ((oldSelected != this._selectedPanel)) {
                    this.OnSelectedPanelChange();
                }
                // The old header is made inactive before the new one is made active, so when old
                // and new are the same panel the header ends up active.
                this.UpdateHeaderButton(false, this.GetHeaderButton(oldSelected));
                this.UpdateHeaderButton(true, this.GetHeaderButton(this._selectedPanel));
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        public string SelectedPanelName {
            get {
                if ((this.SelectedPanel != null)) {
                    return ((string)(this.SelectedPanel.Tag));
                }
                return null;
            }
            set {
                // Matches on header Text rather than on the panel's Tag; if several headers share
                // the text, the last one wins, and with no match the selection is left unchanged.
                foreach (Control c in this.HeaderButtons) {
                    if (((c.Text == value) 
                                && (c.Tag is Panel))) {
                        this.SelectedPanel = ((System.Windows.Forms.Panel)(c.Tag));
                    }
                }
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        public int SelectedPanelIndex {
            get {
                int curIdx = 0;
                for (curIdx = 0; (curIdx < this.HeaderButtons.Count); curIdx++) {
                    Control button = ((Control)(this.HeaderButtons[curIdx]));
                    if (((button.Tag is Panel) 
                                && (button.Tag == this.SelectedPanel))) {
                        return curIdx;
                    }
                }
                return -1;
            }
            set {
                // Out-of-range values such as -1 or Count are ignored rather than clearing the
                // selection.
                if (((value >= 0) 
                            && (value < this.HeaderButtons.Count))) {
                    Control c = ((Control)(this.HeaderButtons[value]));
                    if (((c != null) 
                                && (c.Tag is Panel))) {
                        this.SelectedPanel = ((System.Windows.Forms.Panel)(c.Tag));
                    }
                }
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        public System.Collections.ArrayList HeaderButtons {
            get {
                return this._buttons;
            }
            set {
                this._buttons = value;
            }
        }
        
        /// <summary>
        /// Forwards to the inner panel, which the designer setup starts as FixedSingle.
        /// </summary>
        [System.ComponentModel.DefaultValue(System.Windows.Forms.BorderStyle.FixedSingle)]
        [System.ComponentModel.Description("Gets/Sets the border style of the control")]
        [System.ComponentModel.Category("Extended")]
        public System.Windows.Forms.BorderStyle BorderStyle {
            get {
                return this.panelControl.BorderStyle;
            }
            set {
                this.panelControl.BorderStyle = value;
            }
        }
        
        [System.ComponentModel.Description("Gets/sets the default font used for header buttons")]
        [System.ComponentModel.Category("Extended")]
        public System.Drawing.Font HeaderFont {
            get {
                return this._headerFont;
            }
            set {
                this._headerFont = value;
            }
        }
        
        [System.ComponentModel.DefaultValue(System.Drawing.ContentAlignment.MiddleCenter)]
        [System.ComponentModel.Category("Extended")]
        [System.ComponentModel.Description("Gets/sets the alignment of the header button text")]
        public System.Drawing.ContentAlignment HeaderTextAlign {
            get {
                return this._headerTextAlign;
            }
            set {
                this._headerTextAlign = value;
            }
        }
        
        [System.ComponentModel.DefaultValue(System.Drawing.ContentAlignment.MiddleCenter)]
        [System.ComponentModel.Category("Extended")]
        [System.ComponentModel.Description("Gets/sets the alignment of the header button image")]
        public System.Drawing.ContentAlignment HeaderImageAlign {
            get {
                return this._headerImageAlign;
            }
            set {
                this._headerImageAlign = value;
            }
        }
        
        [System.ComponentModel.Category("Extended")]
        [System.ComponentModel.Description("Determines the offset amount between images and header button edges")]
        public System.Drawing.Size HeaderImageOffset {
            get {
                return this._imageMargin;
            }
            set {
                // Only repaints this control; headers already created keep the offset they were
                // given.
                this._imageMargin = value;
                this.Invalidate();
            }
        }
        
        [System.ComponentModel.DefaultValue(24)]
        [System.ComponentModel.Description("Gets/sets the default height of header buttons")]
        [System.ComponentModel.Category("Extended")]
        public int HeaderHeight {
            get {
                return this._headerHeight;
            }
            set {
                // Zero and negative heights are ignored, keeping the previous value.
                if ((value > 0)) {
                    this._headerHeight = value;
                }
            }
        }
        
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("Whether or not headers will allow drag/drop and send drop events")]
        [System.ComponentModel.Category("Extended")]
        public bool HeaderAllowDrop {
            get {
                return this._headerAllowDrop;
            }
            set {
                this._headerAllowDrop = value;
            }
        }
        
        [System.ComponentModel.Category("Extended")]
        [System.ComponentModel.Description("Gets/sets the left/top offset from the header button of each panel in the category.")]
        public System.Drawing.Size PanelOffset {
            get {
                return this._panelOffset;
            }
            set {
                this._panelOffset = value;
            }
        }
        
        [System.ComponentModel.DefaultValue(System.Drawing.ContentAlignment.MiddleCenter)]
        [System.ComponentModel.Category("Extended")]
        [System.ComponentModel.Description("Text color of the currently active header button")]
        public System.Drawing.Color ActiveHeaderTextColor {
            get {
                return this._headerActiveTextColor;
            }
            set {
                this._headerActiveTextColor = value;
            }
        }
        
        [System.ComponentModel.Category("Extended")]
        [System.ComponentModel.Description("Text color of the currently inactive header button")]
        public System.Drawing.Color InactiveHeaderTextColor {
            get {
                return this._headerInactiveTextColor;
            }
            set {
                this._headerInactiveTextColor = value;
            }
        }
        
        /// <summary>
        /// Disposes the designer component container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Order matters: the controls and panel list are cleared first, then setting SelectedPanel
        /// to null still finds the old header in HeaderButtons to make it inactive and raises
        /// CategoryChanged with index -1 before the header list itself is emptied.
        /// </summary>
        public void ClearAll() {
            this.panelControl.Controls.Clear();
            this.Panels.Clear();
            this.SelectedPanel = null;
            this.HeaderButtons.Clear();
        }
        
        public int AddCategory(System.Windows.Forms.Panel panel, string categoryName) {
            return this.AddCategory(panel, categoryName, null, null);
        }
        
        public int AddCategory(System.Windows.Forms.Panel panel, string categoryName, System.Drawing.Image headerImage) {
            return this.AddCategory(panel, categoryName, null, headerImage);
        }
        
        public int AddCategory(System.Windows.Forms.Panel panel, string categoryName, System.Windows.Forms.Control headerControl) {
            return this.AddCategory(panel, categoryName, headerControl, null);
        }
        
        /// <summary>
        /// Overwrites panel.Tag with the category name and returns the new header's index in
        /// HeaderButtons; the new panel becomes the selected one.
        /// </summary>
        public int AddCategory(System.Windows.Forms.Panel panel, string categoryName, System.Windows.Forms.Control headerControl, System.Drawing.Image headerImage) {
            panel.Tag = categoryName;
            this.Panels.Add(panel);
            return this.OnNewPanel(panel, headerControl, headerImage);
        }
        
        /// <summary>
        /// Wraps any control in a new panel, sized to fill it on resize by default and named after
        /// the control's Text.
        /// </summary>
        public int AddCategoryForControl(System.Windows.Forms.Control control) {
            return this.AddCategoryForControl(control, true);
        }
        
        public int AddCategoryForControl(System.Windows.Forms.Control control, bool autoSizeControl) {
            return this.AddCategoryForControl(control, autoSizeControl, control.Text);
        }
        
        public int AddCategoryForControl(System.Windows.Forms.Control control, bool autoSizeControl, string name) {
            return this.AddCategoryForControl(control, autoSizeControl, name, null);
        }
        
        public int AddCategoryForControl(System.Windows.Forms.Control control, bool autoSizeControl, string name, System.Windows.Forms.Control headerControl) {
            return this.AddCategoryForControl(control, autoSizeControl, name, headerControl, null);
        }
        
        /// <summary>
        /// The wrapper panel is created here, so the caller never holds a reference to it except
        /// through Panels or SelectedPanel.
        /// </summary>
        public int AddCategoryForControl(System.Windows.Forms.Control control, bool autoSizeControl, string name, System.Windows.Forms.Control headerControl, System.Drawing.Image headerImage) {
            // create a panel to put around the control
            Panel panel = new Panel();
            panel.Controls.Add(control);
            // keep the control's size/position updated with the panel
            if (autoSizeControl) {
                // ResizeControlHandler resizes only the panel's first child, which is this control
                // because it is added first.
                panel.Resize += new EventHandler(this.ResizeControlHandler);
            }
            panel.Tag = name;
            this.Panels.Add(panel);
            return this.OnNewPanel(panel, headerControl, headerImage);
        }
        
        /// <summary>
        /// Renames the selected category in both places the name lives, the panel's Tag and its
        /// header's Text, so SelectedPanelName reads and writes stay consistent; does nothing when
        /// nothing is selected.
        /// </summary>
        public void SetActiveCategoryName(string newName) {
            if ((this.SelectedPanel == null)) {
                return;
            }
            this.SelectedPanel.Tag = newName;
            foreach (Control c in this.HeaderButtons) {
                if (((c.Tag is Panel) 
                            && (this.SelectedPanel == ((System.Windows.Forms.Panel)(c.Tag))))) {
                    c.Text = newName;
                }
            }
        }
        
        /// <summary>
        /// Builds the default header for a panel from the current header settings; it reads
        /// panel.Parent's width, so the panel must already be parented, which OnNewPanel does
        /// before calling this.
        /// </summary>
        protected virtual System.Windows.Forms.Control CreateHeaderButton(System.Windows.Forms.Panel panel, System.Drawing.Image headerImage) {
            RoundedButton c = new RoundedButton();
            c.Image = headerImage;
            c.ImageOffset = this.HeaderImageOffset;
            c.TextAlign = this.HeaderTextAlign;
            c.ImageAlign = this.HeaderImageAlign;
            c.Font = this.HeaderFont;
            c.Location = new System.Drawing.Point(0, 0);
            c.Name = "button4";
            // make the button take up the width of the panel being added
            c.Size = new System.Drawing.Size(panel.Parent.ClientRectangle.Width, this.HeaderHeight);
            // Tab order is derived from the number of direct children of this control at creation
            // time.
            c.TabIndex = (this.Controls.Count + 1);
            // A null Tag falls back to the panel's Name for the header text.
            if ((panel.Tag != null)) {
                c.Text = ((string)(panel.Tag));
            }
            else {
                c.Text = panel.Name;
            }
            c.Tag = panel;
            // Drag events are hooked only when HeaderAllowDrop is true at the moment this header
            // is built; turning it on later does not reach existing headers.
            if ((this.HeaderAllowDrop == true)) {
                c.AllowDrop = true;
                c.DragDrop += new System.Windows.Forms.DragEventHandler(this.Header_DragDrop);
                c.DragEnter += new System.Windows.Forms.DragEventHandler(this.Header_DragEnter);
                c.DragLeave += new System.EventHandler(this.Header_DragLeave);
                c.DragOver += new System.Windows.Forms.DragEventHandler(this.Header_DragOver);
            }
            return c;
        }
        
        /// <summary>
        /// Reference lookup in HeaderButtons; returns -1 for a control that is not one of this
        /// control's headers.
        /// </summary>
        public int IndexFromHeader(Control headerControl) {
            for (int i = 0; (i < HeaderButtons.Count); i++) {
                if ((headerControl == (Control)HeaderButtons[i])) {
                    return i;
                }
            }
            return -1;
        }
        
        /// <summary>
        /// Shared tail of every add: parents the panel, obtains a header, wires its click, stores
        /// it and selects the panel, returning the header's index which equals the number of
        /// headers before the add.
        /// </summary>
        protected int OnNewPanel(System.Windows.Forms.Panel panel, System.Windows.Forms.Control headerControl, System.Drawing.Image headerImage) {
            // set the new panel as a child of our category control
            panel.Parent = this.panelControl;
            // if no header was supplied, create the default one
            Control c; // add the panel's corresponding header to the header collection
            if ((headerControl == null)) {
                c = this.CreateHeaderButton(panel, headerImage);
            }
            else {
                // add the custom button
                c = headerControl;
                // A caller-supplied header is adopted into the inner panel and its Tag overwritten
                // with the panel, because clicks, layout and lookups all find a header's panel
                // through its Tag.
                c.Parent = this.panelControl;
                // the panel gets stored in the tag..
                // need to have the actual header button store whatever it was, so re-assign it
                c.Tag = panel;
            }
            // store our header button-click event
            c.Click += new System.EventHandler(this.OnHeaderButtonClick);
            // The header is added after it is wired, and appended to HeaderButtons last so its
            // index is the return value.
            panelControl.Controls.Add(c);
            int newHdrIdx = this.HeaderButtons.Add(c);
            // adding a panel will change our selected panel as well
            this.SelectedPanel = panel;
            return newHdrIdx;
        }
        
        /// <summary>
        /// Finds a header by its Tag; returns null when no header points at the panel, which
        /// UpdateHeaderButton then ignores.
        /// </summary>
        protected Control GetHeaderButton(System.Windows.Forms.Panel panel) {
            foreach (Control c in HeaderButtons) {
                if ((c.Tag == panel)) {
                    return c;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Forces a layout first so the newly selected panel is shown before CategoryChanged
        /// handlers run; the event carries SelectedPanelIndex, -1 when the selection was cleared.
        /// </summary>
        protected void OnSelectedPanelChange() {
            this.PerformLayout();
            if ((this.categoryChanged != null)) {
                this.categoryChanged(this, new PanelCategoryCtrl.CategoryEventArgs(this.SelectedPanelIndex));
            }
        }
        
        /// <summary>
        /// Casts the sender's Tag to Panel, which holds for every header added through OnNewPanel.
        /// </summary>
        protected void OnHeaderButtonClick(object sender, System.EventArgs e) {
            Control source = ((Control)(sender));
            Panel panel = ((System.Windows.Forms.Panel)(source.Tag));
            // Selection happens before HeaderClick is raised, so the index passed to handlers is
            // already the clicked category's.
            SelectedPanel = panel;
            // call our event handlers
            if ((this.headerClick != null)) {
                this.headerClick(this, new PanelCategoryCtrl.HeaderEventArgs(source, this.SelectedPanelIndex));
            }
        }
        
        /// <summary>
        /// Keeps the wrapped control at the panel's top-left corner and the size of the panel's
        /// client area whenever the panel resizes; a panel with no children is left alone.
        /// </summary>
        protected void ResizeControlHandler(object sender, System.EventArgs e) {
            if ((sender is System.Windows.Forms.Panel)) {
                System.Windows.Forms.Panel p = ((System.Windows.Forms.Panel)(sender));
                if ((p.Controls.Count > 0)) {
                    Control c = p.Controls[0];
                    c.Location = new System.Drawing.Point(0, 0);
                    c.Size = p.ClientRectangle.Size;
                }
            }
        }
        
        /// <summary>
        /// Only the text color marks the active header; subclasses may override this for other
        /// styling.
        /// </summary>
        protected virtual void UpdateHeaderButton(bool active, Control button) {
            if ((button == null)) {
                return;
            }
            button.ForeColor = (active ? ActiveHeaderTextColor : InactiveHeaderTextColor);
        }
        
        /// <summary>
        /// Each drag handler below forwards the header's event to this control's subscribers with
        /// the header and its index from IndexFromHeader, and does nothing when no one is
        /// subscribed.
        /// </summary>
        protected void Header_DragDrop(object sender, System.Windows.Forms.DragEventArgs args) {
            if ((this.headerDragDrop != null)) {
                if ((sender is System.Windows.Forms.Control)) {
                    Control c = ((Control)(sender));
                    this.headerDragDrop(this, new HeaderDragDropEventArgs(((Control)(sender)), this.IndexFromHeader(c), args));
                }
            }
        }
        
        protected void Header_DragEnter(object sender, System.Windows.Forms.DragEventArgs args) {
            if ((this.headerDragEnter != null)) {
                if ((sender is System.Windows.Forms.Control)) {
                    Control c = ((Control)(sender));
                    this.headerDragEnter(this, new HeaderDragDropEventArgs(((Control)(sender)), this.IndexFromHeader(c), args));
                }
            }
        }
        
        protected void Header_DragOver(object sender, System.Windows.Forms.DragEventArgs args) {
            if ((this.headerDragOver != null)) {
                if ((sender is System.Windows.Forms.Control)) {
                    Control c = ((Control)(sender));
                    this.headerDragOver(this, new HeaderDragDropEventArgs(((Control)(sender)), this.IndexFromHeader(c), args));
                }
            }
        }
        
        /// <summary>
        /// DragLeave carries no drag data, so it uses the plain header event arguments.
        /// </summary>
        protected void Header_DragLeave(object sender, System.EventArgs args) {
            if ((this.headerDragLeave != null)) {
                if ((sender is System.Windows.Forms.Control)) {
                    Control c = ((Control)(sender));
                    this.headerDragLeave(this, new HeaderEventArgs(((Control)(sender)), this.IndexFromHeader(c)));
                }
            }
        }
        
        /// <summary>
        /// Stacks headers top to bottom and pushes every header after the selected one to the
        /// bottom of the inner panel, leaving the gap for the selected panel. With three 24-pixel
        /// headers, the second selected and a client height of 200: the first header sits at 0, the
        /// second at 24, the panel gets y 48 and height 176 - 48 = 128, and the third header sits
        /// at 176.
        /// </summary>
        private void PanelCategoryCtrl_Layout(object sender, System.Windows.Forms.LayoutEventArgs e) {
            // position all headers stacked on top of eachother, incrementing by header height
            int offset = 0;
            int i = 0;
            // update header buttons
            foreach (Control c in HeaderButtons) {
                // position the header button
                c.Location = new System.Drawing.Point(0, offset);
                // offset is the top of the next header; i counts headers already placed, so i is
                // also the index of the next one.
                offset += c.Height;
                i++;
                // check for this headers corresponding panel
                Panel p = ((System.Windows.Forms.Panel)(c.Tag));
                if ((p == this.SelectedPanel)) {
                    int j;
                    int offsetEx = 0;
                    // Sums the heights of all headers after the selected one, which must fit below
                    // its panel.
                    for (j = i; (j < this.HeaderButtons.Count); j++) {
                        offsetEx += ((Control)(this.HeaderButtons[j])).Height;
                    }
                    Rectangle r = p.Parent.ClientRectangle;
                    // When the client area is too short to hold the headers below, Math.Max keeps
                    // them packed directly under the selected header and the panel gets height 0.
                    offset = Math.Max((r.Height - offsetEx), offset);
                    // selected panels go under header and fill the rest of control
                    p.Size = new System.Drawing.Size((p.Parent.ClientRectangle.Width - PanelOffset.Width), Math.Max((offset - c.Bottom - PanelOffset.Height), 0));
                    p.Location = new System.Drawing.Point((c.Left + PanelOffset.Width), (c.Bottom + PanelOffset.Height));
                    p.Visible = true;
                }
                else {
                    // Every panel other than the selected one is hidden, so only one category's
                    // content shows.
                    p.Visible = false;
                }
            }
        }
        
        /// <summary>
        /// Keeps the inner panel the same size as this control and stretches each header to its
        /// parent's client width; header positions and panel sizes are left to the Layout handler.
        /// </summary>
        private void PanelCategoryCtrl_Resize(object sender, System.EventArgs e) {
            this.panelControl.Size = this.Size;
            foreach (Control c in HeaderButtons) {
                c.Size = new System.Drawing.Size(c.Parent.ClientRectangle.Width, c.Size.Height);
            }
        }
        
        /// <summary>
        /// Designer setup: creates the bordered inner panel that parents all headers and panels,
        /// and wires the Resize and Layout handlers that drive sizing and stacking.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.panelControl = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            this.panelControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(96, 128);
            this.panelControl.TabIndex = 0;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this.panelControl});
            this.Name = "PanelCategoryCtrl";
            this.Size = new System.Drawing.Size(104, 136);
            this.Resize += new System.EventHandler(this.PanelCategoryCtrl_Resize);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.PanelCategoryCtrl_Layout);
            this.ResumeLayout(false);
        }
        
        public delegate void HeaderEventHandler(object sender, HeaderEventArgs args);
        
        public delegate void HeaderDragDropEventHandler(object sender, HeaderDragDropEventArgs args);
        
        public delegate void CategoryChangeEventHandler(object sender, CategoryEventArgs args);
        
        /// <summary>
        /// NewCategoryIndex is the header index of the newly selected category, -1 when the
        /// selection was cleared.
        /// </summary>
        public class CategoryEventArgs : System.EventArgs {
            public int NewCategoryIndex = -1;
            
            public CategoryEventArgs(int newCategoryIdx) {
                NewCategoryIndex = newCategoryIdx;
            }
        }
        
        /// <summary>
        /// CategoryIndex is the header's position in HeaderButtons, -1 if the header is not in that
        /// list.
        /// </summary>
        public class HeaderEventArgs : System.EventArgs {
            public int CategoryIndex = -1;
            
            public Control HeaderButton;
            
            public HeaderEventArgs(Control headerControl, int categoryIndex) {
                HeaderButton = headerControl;
                CategoryIndex = categoryIndex;
            }
        }
        
        /// <summary>
        /// Carries the original DragEventArgs so handlers can read the data and set the drop effect
        /// for the header under the cursor.
        /// </summary>
        public class HeaderDragDropEventArgs : System.EventArgs {
            public int CategoryIndex = -1;
            
            public Control HeaderButton;
            
            public System.Windows.Forms.DragEventArgs DragArgs;
            
            public HeaderDragDropEventArgs(Control headerControl, int categoryIndex, System.Windows.Forms.DragEventArgs dragArgs) {
                HeaderButton = headerControl;
                CategoryIndex = categoryIndex;
                DragArgs = dragArgs;
            }
        }
    }
}
