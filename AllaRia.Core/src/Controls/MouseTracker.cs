using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AllaRia.Core.Controls
{
	/// <summary>
	/// Fires events whenever the mouse position changes
	/// </summary>
	[DefaultEvent("PositionChange"), Description("Fires events whenever the mouse position changes")]
	public class MouseTracker : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Location of the cursor and relationship to parent process
		/// </summary>
		public class PositionEventArgs : EventArgs
		{
			/// <summary>
			/// Screen coordinates of the cursor.
			/// </summary>
			public Point Location;
			public ProcessLocation ProcessLocation;
			/// <summary>
			/// Id of the process owning the window under the cursor.
			/// </summary>
			public Int32 ProcessId;

			public PositionEventArgs()
			{
			}

			public PositionEventArgs(Point location, ProcessLocation processLocation, Int32 processId)
			{
				Location = location;
				ProcessLocation = processLocation;
				ProcessId = processId;
			}

			// checks configured mouse buttons to determine mouse button is down
			public Boolean IsLeftMouseDown()
			{
				return IsKeyDown(Win32.VK_LBUTTON);
			}

			public Boolean IsRightMouseDown()
			{
				return IsKeyDown(Win32.VK_RBUTTON);
			}

			public Boolean IsMiddleMouseDown()
			{
				return IsKeyDown(Win32.VK_MBUTTON);
			}

			/// <summary>
			/// GetAsyncKeyState sets the high bit (0x8000) while the key is held down.
			/// </summary>
			public Boolean IsKeyDown(Int32 p_nVirtKey)
			{
				Int32 nResult = Win32.GetAsyncKeyState(p_nVirtKey);

				return ((nResult & 0x8000) != 0);
			}

		}

		/// <summary>
		/// Status on whether the cursor is inside of the parent application or external
		/// </summary>
		public enum ProcessLocation
		{
			ParentProcess = 0,
			ForeignProcess = 1
			}

		/// <summary>
		/// We use asynchronous events to broadcast mouse position
		/// </summary>
		public delegate void PositionEventHandler(Object sender, PositionEventArgs args);

		/// <summary>
		/// Fired whenever the mouse position changed
		/// </summary>
		[Description("Fired whenever the mouse position changes")]
		public event PositionEventHandler PositionChange;

		#region Properties
		/// <summary>
		/// Starts/Stops tracking of mouse positions
		/// </summary>
		[Browsable(false), Description("Starts/Stops tracking of mouse positions")]
		public virtual Boolean Execute
		{
			// Reads the timer itself, while IsExecuting returns the flag stored beside it.
			get { return _timer.Enabled; }
			set
			{
				_timer.Enabled = value;
				_isExecuting = value;
			}
		}

		/// <summary>
		/// Determines if the control is currently tracking mouse positions
		/// </summary>
		[Browsable(false), Description("Determines if the control is currently tracking mouse positions")]
		public Boolean IsExecuting
		{
			get { return _isExecuting; }
		}

		/// <summary>
		/// Update interval in milliseconds
		/// </summary>
		[DefaultValue(500), Description("Update interval in milliseconds")]
		public Int32 UpdateInterval
		{
			get { return _timer.Interval; }
			set { _timer.Interval = value; }
		}
		#endregion


		/// <summary>
		/// Raised on every tick, whether or not the cursor moved.
		/// </summary>
		private void timer_Tick(object sender, System.EventArgs e)
		{
			Win32.POINT lpPoint;
			lpPoint.x = lpPoint.y = 0;

			// get our mouse position
			Win32.GetCursorPos(ref lpPoint);

			// Compared with this control's owning process to tell whether the cursor is over the
			// host application.
			Int32 childProcessId;
			GetWindowProcessId(new IntPtr(Win32.WindowFromPoint(lpPoint.x, lpPoint.y)), out childProcessId);
			Int32 parentProcessId;
			GetWindowProcessId(this.Handle, out parentProcessId);

			if (PositionChange != null)
			{
				// Events are raised on the UI thread by the Forms timer, not asynchronously.
				PositionChange(this, new PositionEventArgs(new Point(lpPoint.x, lpPoint.y), (parentProcessId == childProcessId) ? ProcessLocation.ParentProcess : ProcessLocation.ForeignProcess, childProcessId));
			}
		}

		public MouseTracker()
		{
			InitializeComponent();
		}

		protected override void Dispose(Boolean disposing)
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


		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._timer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			//
			// _timer
			//
			_timer.Interval = 500;
			_timer.Tick += new System.EventHandler(timer_Tick);
			//
			// MouseTracker
			//
			this.Name = "MouseTracker";
			this.ResumeLayout(false);
		}
		#endregion

		#region Private Data
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Timer  _timer;
		private Boolean _isExecuting;

		[DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
		private static extern Int32 GetWindowProcessId(IntPtr hWnd, out Int32 processId);
		#endregion

	}
}
