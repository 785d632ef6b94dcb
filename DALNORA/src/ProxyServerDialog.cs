/*
 * Lets the user edit proxy server settings through an embedded info control that holds the
 * ServerInfo value. On OK, the screen is copied back into that value only after validation passes.
 */
using System;
using System.Windows.Forms;
using AllaRia.WebServices;

namespace DALNORA {
    public partial class ProxyServerDialog : DevComponents.DotNetBar.Office2007Form {
        /// <summary>
        /// Reads and writes the embedded control's settings directly, so the value given to the
        /// constructor is what the control shows.
        /// </summary>
        public ProxyServerInfo ServerInfo {
            get { return this.proxyServerInfoControl1.ServerInfo; }
            set { this.proxyServerInfoControl1.ServerInfo = value; }
        }

        public ProxyServerDialog() : this(null) {
        }

        public ProxyServerDialog(ProxyServerInfo info) {
            InitializeComponent();
            this.ServerInfo = info;
        }

        private void ProxyServerDialog_Load(object sender, EventArgs e) {
            this.proxyServerInfoControl1.ServerInfo = this.ServerInfo;
        }

        /// <summary>
        /// OK does nothing while validation fails. On success, the control copies the screen into
        /// its settings before the dialog closes with OK.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e) {
            if(!this.IsValid()) {
                return;
            }
            this.proxyServerInfoControl1.FromScreen();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public bool IsValid() {
            return this.proxyServerInfoControl1.IsValid(false);
        }
    }
}
