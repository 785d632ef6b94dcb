using System;
using System.Windows.Forms;
using System.ComponentModel;
using AllaRia.Core.Controls.Design;
using System.Design;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AllaRia.Core.Controls
{
    /// <summary>
    /// Represents a System.Windows.Forms.DataGridViewCell that displays a progress bar as its content.
    /// </summary>
    public class DataGridViewProgressCell : DataGridViewImageCell
    {
        private bool _showIndeterminateProgress;

        /// <summary>
        /// Get or sets the color of the progress bar.
        /// </summary>
        public Color BarColor
        {
            get { return _barColor; }
            set { _barColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the progress bar outline.
        /// </summary>
        public Color BarOutlineColor
        {
            get { return _barOutlineColor; }
            set { _barOutlineColor = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating if progress cell should
        /// display animated progress bar for indeterminate progress 
        /// (progress value set to <see cref="DataGridViewProgressColumn.ProgressIndeterminate"/> constant)
        /// </summary>
        public bool ShowIndeterminateProgress
        {
            get { return _showIndeterminateProgress; }
            set { _showIndeterminateProgress = value; }
        }

        private static Image emptyImage;

        static DataGridViewProgressCell()
        {
            emptyImage = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        }

        /// <summary>
        /// Initializes a new instance of the DataGridViewProgressCell class.
        /// </summary>
        public DataGridViewProgressCell()
        {
            // Paint converts the value to float. Null paints as zero, and int or double values
            // are converted.
            this.ValueType = typeof(float);            
        }

        /// <summary>
        /// Copies the bar settings too, so cells made from the column's template show them.
        /// </summary>
        public override object Clone()
        {
            DataGridViewProgressCell cell = (DataGridViewProgressCell)base.Clone();
            cell.BarColor = this.BarColor;
            cell.BarOutlineColor = this.BarOutlineColor;
            cell.ShowIndeterminateProgress = this.ShowIndeterminateProgress;
            return cell;
        }

        private Color _barColor = Color.FromArgb(163, 189, 242);
        private Color _barOutlineColor = Color.Transparent;

        /// <summary>
        /// This ignores the value so the base image cell never tries to render the float as an
        /// image.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            return emptyImage;
        }

        protected override void Paint(Graphics g, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            float progressVal = (value == null || value is DBNull) ? 0f : Convert.ToSingle(value);
            // The value is a percent, so 45 becomes 0.45.
            float percentage = progressVal / 100.0f;
            
            // Removing ContentForeground lets the base draw the background, border and selection,
            // but not the image.
            base.Paint(g, clipBounds, cellBounds, 
                rowIndex, cellState, value, formattedValue, errorText, 
                cellStyle, advancedBorderStyle, 
                paintParts & (~DataGridViewPaintParts.ContentForeground));

            Size borderSize = new Size(2, 2);
            // For a 100x20 cell at (0,0), the outline is (2,2,94,14). At 45%, the bar width is
            // Convert.ToInt32(0.45*100 - 4) = 41.
            Rectangle barOutline = new Rectangle(
                cellBounds.X + borderSize.Width,
                cellBounds.Y + borderSize.Height, 
                cellBounds.Width - 2 * (borderSize.Width + 1),
                cellBounds.Height - 2 * (borderSize.Height + 1));
            Rectangle barBounds = barOutline;
            barBounds.Width = Convert.ToInt32(percentage * cellBounds.Width - 2 * borderSize.Width);
            // A one-pixel DrawRectangle covers one row more than the rectangle's height and
            // FillRectangle does not. The extra pixel lets the fill reach the outline's bottom
            // edge.
            barBounds.Height += 1;

            OnDrawCellContent(g, 
                barOutline, barBounds, 
                progressVal, rowIndex,
                cellStyle);
        }

        /// <summary>
        /// Subclasses override this to change how the bar and caption are drawn, using the
        /// rectangles already computed by Paint.
        /// </summary>
        protected virtual void OnDrawCellContent(Graphics g,
            Rectangle barOutline, Rectangle barBounds, 
            float progressVal, int rowIndex,
            DataGridViewCellStyle cellStyle)
        {
            // Math.Abs keeps negative values from showing a minus sign. The number is formatted
            // with the current culture, so 12.5 shows as "12.5%" in a culture that uses a dot.
            string caption = String.Format("{0}%", Math.Abs(progressVal));

            // show text
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            Brush brushFore = new SolidBrush(cellStyle.ForeColor);
            
            // Only non-negative values draw a bar, and negative values never do.
            if (progressVal >= 0)
            {
                // show progress bar
                Brush brushBar = new SolidBrush(this.BarColor);
                // Color equality also compares named state, so Color.FromArgb(0, 255, 255, 255) is
                // not equal to Color.Transparent and still draws an outline.
                if (this.BarOutlineColor != Color.Transparent)
                {
                    g.DrawRectangle(new Pen(BarOutlineColor, 1.0f), barOutline);
                }
                g.FillRectangle(brushBar, barBounds);
                g.DrawString(caption, cellStyle.Font, brushFore, 
                    barOutline, sf);
            }
            else
            {
                // A negative value gets its caption only when ShowIndeterminateProgress is on and
                // it differs from the constant. The constant itself draws nothing beyond the base
                // background.
                if (this.ShowIndeterminateProgress &&   
                    progressVal != DataGridViewProgressColumn.ProgressIndeterminate)
                {
                    // The caption on the current row uses the selection fore colour.
                    g.DrawString(caption, cellStyle.Font,
                        this.DataGridView.CurrentRow != null && this.DataGridView.CurrentRow.Index == rowIndex ? new SolidBrush(cellStyle.SelectionForeColor) : brushFore,
                        barOutline, sf);
                }
            }
        }

    }
}
