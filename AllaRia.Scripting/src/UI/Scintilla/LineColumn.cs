using System;

namespace AllaRia.Scripting.UI.Scintilla
{
    /// <summary>
    /// A structure that combines a line and a character on that line.
    /// </summary>
    public struct LineColumn
    {
        /// <summary>
        /// The line number (zero-indexed). If you want a line number that
        /// is one-indexed,
        /// use the appropriate method in the scintilla class.
        /// </summary>
        public Int32 Line;

        /// <summary>
        /// The character on the line to move to (zero-indexed).
        /// </summary>
        public Int32 Column;

        /// <summary>
        /// Initializes a new instance of the <see cref="LineColumn"/> struct.
        /// </summary>
        /// <param name="line">The line value to set.</param>
        /// <param name="column">The column value to set.</param>
        public LineColumn(Int32 line, Int32 column)
        {
            // Values are stored as given with no range check, so negative or past-end positions
            // are accepted. Both are zero-based, so the first character of the file is line 0,
            // column 0.
            Line = line;
            Column = column;
        }
    }
}
