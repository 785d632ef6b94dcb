using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AllaRia.Core.Controls
{
    partial class TabbedControlManager
    {
        private IContainer components;
        private TabControl tbTabControl;
        private ContextMenuStrip cmsTabs;
        private ToolStripMenuItem tsmCloseAll;
        private ToolStripMenuItem tsmClose;
        private ToolStripMenuItem tsmCloseAllBut;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            tbTabControl = new TabControl();
            cmsTabs = new ContextMenuStrip(components);
            tsmCloseAll = new ToolStripMenuItem();
            tsmClose = new ToolStripMenuItem();
            tsmCloseAllBut = new ToolStripMenuItem();
            cmsTabs.SuspendLayout();
            SuspendLayout();
            // 
            // tbTabControl
            // 
            tbTabControl.ContextMenuStrip = cmsTabs;
            tbTabControl.Location = new Point(12, 17);
            tbTabControl.Name = "tbTabControl";
            tbTabControl.SelectedIndex = 0;
            tbTabControl.Size = new Size(186, 114);
            tbTabControl.TabIndex = 0;
            // 
            // cmsTabs
            // 
            cmsTabs.Items.AddRange(new ToolStripItem[]
                                       {
                                           tsmClose,
                                           tsmCloseAllBut,
                                           tsmCloseAll
                                       });
            cmsTabs.Name = "cmsTabs";
            cmsTabs.Size = new Size(210, 92);
            // 
            // tsmCloseAll
            // 
            tsmCloseAll.Name = "tsmCloseAll";
            tsmCloseAll.Size = new Size(209, 22);
            tsmCloseAll.Text = "Close All Tabs";
            tsmCloseAll.Click += tsmCloseAll_Click;
            // 
            // tsmClose
            // 
            tsmClose.Name = "tsmClose";
            tsmClose.Size = new Size(209, 22);
            tsmClose.Text = "Close Selected Tab";
            tsmClose.Click += tsmClose_Click;
            // 
            // tsmCloseAllBut
            // 
            tsmCloseAllBut.Name = "tsmCloseAllBut";
            tsmCloseAllBut.Size = new Size(209, 22);
            tsmCloseAllBut.Text = "Close All But Selected Tab";
            tsmCloseAllBut.Click += tsmCloseAllBut_Click;
            // 
            // TabbedControlManager
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tbTabControl);
            Name = "TabbedControlManager";
            Size = new Size(216, 148);
            cmsTabs.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
