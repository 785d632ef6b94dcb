using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace AllaRia.Core.Controls.Graph
{
	/// <summary>
	/// Saves Graph rendered at a chosen width and height to an image file; the format follows the
	/// file type chosen in the save dialog.
	/// </summary>
	public class GraphExportDlg : Form
	{
		private SparkLineGraph _graph;
		private NumericUpDown nudWidth;
		private NumericUpDown nudHeight;
		private Button btnSave;
		private Button btnCancel;

		private static readonly ImageFormat[] _formats = { ImageFormat.Png, ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Bmp };

		public GraphExportDlg()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			Label lblWidth = new Label();
			Label lblHeight = new Label();
			this.nudWidth = new NumericUpDown();
			this.nudHeight = new NumericUpDown();
			this.btnSave = new Button();
			this.btnCancel = new Button();
			lblWidth.Text = "Width:";
			lblWidth.SetBounds(12, 15, 50, 20);
			lblHeight.Text = "Height:";
			lblHeight.SetBounds(12, 43, 50, 20);
			this.nudWidth.SetBounds(70, 12, 80, 20);
			this.nudWidth.Minimum = 16;
			this.nudWidth.Maximum = 10000;
			this.nudHeight.SetBounds(70, 40, 80, 20);
			this.nudHeight.Minimum = 16;
			this.nudHeight.Maximum = 10000;
			this.btnSave.Text = "Save...";
			this.btnSave.SetBounds(12, 75, 75, 23);
			this.btnSave.Click += new EventHandler(this.btnSave_Click);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.SetBounds(95, 75, 75, 23);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.btnSave;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(184, 110);
			this.Controls.AddRange(new Control[] { lblWidth, lblHeight, this.nudWidth, this.nudHeight, this.btnSave, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Export Graph";
		}

		public SparkLineGraph Graph
		{
			get { return _graph; }
			set { _graph = value; }
		}

		public Size ExportSize
		{
			get { return new Size((int)nudWidth.Value, (int)nudHeight.Value); }
			set
			{
				// NumericUpDown.Value throws outside Minimum..Maximum, so the size is clamped to
				// 16..10000 first; e.g. width 20000 becomes 10000 and 5 becomes 16.
				nudWidth.Value = Math.Max(nudWidth.Minimum, Math.Min(nudWidth.Maximum, value.Width));
				nudHeight.Value = Math.Max(nudHeight.Minimum, Math.Min(nudHeight.Maximum, value.Height));
			}
		}

		/// <summary>
		/// Writes the rendered graph; returns false when the graph could not be rendered.
		/// </summary>
		public bool Export(string filename, ImageFormat format)
		{
			Size size = ExportSize;
			// A null bitmap means the graph could not be rendered; the using block accepts null.
			using (Bitmap bmp = _graph.RenderToBitmap(size.Width, size.Height))
			{
				if (bmp == null) return false;
				bmp.Save(filename, format);
			}
			return true;
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			if (_graph == null) return;
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg|GIF (*.gif)|*.gif|Bitmap (*.bmp)|*.bmp";
				dlg.DefaultExt = "png";
				if (dlg.ShowDialog(this) != DialogResult.OK) return;
				try
				{
					// FilterIndex is 1-based and the filter order matches _formats; e.g. index 2
					// (JPEG) picks _formats[1]. Max keeps an index of 0 in range.
					if (!Export(dlg.FileName, _formats[Math.Max(0, dlg.FilterIndex - 1)]))
					{
						MessageBoxProvider.Instance.Show(this, "The graph could not be rendered.", "Export Error");
						return;
					}
				}
				catch (Exception ex)
				{
					MessageBoxProvider.Instance.Show(this, ex.Message, "Export Error");
					return;
				}
			}
			// OK is set only after a successful write; every failure above leaves the dialog open.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
