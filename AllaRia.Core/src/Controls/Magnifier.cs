/*
 * Shows an enlarged copy of the pixels of a managed control under a screen point, inside a rounded
 * frame. A hidden MouseTracker child raises PositionChange events while Active. The handler picks
 * either the live pointer location or a locked point and passes it to OnUpdateMagnify. That method
 * finds the window at the point, copies a centred source rectangle with StretchBlt, and overlays
 * the crosshair, the border and optionally the cursor. With DoubleBuffer on, the frame is composed
 * in _bmpOffscreen, which OnPaint reuses so that an invalidation repaints the last frame; property
 * setters and menu handlers redraw through RefreshMagnify.
 */
using System;
using AllaRia.Core;
using AllaRia.Core.Graphix;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AllaRia.Core.Controls
{
	[Description("Displays a magnified view of the area around the current cusor position, or a fixed position")]
	public class Magnifier : AllaRia.Core.Controls.RoundedControl
	{
		/// <summary>
		/// Read only by DrawCrossHair; None, like any unlisted value, falls to its default case and
		/// draws nothing.
		/// </summary>
		public enum CrossHairType {
			None,
			Full,
			Small,
			Target,
		}
		private AllaRia.Core.Controls.MouseTracker mouseCatcher1;
		private System.Windows.Forms.ContextMenu cmMag;
		private System.Windows.Forms.MenuItem mi100;
		private System.Windows.Forms.MenuItem mi200;
		private System.Windows.Forms.MenuItem mi400;
		private System.Windows.Forms.MenuItem mi600;
		private System.Windows.Forms.MenuItem mi800;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem miEnabled;
		/// <summary>
		/// Scale factor for both axes; OnUpdateMagnify divides by it, so a zero zoom would throw
		/// there.
		/// </summary>
		private int _zoomLevel = 2;
		private int _margin = 1;
		bool _updateOnlyOnMove = false;
		bool _locked = false;
		bool _bufferDoubleBuffer = true;
		bool _drawCursorStretched = false;
		bool _showCursor = true;
		Type _controlType = null;
		/// <summary>
		/// These start as fixed translucent black strokes, not the colour, opacity and thickness
		/// defaults below; OnUpdateCrossPen replaces them once one of those setters runs.
		/// </summary>
		Pen _crossPen = new Pen(Color.FromArgb(75,0,0,0),5);
		Pen _crossPenLight = new Pen(Color.FromArgb(25,0,0,0),30);
		SolidBrush _crossBrush = new SolidBrush(Color.FromArgb(25,0,0,0));
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem miCross;
		private System.Windows.Forms.MenuItem miCrossNone;
		private System.Windows.Forms.MenuItem miCrossSmall;
		private System.Windows.Forms.MenuItem miCrossFull;
		private System.Windows.Forms.MenuItem miCrossTarget;
		private int _crossThick = 3;
		private Color _crossColor = SystemColors.HotTrack;
		private int _crossOpacity = 150;
		private CrossHairType _crossHair = CrossHairType.None;
		private System.Windows.Forms.MenuItem miLocked;
		private System.Windows.Forms.MenuItem miShowCursor;
		/// <summary>
		/// Screen point last magnified successfully, or the lock point; RefreshMagnify and
		/// LockOnCurrent redraw from it.
		/// </summary>
		private System.Drawing.Point _pointLastUpdate;
		/// <summary>
		/// Pointer location last seen while locked, used only to decide whether UpdateOnlyOnMove
		/// should skip a redraw.
		/// </summary>
		private System.Drawing.Point _pointLastLockUpdate;
		/// <summary>
		/// Composed frame, kept between updates and reallocated only when the client size changes;
		/// OnPaint repaints from it.
		/// </summary>
		private System.Drawing.Bitmap _bmpOffscreen;
		[
		Category("Extended"), 
		DefaultValue(false), 
		Description("Determines if the magnifier is currently active")
		]
		public bool Active
		{
			// Active mirrors the tracker's Execute flag, so switching it starts or stops the
			// PositionChange events that drive updates.
			get { return mouseCatcher1.Execute; }
			set 
			{ 
				mouseCatcher1.Execute = value;
				RefreshMagnify();
			}
		}
		[
		Description("Update intervval in milliseconds"),
		DefaultValue(1), 
		Category("Extended")
		]
		public int UpdateInterval
		{
			get { return mouseCatcher1.UpdateInterval; }
			set { mouseCatcher1.UpdateInterval = value; }
		}
		[
		DefaultValue(2), 
		Description("Zoom level"),
		Category("Extended")
		]
		public int ZoomLevel
		{
			get { return _zoomLevel; }
			set 
			{ 
				_zoomLevel = value;
				RefreshMagnify();
			}
		}
		[
		Browsable(false),
		Category("Extended"),
		DefaultValue(1), 
		Description("Area between control's edge and the magnified display")
		]
		public int Margin
		{
			get { return _margin; }
			set 
			{ 
				_margin = value;
				RefreshMagnify();
			}
		}
		[
		Browsable(false),
		Category("Extended"),
		Description("Rectangle bounds of the magnified image")
		]
		public Rectangle ImageRect
		{
			get
			{
				int shadow = 0;
				// With the 128x63 default size and Margin 1 this yields (1,1,126,61); shadow is
				// zero, so only Margin insets the image.
				return new Rectangle(Margin+shadow,Margin+shadow,ClientSize.Width-2*Margin-2*shadow,ClientSize.Height-2*Margin-2*shadow);
			}
		}
		[
		Category("Extended"),
		DefaultValue(false),
		Description("Determines if display is constantly updated or only when mouse position changes")
		]
		public bool UpdateOnlyOnMove
		{
			get { return _updateOnlyOnMove; }
			set { _updateOnlyOnMove = value; }
		}
		[
		Browsable(false),
		Category("Extended"),
		Description("Determines if display is is locked on a given point, and not changing with mouse movement")
		]
		public bool Locked
		{
			get { return _locked; }
		}
		[
		Browsable(false),
		Category("Extended"),
		DefaultValue(true),
		Description("Determines if we are double-buffering image to reduce flicker")
		]
		public bool DoubleBuffer
		{
			get {return _bufferDoubleBuffer;}
			set { _bufferDoubleBuffer = value;RefreshMagnify(); }
		}
		[
		Category("Extended"),
		DefaultValue(false),
		Description("Determines if the cursor is stretched to the zoom level or normal size")
		]
		public bool StretchCursor
		{
			get { return _drawCursorStretched; }
			set { _drawCursorStretched = value;RefreshMagnify(); }
		}
		[
		Category("Extended"),
		DefaultValue(true),
		Description("Determines if the cursor is visible in the magnified image")
		]
		public bool ShowCursor
		{
			get { return _showCursor; }
			set { _showCursor = value;RefreshMagnify(); }
		}
		[
		Category("Extended"),
		Description("If set, the magnifier only displays magnified image of this control type")
		]
		public Type ControlType
		{
			get { return _controlType; }
			set { _controlType = value;}
		}
		[
		Category("Extended"),
		DefaultValue(CrossHairType.None),
		Description("Type of crosshair to display")
		]
		public CrossHairType CrossHair
		{
			get {return _crossHair;}
			set 
			{ 
				_crossHair = value;
				RefreshMagnify();
			}
		}
		[
		Browsable(false),
		Category("Extended"),
		Description("Crosshair pen")
		]
		public Pen CrossHairPen
		{
			get {return _crossPen;} 
		}
		[
		Category("Extended"),
		DefaultValue(3), 
		Description("Thickness of the crosshair")
		]
		public int CrossHairThickness
		{
			get {return _crossThick;}
			set { _crossThick = value;OnUpdateCrossPen();}
		}
		[
		Category("Extended"),
		Description("Color of the crosshair")
		]
		public Color CrossHairColor
		{
			get { return _crossColor;}
			set { _crossColor = value;OnUpdateCrossPen();}
		}
		[
		Category("Extended"),
		DefaultValue(150),
		Description("Opacity of the crosshair from 0 to 255")
		]
		public int CrossHairOpacity
		{
			get { return _crossOpacity;}
			set 
			{ 
				_crossOpacity = value;
				OnUpdateCrossPen();
			}
		}
											 
		public Magnifier()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.mouseCatcher1 = new AllaRia.Core.Controls.MouseTracker();
			this.cmMag = new System.Windows.Forms.ContextMenu();
			this.mi100 = new System.Windows.Forms.MenuItem();
			this.mi200 = new System.Windows.Forms.MenuItem();
			this.mi400 = new System.Windows.Forms.MenuItem();
			this.mi600 = new System.Windows.Forms.MenuItem();
			this.mi800 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.miCross = new System.Windows.Forms.MenuItem();
			this.miCrossNone = new System.Windows.Forms.MenuItem();
			this.miCrossSmall = new System.Windows.Forms.MenuItem();
			this.miCrossFull = new System.Windows.Forms.MenuItem();
			this.miCrossTarget = new System.Windows.Forms.MenuItem();
			this.miShowCursor = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.miLocked = new System.Windows.Forms.MenuItem();
			this.miEnabled = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mouseCatcher1
			// 
			this.mouseCatcher1.Execute = false;
			this.mouseCatcher1.Location = new System.Drawing.Point(80, 80);
			this.mouseCatcher1.Name = "mouseCatcher1";
			this.mouseCatcher1.Size = new System.Drawing.Size(32, 32);
			this.mouseCatcher1.TabIndex = 0;
			this.mouseCatcher1.UpdateInterval = 1;
			this.mouseCatcher1.Visible = false;
			this.mouseCatcher1.PositionChange += new AllaRia.Core.Controls.MouseTracker.PositionEventHandler(this.mouseCatcher1_PositionChange);
			// 
			// cmMag
			// 
			this.cmMag.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				  this.mi100,
																				  this.mi200,
																				  this.mi400,
																				  this.mi600,
																				  this.mi800,
																				  this.menuItem1,
																				  this.miCross,
																				  this.miShowCursor,
																				  this.menuItem6,
																				  this.miLocked,
																				  this.miEnabled});
			this.cmMag.Popup += new System.EventHandler(this.cmMag_Popup);
			// 
			// mi100
			// 
			this.mi100.Index = 0;
			this.mi100.Text = "Actual Size";
			this.mi100.Click += new System.EventHandler(this.mi100_Click);
			// 
			// mi200
			// 
			this.mi200.Index = 1;
			this.mi200.Text = "Zoom x 2";
			this.mi200.Click += new System.EventHandler(this.mi200_Click);
			// 
			// mi400
			// 
			this.mi400.Index = 2;
			this.mi400.Text = "Zoom x 4";
			this.mi400.Click += new System.EventHandler(this.mi400_Click);
			// 
			// mi600
			// 
			this.mi600.Index = 3;
			this.mi600.Text = "Zoom x 6";
			this.mi600.Click += new System.EventHandler(this.mi600_Click);
			// 
			// mi800
			// 
			this.mi800.Index = 4;
			this.mi800.Text = "Zoom x 8";
			this.mi800.Click += new System.EventHandler(this.mi800_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 5;
			this.menuItem1.Text = "-";
			// 
			// miCross
			// 
			this.miCross.Index = 6;
			this.miCross.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.miCrossNone,
																					this.miCrossSmall,
																					this.miCrossFull,
																					this.miCrossTarget});
			this.miCross.Text = "CrossHair";
			this.miCross.Popup += new System.EventHandler(this.miCross_Popup);
			// 
			// miCrossNone
			// 
			this.miCrossNone.Index = 0;
			this.miCrossNone.Text = "None";
			this.miCrossNone.Click += new System.EventHandler(this.miCrossNone_Click);
			// 
			// miCrossSmall
			// 
			this.miCrossSmall.Index = 1;
			this.miCrossSmall.Text = "Small";
			this.miCrossSmall.Click += new System.EventHandler(this.miCrossSmall_Click);
			// 
			// miCrossFull
			// 
			this.miCrossFull.Index = 2;
			this.miCrossFull.Text = "Full";
			this.miCrossFull.Click += new System.EventHandler(this.miCrossFull_Click);
			// 
			// miCrossTarget
			// 
			this.miCrossTarget.Index = 3;
			this.miCrossTarget.Text = "Target";
			this.miCrossTarget.Click += new System.EventHandler(this.miCrossTarget_Click);
			// 
			// miShowCursor
			// 
			this.miShowCursor.Index = 7;
			this.miShowCursor.Text = "Show Cursor";
			this.miShowCursor.Click += new System.EventHandler(this.miShowCursor_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 8;
			this.menuItem6.Text = "-";
			// 
			// miLocked
			// 
			this.miLocked.Index = 9;
			this.miLocked.Text = "Locked";
			this.miLocked.Click += new System.EventHandler(this.miLocked_Click);
			// 
			// miEnabled
			// 
			this.miEnabled.Index = 10;
			this.miEnabled.Text = "Enabled";
			this.miEnabled.Click += new System.EventHandler(this.miEnabled_Click);
			// 
			// Magnifier
			// 
			this.ContextMenu = this.cmMag;
			this.Controls.Add(this.mouseCatcher1);
			this.Name = "Magnifier";
			this.Size = new System.Drawing.Size(128, 63);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events
		private void mouseCatcher1_PositionChange(object sender, AllaRia.Core.Controls.MouseTracker.PositionEventArgs args)
		{
			// Events whose location lies in another process are ignored, and so are events while
			// the control is disabled or hidden.
			if(Enabled && Visible && args.ProcessLocation != MouseTracker.ProcessLocation.ForeignProcess)
			{
				if(_locked)
				{
					// While locked the image stays on _pointLastUpdate; the pointer position only
					// gates redraws when UpdateOnlyOnMove is set.
					if(!UpdateOnlyOnMove || _pointLastLockUpdate != args.Location)
					{
						OnUpdateMagnify(_pointLastUpdate);
						_pointLastLockUpdate = args.Location;
					}
				}
				else if(!UpdateOnlyOnMove || _pointLastUpdate != args.Location)
					OnUpdateMagnify(args.Location);
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Redraws immediately at the last point when active; otherwise Invalidate lets OnPaint
		/// show the stored frame or a ControlDark fill.
		/// </summary>
		public void RefreshMagnify()
		{
			if(Enabled && Active)
				OnUpdateMagnify(_pointLastUpdate);
			else
				Invalidate();
		}
		/// <summary>
		/// Both stored points are set to the lock point, so the next event compares against it
		/// before redrawing.
		/// </summary>
		public void LockOnPoint(Point lockPos)
		{
			_locked = true;
			_pointLastUpdate = lockPos;
			_pointLastLockUpdate = lockPos;
			RefreshMagnify();
		}
		/// <summary>
		/// Freezes on whatever point was last drawn.
		/// </summary>
		public void LockOnCurrent()
		{
			LockOnPoint(_pointLastUpdate);
		}
		/// <summary>
		/// Only clears the flag without redrawing; the next position event resumes following the
		/// pointer.
		/// </summary>
		public void UnlockPoint()
		{
			_locked = false;
		}
		#endregion

		#region Helpers
		protected void OnUpdateCrossPen()
		{
			// The main pen uses CrossHairOpacity as alpha; Color.FromArgb throws for alpha outside
			// 0 to 255.
			Color curColor = Color.FromArgb(CrossHairOpacity,(int)CrossHairColor.R,(int)CrossHairColor.G,(int)CrossHairColor.B);
			_crossPen = new Pen(curColor,CrossHairThickness);
			// The light pen and brush use opacity minus 50, clamped at zero: 150 gives 100, 30
			// gives 0. The pen width is fixed at 30, which DrawCrossHair uses for the Target ring.
			_crossPenLight = new Pen(Color.FromArgb(Math.Max(0,CrossHairOpacity-50),(int)CrossHairColor.R,(int)CrossHairColor.G,(int)CrossHairColor.B),30);
			_crossBrush = new SolidBrush(Color.FromArgb(Math.Max(0,CrossHairOpacity-50),(int)CrossHairColor.R,(int)CrossHairColor.G,(int)CrossHairColor.B));
			RefreshMagnify();
		}

		/// <summary>
		/// Width and height shrink by one so the right and bottom edges fall inside the client
		/// area.
		/// </summary>
		protected override void CalcShape(Rectangle rect)
		{
			rect.Width -=1;rect.Height-=1;
			if(_shape == null)
			{
				// Inset by half the outline thickness so a stroke centred on the path stays inside
				// the control. The shape is built only while _shape is null; later calls reuse it
				// and just copy it to _outline.
				int th=OutlineThickness/2;
				rect.Inflate(-th,-th);
				_shape = GraphicOps.CalcRoundRect(rect,RadiusTopLeft,RadiusTopRight,RadiusBottomRight,RadiusBottomLeft);
			}
			_outline = _shape;
		}
		public void OnUpdateMagnify(System.Drawing.Point screenLoc)
		{
			Win32.POINT pt = new Win32.POINT();
			pt.x = screenLoc.X;
			pt.y = screenLoc.Y;
			// A point over no window returns a zero handle, and nothing is drawn.
			IntPtr hwnd = Win32.WindowFromPoint(pt);
			if(hwnd != IntPtr.Zero)
			{
				// update the shape in case control has changed size
				CalcShape(this.ClientRectangle);
				// Control.FromHandle yields null for windows without a managed control, so only
				// this process's WinForms controls are magnified; the magnifier itself is skipped.
				Control ctrl = Control.FromHandle(hwnd);
				if(ctrl != this)
				{
					if(ctrl != null)
					{
						// The exact runtime type must match; subclasses of ControlType are not
						// accepted.
						if(ControlType == null || ControlType == ctrl.GetType())
						{
							// pt becomes relative to the target window's client area, the
							// coordinate space of the source device context.
							Win32.ScreenToClient(hwnd,ref pt);
							Rectangle imageRect = ImageRect;
							// Half the source span: with ImageRect 126x61 and zoom 2, x2 = 126/4 =
							// 31 and y2 = 61/4 = 15, so a 62x30 source is stretched to 126x61.
							int x2 = imageRect.Width/(2*ZoomLevel);
							int y2 = imageRect.Height/(2*ZoomLevel);
							// Centres the source on the point and clamps it inside the control:
							// pointer (10,200) in a 300x400 control gives x = max(0,-21) = 0 and y
							// = min(185,370) = 185. A control narrower than 2*x2 makes x negative.
							int x = Math.Min(Math.Max(0,pt.x-x2), ctrl.ClientRectangle.Width-2*x2);
							int y = Math.Min(Math.Max(0,pt.y-y2), ctrl.ClientRectangle.Height-2*y2);
							Rectangle sourceRect = new Rectangle(x,y,2*x2,2*y2);
							if(DoubleBuffer)
							{
								Graphics ourGraph = CreateGraphics();
								// drawing on an off-screen buffer to reduce glitchyness
								if(_bmpOffscreen == null || _bmpOffscreen.Width != ClientSize.Width || _bmpOffscreen.Height != ClientSize.Height)
									_bmpOffscreen = new Bitmap(ClientSize.Width,ClientSize.Height,ourGraph);
								Graphics offGraph = Graphics.FromImage(_bmpOffscreen);
								offGraph.SmoothingMode = SmoothingMode.None;
								// clear to background 
								SolidBrush backBrush = new SolidBrush(this.BackColor);
								// Filling first makes the margin around ImageRect show BackColor
								// rather than the previous frame.
								offGraph.FillRectangle(backBrush,ClientRectangle);
								backBrush.Dispose(); backBrush = null;
								// grab the zoomed data
								Graphics dstGraph = ctrl.CreateGraphics();
								IntPtr srcDC = dstGraph.GetHdc();
								IntPtr dstDC = offGraph.GetHdc();
								// The GDI stretch scales the source rectangle by ZoomLevel into
								// ImageRect on the buffer's device context.
								Win32.StretchBlt(dstDC,imageRect.X,imageRect.Y,imageRect.Width,imageRect.Height,
									srcDC,sourceRect.X,sourceRect.Y,sourceRect.Width,sourceRect.Height,(int)CopyPixelOperation.SourceCopy);
								dstGraph.ReleaseHdc(srcDC);
								offGraph.ReleaseHdc(dstDC);
								dstGraph.Dispose();
								dstGraph = null;
								offGraph.SmoothingMode = SmoothingMode.HighQuality;

								Region myClip = new Region(_shape);
								Region oldClip = ourGraph.Clip;
								// clip within the border
								ourGraph.Clip = myClip;
								// draw things on the off-screen buffer
								DrawCrossHair(offGraph);
								ourGraph.Clip = oldClip;
								// The crosshair and the border are drawn directly into the buffer,
								// before the cursor.
								DrawBorder(offGraph);
								ourGraph.Clip = myClip;
								if(ShowCursor)
								{
									// The cursor position is taken from the live pointer, not
									// screenLoc, so while locked it can lie outside the view.
									Point ptCurLoc = ctrl.PointToClient(Control.MousePosition);
									Size cursorSize = ctrl.Cursor.Size;
									if(_drawCursorStretched)
									{
										// The stretched cursor is shifted back by half its scaled
										// size: a 32-pixel cursor at zoom 4 moves left by 32/8 = 4
										// source pixels, which is 16 target pixels.
										Rectangle rc = new Rectangle(((ptCurLoc.X-x-cursorSize.Width/(2*ZoomLevel))*ZoomLevel),((ptCurLoc.Y-y-cursorSize.Height/(2*ZoomLevel))*ZoomLevel),ctrl.Cursor.Size.Width*ZoomLevel,ctrl.Cursor.Size.Height*ZoomLevel);
										ctrl.Cursor.DrawStretched(offGraph,rc);
									}
									else
									{
										// The unstretched cursor keeps its native size; only its
										// offset is scaled, e.g. 10 source pixels right of x at
										// zoom 4 gives 40.
										Rectangle rc = new Rectangle((ptCurLoc.X-x)*ZoomLevel, (ptCurLoc.Y-y)*ZoomLevel, ctrl.Cursor.Size.Width, ctrl.Cursor.Size.Height);
										ctrl.Cursor.Draw(offGraph,rc);
									}
								}
								// Recorded only here, after a completed draw, which the move test
								// and RefreshMagnify depend on.
								_pointLastUpdate = screenLoc;
								// now transfer the updated image
								ourGraph.DrawImageUnscaled(_bmpOffscreen,0,0,_bmpOffscreen.Width,_bmpOffscreen.Height);
								// reset our clip region
								ourGraph.Clip = oldClip;
								myClip.Dispose();
								// cleanup
								ourGraph.Dispose();
								ourGraph = null; 
								offGraph.Dispose();
								offGraph = null; 
							}
							else
							{
								// The unbuffered path draws straight onto the screen, adds no
								// background fill and no cursor, and draws the border before the
								// crosshair.
								Graphics dstGraph = ctrl.CreateGraphics();
								Graphics ourGraph = this.CreateGraphics();
								// grab the zoomed data
								IntPtr srcDC = dstGraph.GetHdc();
								IntPtr dstDC = ourGraph.GetHdc();
								Win32.StretchBlt(dstDC,imageRect.X,imageRect.Y,imageRect.Width,imageRect.Height,
									srcDC,sourceRect.X,sourceRect.Y,sourceRect.Width,sourceRect.Height,(int)CopyPixelOperation.SourceCopy);
								dstGraph.ReleaseHdc(srcDC);
								ourGraph.ReleaseHdc(dstDC);
								DrawBorder(ourGraph);
								DrawCrossHair(ourGraph);
								_pointLastUpdate = screenLoc;
								// cleanup
								ourGraph.Dispose();
								ourGraph = null;
								dstGraph.Dispose();
								dstGraph = null;
							}
						}
					}
				}
			}
		}
		private void DrawBorder(Graphics g)
		{
			// The outline path comes from CalcShape, so it must run before any drawing.
			DrawOutline(g,AllaRia.Core.Graphix.RenderHint.Normal,_outline);
		}
		private void DrawCrossHair(Graphics g)
		{
			int cx = ClientSize.Width/2;
			int cy = ClientSize.Height/2;
			Pen crossPen = CrossHairPen;
			// Both line ends stop at the outline thickness so the strokes do not run over the
			// frame.
			int xMin = OutlineThickness;
			int xMax = OutlineThickness;
			switch(CrossHair)
			{
				// A gap of 10 pixels on each side of the centre keeps the magnified centre pixel
				// uncovered.
				case CrossHairType.Full:
					g.DrawLine(crossPen,new Point(xMin,cy),new Point(cx-10,cy));
					g.DrawLine(crossPen,new Point(cx+10,cy),new Point(ClientSize.Width-xMin,cy));
					g.DrawLine(crossPen,new Point(cx,xMax),new Point(cx,cy-10));
					g.DrawLine(crossPen,new Point(cx,cy+10),new Point(cx,ClientSize.Height-xMax));
					break;
				case CrossHairType.Target:
					g.DrawLine(crossPen,new Point(xMin,cy),new Point(cx-10,cy));
					g.DrawLine(crossPen,new Point(cx+10,cy),new Point(ClientSize.Width-xMin,cy));
					g.DrawLine(crossPen,new Point(cx,xMax),new Point(cx,cy-10));
					g.DrawLine(crossPen,new Point(cx,cy+10),new Point(cx,ClientSize.Height-xMax));
					// A ring 150 pixels across, centred on the control, drawn with the wide light
					// pen.
					g.DrawEllipse(_crossPenLight,cx-75,cy-75,150,150);	
					break;
				case CrossHairType.Small:
					g.DrawLine(crossPen,new Point(cx-10,cy),new Point(cx+10,cy));
					g.DrawLine(crossPen,new Point(cx,cy-10),new Point(cx,cy+10));
					break;
				default:
					break;
			}	
		}
		#endregion

		/// <summary>
		/// OnPaint repaints from the stored buffer rather than grabbing new pixels, so the image
		/// stays frozen until the next OnUpdateMagnify.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Update the outline shape
			CalcShape(ClientRectangle);
			// We only draw with the shape
			Region tmp = e.Graphics.Clip;
			e.Graphics.Clip = new Region(_shape);
			if(_bmpOffscreen != null)
				e.Graphics.DrawImageUnscaled(_bmpOffscreen,0,0,_bmpOffscreen.Width,_bmpOffscreen.Height);
			else
				e.Graphics.FillRectangle(SystemBrushes.ControlDark,ImageRect);
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			DrawCrossHair(e.Graphics);
			// The clip is restored before DrawBorder so the outline stroke is not cut by the
			// shape's own edge.
			e.Graphics.Clip = tmp;
			DrawBorder(e.Graphics);
		}
		#region MenuItems

		private void mi100_Click(object sender, System.EventArgs e)
		{
			ZoomLevel = 1;
		}

		private void mi200_Click(object sender, System.EventArgs e)
		{
			ZoomLevel = 2;
		}

		private void mi400_Click(object sender, System.EventArgs e)
		{
			ZoomLevel = 4;
		}

		private void mi600_Click(object sender, System.EventArgs e)
		{
			ZoomLevel = 6;
		}

		private void mi800_Click(object sender, System.EventArgs e)
		{
			ZoomLevel = 8;
		}

		private void miEnabled_Click(object sender, System.EventArgs e)
		{
			// The tracker's Execute flag is toggled, which stops or restarts position updates.
			Active = !Active;
		}
		private void miLocked_Click(object sender, System.EventArgs e)
		{
			// Locking freezes on the last drawn point, not the current pointer location.
			if(Locked)
				UnlockPoint();
			else
				LockOnCurrent();
		}

		private void miShowCursor_Click(object sender, System.EventArgs e)
		{
			ShowCursor = !ShowCursor;
		}

		private void cmMag_Popup(object sender, System.EventArgs e)
		{
			// Zoom levels other than 1, 2, 4, 6 and 8 leave every zoom item unchecked.
			mi100.Checked = (ZoomLevel==1);
			mi200.Checked = (ZoomLevel==2);
			mi400.Checked = (ZoomLevel==4);
			mi600.Checked = (ZoomLevel==6);
			mi800.Checked = (ZoomLevel==8);
			miShowCursor.Checked = ShowCursor;
			miLocked.Checked = Locked;
			miEnabled.Checked = Active;
		}

		private void miCross_Popup(object sender, System.EventArgs e)
		{
			miCrossNone.Checked = (CrossHair == CrossHairType.None);
			miCrossSmall.Checked = (CrossHair == CrossHairType.Small);
			miCrossFull.Checked = (CrossHair == CrossHairType.Full);
			miCrossTarget.Checked = (CrossHair == CrossHairType.Target);
		}

		private void miCrossNone_Click(object sender, System.EventArgs e)
		{
			CrossHair = CrossHairType.None;
		}

		private void miCrossSmall_Click(object sender, System.EventArgs e)
		{
			CrossHair = CrossHairType.Small;
		}

		private void miCrossFull_Click(object sender, System.EventArgs e)
		{
			CrossHair = CrossHairType.Full;
		}

		private void miCrossTarget_Click(object sender, System.EventArgs e)
		{
			CrossHair = CrossHairType.Target;
		}
		#endregion
	}
}
