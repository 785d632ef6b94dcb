using System;
using System.Drawing;
using System.Drawing.Printing;

namespace AllaRia.Scripting.UI.Scintilla.Printing
{
    /// <summary>
    /// Prints an editor's text in its font, black on white, wrapping long lines within the margins.
    /// </summary>
    public class PrintDocument : System.Drawing.Printing.PrintDocument
    {
        private ScintillaControl _editor;
        /// <summary>
        /// The text split into lines once per print job; _nextLine is the first line not yet
        /// printed.
        /// </summary>
        private string[] _lines;
        private int _nextLine;

        public PrintDocument(ScintillaControl editor)
        {
            _editor = editor;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            // Tabs become TabWidth spaces, and at least one space when TabWidth is zero or
            // negative.
            string tab = new string(' ', Math.Max(1, _editor.TabWidth));
            // Every break style counts, so "\r\n", "\r" and "\n" each end one line.
            _lines = _editor.Text.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\t", tab).Split('\n');
            // Reset so printing the same document again starts from the first line.
            _nextLine = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Rectangle area = e.MarginBounds;
            Font font = _editor.Font;
            float y = area.Top;
            while (_nextLine < _lines.Length)
            {
                // An empty line is measured as a space so it still takes one line of height.
                string line = (_lines[_nextLine].Length == 0) ? " " : _lines[_nextLine];
                // Measuring within the margin width gives the height of the wrapped line.
                SizeF size = e.Graphics.MeasureString(line, font, area.Width);
                // A line that does not fit goes to the next page, except when it is first on the
                // page. Without that exception a line taller than the page would never print, and
                // a new page would be requested forever.
                if (y + size.Height > area.Bottom && y > area.Top)
                    break;
                e.Graphics.DrawString(line, font, Brushes.Black, new RectangleF(area.Left, y, area.Width, size.Height));
                y += size.Height;
                _nextLine++;
            }
            e.HasMorePages = (_nextLine < _lines.Length);
        }
    }
}
