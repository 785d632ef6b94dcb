/*
 * Opens a fixed-size dialog form that holds no controls of its own.
 */
using System.Windows.Forms;

namespace DALNORA {
    public partial class TextEditForm : DevComponents.DotNetBar.Office2007Form {
        public TextEditForm() {
            InitializeComponent();
        }
    }
}
