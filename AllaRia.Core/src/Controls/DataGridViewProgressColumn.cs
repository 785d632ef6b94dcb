using System.Windows.Forms;
using System.Drawing;

namespace AllaRia.Core.Controls
{
    /// <summary>
    /// Represents a column of DataGridViewProgressCell cells.
    /// </summary>
    public class DataGridViewProgressColumn : DataGridViewImageColumn
    {
        /// <summary>
        /// Cells compare against this value by exact float equality, so it must be assigned as this
        /// constant, not recomputed.
        /// </summary>
        public const float ProgressIndeterminate = -1.9321e-06F;

        /// <summary>
        /// Gets or sets the color of the progress bar.
        /// </summary>
        public Color BarColor
        {
            // Settings are stored on the cell template, and these accessors assume CellTemplate is
            // a DataGridViewProgressCell.
            get { return ((DataGridViewProgressCell) this.CellTemplate).BarColor; }
            set { ((DataGridViewProgressCell) this.CellTemplate).BarColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the progress bar outline.
        /// </summary>
        public Color BarOutlineColor
        {
            get { return (this.CellTemplate as DataGridViewProgressCell).BarOutlineColor; }
            set { (this.CellTemplate as DataGridViewProgressCell).BarOutlineColor = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating if progress column should
        /// display animated progress bar for indeterminate progress 
        /// (progress value set to <see cref="DataGridViewProgressColumn.ProgressIndeterminate"/> constant)
        /// </summary>
        public bool ShowIndeterminateProgress
        {
            get { return (this.CellTemplate as DataGridViewProgressCell).ShowIndeterminateProgress; }
            set { (this.CellTemplate as DataGridViewProgressCell).ShowIndeterminateProgress = value; }
        }

        /// <summary>
        /// Initializes a new instance of the DataGridViewProgressColumn class.
        /// </summary>
        public DataGridViewProgressColumn()
        {
            // This replaces the image cell template, so new rows get progress cells.
            this.CellTemplate = new DataGridViewProgressCell();
        }
    }
}
