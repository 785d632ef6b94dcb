using System;
using System.Drawing;
using System.Collections.Generic;

namespace AllaRia.Scripting.UI.Scintilla
{
    /// <summary>
    /// Represents a margin within the Scintilla control.
    /// </summary>
    public class Margin
    {
        /// <summary>
        /// The total number of margins available.
        /// </summary>
        public const Int32 NumberOfAvailableMargins = 5;

        /// <summary>
        /// The index of this margin.
        /// </summary>
        protected Int32 _index;

        /// <summary>
        /// The parent control.
        /// </summary>
        protected ScintillaControl _parent;

        public Int32 Index { get { return _index; } }

        public ScintillaControl Parent { get { return _parent; } }

        /// <summary>
        /// Creates a margin with the given parent and index.
        /// </summary>
        /// <param name="parent">The parent Scintilla control.</param>
        /// <param name="index">The index of the margin to wrap.</param>
        public Margin(ScintillaControl parent, Int32 index)
        {
            _parent = parent;
            _index = index;
        }

        public void SetBackgroundColor(Color backgroundColor)
        {
            if (Index == 2)
            {
                // Margin 2 gets its colour from the fold-margin setting rather than a style, so
                // this path is kept apart from the others.
                Parent.SetFoldMarginColor(true, Utilities.ColorToRgb(backgroundColor));
            }
            else
            {
                // Every other margin shares style 33, so setting the background here changes all
                // non-fold margins at once, not just this index.
                Parent.StyleSetBack(
                    33,
                    Utilities.ColorToRgb(backgroundColor));
            }
        }

        public void SetForeColor(Color foreColor)
        {
            if (Index == 2)
            {
                // The fold margin's second colour is set through the highlight colour, so
                // foreground means that colour for margin 2.
                Parent.SetFoldMarginHiColor(true, Utilities.ColorToRgb(foreColor));
            }
            else
            {
                // Shared style 33 again: the foreground applies to every margin except 2.
                Parent.StyleSetFore(
                    33,
                    Utilities.ColorToRgb(foreColor));
            }
        }

        public void SetFont(String fontName, Int32 pointSize)
        {
            // Applies to style 33 for any index, including 2, so every margin that uses this style
            // changes together.
            Parent.StyleSetFont(
                33,
                fontName);

            Parent.StyleSetSize(
                33,
                pointSize);
        }

        public void SetWidth(Int32 width)
        {
            // Width is the only setting here that is truly per index.
            Parent.MarginWidthN(Index, width);
        }

        public Int32 GetWidth()
        {
            return Parent.MarginWidthN(Index);
        }
    }

    /// <summary>
    /// Represents a collection of margins.
    /// </summary>
    public class Margins : List<Margin>
    {
        /// <summary>
        /// The parent Scintilla control.
        /// </summary>
        protected ScintillaControl _parent;

        /// <summary>
        /// The parent Scintilla control.
        /// </summary>
        public ScintillaControl Control { get { return _parent; } }

        /// <summary>
        /// Initializes the margins collection.
        /// </summary>
        public Margins(ScintillaControl parent)
        {
            _parent = parent;

            // Indices run from 0 to 4, so the list position always equals Margin.Index.
            for (Int32 iMargin = 0;
                iMargin < Margin.NumberOfAvailableMargins;
                iMargin++)
            {
                Add(new Margin(Control, iMargin));
            }
        }

        /// <summary>
        /// Allows access to the standardly defined margins by index.
        /// </summary>
        public Margin this[DefinedMargins margin]
        {
            // Relies on the enum values matching list positions; a value outside 0 to 4 throws
            // ArgumentOutOfRangeException.
            get { return base[(Int32)margin]; }
        }
    }
}
