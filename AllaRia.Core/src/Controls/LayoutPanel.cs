/*
 * Arranges the child controls of a panel using one of several layout modes. The mode, border and
 * spacing setters, together with the panel's Layout event, all call DoLayout, which dispatches to
 * one layout routine; None matches no case, so it moves nothing. CreateForControl builds a panel
 * inside a parent, can move the parent's Panel children into it, and can keep it sized to the
 * parent's client area.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using AllaRia.Core;

namespace AllaRia.Core.Controls
{
	/// <summary>
	/// Summary description for LayoutPanel.
	/// </summary>
	public class LayoutPanel : System.Windows.Forms.Panel
	{
		public enum LayoutType { None, SimpleRepositionPanels, SimpleStretchHoriz, SimpleStretchHorizAnchorLeft, SimpleReposition, Proportional };

		protected LayoutType m_eLayout = LayoutType.SimpleRepositionPanels;
		protected Size m_szBorder = new Size(0, 0);
		protected Size m_szSpacing = new Size(5,5);

		public LayoutType LayoutMethod
		{
			get { return m_eLayout; }
			set { m_eLayout = value; DoLayout(); }
		}

		public Size LayoutBorder
		{ 
			get	{ return m_szBorder; }
			set { m_szBorder = value; DoLayout(); }
		}

		public Size LayoutSpacing
		{
			get { return m_szSpacing; }
			set { m_szSpacing = value; DoLayout(); }
		}
		
		public LayoutPanel(System.ComponentModel.IContainer container)
		{
			// Registers the panel with the supplied container before wiring its events.
			container.Add(this);
			InitializeComponent();
		}
		
		public LayoutPanel()
		{
			InitializeComponent();
		}
		
		private void InitializeComponent()
		{
			this.Resize += new System.EventHandler(this.LayoutPanel_Resize);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.LayoutPanel_Layout);
		}

		public static LayoutPanel CreateForControl(Control p_oParent)
		{
			return CreateForControl(p_oParent, LayoutType.SimpleRepositionPanels, true, true);
		}

		public static LayoutPanel CreateForControl(Control p_oParent, bool bAddControls, bool bResizeToParent)
		{
			return CreateForControl(p_oParent, LayoutType.SimpleRepositionPanels, bAddControls, bResizeToParent);
		}

		public static LayoutPanel CreateForControl(Control p_oParent, LayoutType p_eType, bool bAddControls, bool bResizeToParent)
		{
			LayoutPanel lp = new LayoutPanel();
			lp.LayoutMethod = p_eType;

			if(bAddControls)
				lp.AddPanelsFrom(p_oParent.Controls);

			p_oParent.Controls.Add(lp);

			if(bResizeToParent)
				p_oParent.Resize += new EventHandler(lp.ResizeToParent);

			lp.Location = new Point(0,0);
			lp.Size = p_oParent.ClientRectangle.Size;

			return lp;
		}

		protected void ResizeToParent(object sender, EventArgs args)
		{
			this.Size = this.Parent.ClientRectangle.Size;
		}

		public void AddPanelsFrom(Control.ControlCollection p_oCtrls)
		{
			// Gathers the panels first because adding a control to this panel removes it from
			// p_oCtrls, which would change the collection while the first loop is enumerating it.
			ArrayList  list = new ArrayList();
			foreach(Control ctrl in p_oCtrls)
			{
				if(ctrl is Panel)
					list.Add(ctrl);
			}
			foreach(Control ctrl in list)
				this.Controls.Add(ctrl);
		}

		private void LayoutPanel_Resize(object sender, System.EventArgs e)
		{
		}

		private void LayoutPanel_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
			DoLayout();
		}

		protected void DoLayout()
		{
			switch(LayoutMethod)
			{
				case LayoutType.SimpleRepositionPanels:
					DoSimpleRepositionPanelsLayout();
					break;
				case LayoutType.SimpleStretchHoriz:
					DoSimpleStretchHoriz();
					break;
				case LayoutType.SimpleStretchHorizAnchorLeft:
					DoSimpleStretchHorizAnchorLeft();
					break;
				case LayoutType.SimpleReposition:
					DoSimpleReposition();
					break;
				case LayoutType.Proportional:
					DoProportional();
					break;
			}
		}

		protected void DoSimpleRepositionPanelsLayout()
		{
			// Lays children out in a grid whose column width is the widest child. For example,
			// width 200, border 0, spacing 5 and widest child 60 give (200 + 5) / 65 = 3 columns
			// at x 0, 65 and 130. Rows begin at y 0 regardless of LayoutBorder.Height.
			int nMaxWidth = this.ClientRectangle.Width - 2 * LayoutBorder.Width;

			//  get the maximum width of the controls in the panel
			int nWidth = 0;
			foreach(Control ctrl in this.Controls)
				nWidth = Math.Max(nWidth, ctrl.Width);
			if(nWidth == 0) //  don't want to divide by zero, OR re-perform this
				return;  //  layout if we don't have to

			//  how many item widths can we get in the size we have?
			int nWidthBy = (nMaxWidth + LayoutSpacing.Width) / (nWidth + LayoutSpacing.Width);
			
			int nX = 0;
			int nY = 0;

			//  we'll be using this a lot 
			int nWidthPlusSpacing = nWidth + LayoutSpacing.Width;

			int nMaxHeight = 0;
			foreach(Control ctrl in this.Controls)
			{
				// Each row's height is its tallest child plus the vertical spacing. If no column
				// fits, nWidthBy is 0 and every child gets its own row.
				nMaxHeight = Math.Max(nMaxHeight, ctrl.Height + LayoutSpacing.Height);
				ctrl.Location = new Point(
					nX * nWidth + LayoutBorder.Width + nX*LayoutSpacing.Width, nY);
				nX++;
				if(nX >= nWidthBy)
				{
					nX = 0;
					nY += nMaxHeight;
					nMaxHeight = 0;
				}
			}
		}

		protected void DoSimpleStretchHoriz()
		{
			foreach(Control ctrl in this.Controls)
			{
				ctrl.Location = new Point(LayoutBorder.Width, ctrl.Top);
				ctrl.Size = new Size(this.ClientRectangle.Width - 2*LayoutBorder.Width, ctrl.Height);
			}
		}

		protected void DoSimpleStretchHorizAnchorLeft()
		{
			// Uses the first child's left edge for every child and sizes each child so the same
			// gap is left on the right. An empty panel is left unchanged.
			int nLeft = -1;
			foreach(Control ctrl in this.Controls)
			{
				if(nLeft < 0)
					nLeft = ctrl.Left;
				ctrl.Location = new Point(nLeft, ctrl.Top);
				ctrl.Size = new Size(this.ClientRectangle.Width - 2*nLeft, ctrl.Height);
			}
		}

		protected void DoSimpleReposition()
		{
			int nX = LayoutBorder.Width;
			int nY = LayoutBorder.Height;

			int nRowHeight = 0;
			// Flows visible children left to right, wrapping when a child's right edge would pass
			// the bordered area. For example, border 5 and width 100 put the right limit at 95, so
			// 40-wide children with spacing 5 sit at x 5 and 50, and the third one wraps.
			Rectangle rectPanel = new Rectangle(nX, nY, this.ClientRectangle.Width - 2*nX, this.ClientRectangle.Height - 2*nY);

			foreach(Control ctrl in this.Controls)
			{
				if(!ctrl.Visible)
					continue;
				
				if(nX + ctrl.Width > rectPanel.Right)
				{
					nX = LayoutBorder.Width;
					nY += nRowHeight + LayoutSpacing.Height;
					nRowHeight = 0;
				}

				ctrl.Location = new Point(nX, nY);

				nX += ctrl.Width + LayoutSpacing.Width;
				nRowHeight = Math.Max(nRowHeight, ctrl.Height);
			}
		}

		protected void DoProportional()
		{
			// Proportional layout currently uses the same flow layout as SimpleReposition.
			DoSimpleReposition();
		}
	}
}
