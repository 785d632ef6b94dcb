// Stand-in for DevComponents DotNetBar: Office2007Form is a plain Windows Forms Form.
using System;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class Office2007Form : Form
    {
        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// Mono raises FormClosing with UserClosing when DialogResult is set on a modal form;
        /// .NET reports such a close as CloseReason.None, which is what handlers expect.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (IsMono && Modal && DialogResult != DialogResult.None && e.CloseReason == CloseReason.UserClosing)
            {
                FormClosingEventArgs e2 = new FormClosingEventArgs(CloseReason.None, e.Cancel);
                base.OnFormClosing(e2);
                e.Cancel = e2.Cancel;
                return;
            }
            base.OnFormClosing(e);
        }
    }
}
