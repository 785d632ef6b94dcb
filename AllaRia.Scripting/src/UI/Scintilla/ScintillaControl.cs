// Stands in for the native Scintilla editing control (SciLexer.dll), which cannot run under Mono.
// Written on a RichTextBox with the members the editors use. Text, selection, positions, lines,
// undo/redo, clipboard, find, the save point and the modification events work on the text (a line
// break counts as one position; Text gives the line breaks the loaded text had). Styling members
// (lexer styles, markers, margins, folding, pixmaps) keep their values and draw nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using AllaRia.Scripting.UI.Scintilla.Configuration;
using AllaRia.Scripting.UI.Scintilla.Enums;
using AllaRia.Scripting.UI.Scintilla.TextStyling;

namespace AllaRia.Scripting.UI.Scintilla
{
    public class ScintillaControl : RichTextBox
    {
        #region Variables
        /// <summary>
        /// One undo step: at Pos, Removed was replaced by Inserted. Positions count a line break as
        /// one.
        /// </summary>
        private class TextChange
        {
            public int Pos;
            public string Removed;
            public string Inserted;
        }

        /// <summary>
        /// The text as of the last handled change. Diffing the new text against it gives each
        /// change; positions, lines and find read it.
        /// </summary>
        private string _shadow = String.Empty;
        private List<TextChange> _undo = new List<TextChange>();
        private List<TextChange> _redo = new List<TextChange>();
        /// <summary>
        /// The undo count at which the text equals the saved text; -1 means that state can no
        /// longer be reached.
        /// </summary>
        private int _savePoint = 0;
        /// <summary>
        /// Set while undo or redo writes the text, so OnTextChanged does not record that change
        /// again.
        /// </summary>
        private bool _applying;
        private bool _inModified;
        /// <summary>
        /// Set when TextChanged was already passed on while Modified handlers ran, so the outer
        /// call does not raise it a second time.
        /// </summary>
        private bool _textChangedRaised;
        private int _groupDepth;
        /// <summary>
        /// Text and undo count taken at the outermost BeginUndoAction.
        /// </summary>
        private string _groupText;
        private int _groupCount;
        /// <summary>
        /// The break style of the last text set; Text and Copy put it back in place of '\n'.
        /// </summary>
        private string _eol = Environment.NewLine;

        private Dictionary<Keys, ToolStripMenuItem> _shortcuts = new Dictionary<Keys, ToolStripMenuItem>();
        private Margins _margins;
        /// <summary>
        /// One width per margin; index 1 starts at 16 pixels.
        /// </summary>
        private int[] _marginWidths = new int[Scintilla.Margin.NumberOfAvailableMargins] { 0, 16, 0, 0, 0 };
        private Dictionary<int, TextStyle> _styles = new Dictionary<int, TextStyle>();
        private Dictionary<int, Image> _markerImages = new Dictionary<int, Image>();
        private Dictionary<int, int> _markerBack = new Dictionary<int, int>();
        private List<KeyValuePair<int, int>> _markers = new List<KeyValuePair<int, int>>();
        private Dictionary<int, Image> _images = new Dictionary<int, Image>();

        private ToolStripDropDown _acPopup;
        private ListBox _acList;
        private int _acStart;

        private static PixmapList _pixmaps = new PixmapList();
        #endregion

        #region Ctor
        public ScintillaControl()
        {
            _margins = new Margins(this);
            base.WordWrap = false;
            AcceptsTab = true;
            DetectUrls = false;
            HideSelection = false;
            Font = new Font(FontFamily.GenericMonospace, 9f);
        }
        #endregion

        #region Events
        public new event EventHandler<ModifiedEventArgs> Modified;
        public event EventHandler<SavePointReachedEventArgs> SavePointReached;

        protected virtual void OnModified(ModifiedEventArgs e)
        {
            if (Modified != null)
                Modified(this, e);
        }

        protected virtual void OnSavePointReached(SavePointReachedEventArgs e)
        {
            if (SavePointReached != null)
                SavePointReached(this, e);
        }
        #endregion

        #region Text and modification tracking
        /// <summary>
        /// The control holds '\n' line breaks; Text gives back the breaks of the last text set.
        /// </summary>
        public override string Text
        {
            get
            {
                string text = base.Text;
                return (_eol == "\n") ? text : text.Replace("\n", _eol);
            }
            set
            {
                value = value ?? String.Empty;
                // The first break decides the style: "a\r\nb" finds '\r' at 1 followed by '\n',
                // giving "\r\n". Text with no break keeps the previous style.
                int ix = value.IndexOfAny(new char[] { '\r', '\n' });
                if (ix >= 0)
                    _eol = (value[ix] == '\n') ? "\n" : (ix + 1 < value.Length && value[ix + 1] == '\n' ? "\r\n" : "\r");
                // This goes through OnTextChanged like any edit, so setting Text is recorded in
                // undo.
                base.Text = Normalize(value);
            }
        }

        private static string Normalize(string text)
        {
            return text.Replace("\r\n", "\n").Replace('\r', '\n');
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // A TextChanged that comes while Modified handlers run is passed on at once, without
            // recording or a second Modified.
            if (_inModified)
            {
                _textChangedRaised = true;
                base.OnTextChanged(e);
                return;
            }
            string now = base.Text;
            // Events that leave the text as it was record nothing and raise no Modified.
            if (now == _shadow)
            {
                base.OnTextChanged(e);
                return;
            }
            // Undo and redo keep their own history, so their changes are not recorded.
            if (!_applying)
                RecordChange(_shadow, now);
            _shadow = now;
            // Mono repaints too little after an edit (lines below a new line break, text typed
            // after a tab), so the whole control is repainted.
            Invalidate();

            _textChangedRaised = false;
            _inModified = true;
            try
            {
                OnModified(new ModifiedEventArgs());
            }
            finally
            {
                _inModified = false;
            }
            if (!_textChangedRaised)
                base.OnTextChanged(e);

            // Not raised during undo or redo; ApplyChange raises it itself.
            if (_savePoint == _undo.Count && !_applying)
                OnSavePointReached(new SavePointReachedEventArgs());
        }

        /// <summary>
        /// The change is what lies between the common prefix and the common suffix. "abcd" to
        /// "abXd" gives pre 2 and suf 1, so "c" is replaced by "X" at 2.
        /// </summary>
        private void RecordChange(string before, string after)
        {
            int pre = 0;
            int max = Math.Min(before.Length, after.Length);
            while (pre < max && before[pre] == after[pre])
                pre++;
            int suf = 0;
            // The suffix is limited to max - pre so it never overlaps the prefix. "aa" to "aaa"
            // gives pre 2 and suf 0, which inserts "a" at 2.
            while (suf < max - pre && before[before.Length - 1 - suf] == after[after.Length - 1 - suf])
                suf++;

            TextChange change = new TextChange();
            change.Pos = pre;
            change.Removed = before.Substring(pre, before.Length - pre - suf);
            change.Inserted = after.Substring(pre, after.Length - pre - suf);

            _redo.Clear();
            // A new edit after undoing past the save point clears redo, so the saved text cannot
            // come back.
            if (_savePoint > _undo.Count)
                _savePoint = -1;

            // Typing runs are undone together, as Scintilla does; never across the save point.
            TextChange last = (_undo.Count > 0) ? _undo[_undo.Count - 1] : null;
            // Only single-character insertions, other than a line break, merge. They must come
            // right after the last insertion and outside a group: typing "a" at 5 and then "b" at
            // 6 gives one step inserting "ab" at 5.
            if (last != null && _groupDepth == 0 && _savePoint != _undo.Count &&
                change.Removed.Length == 0 && last.Removed.Length == 0 &&
                change.Inserted.Length == 1 && change.Inserted != "\n" &&
                last.Pos + last.Inserted.Length == change.Pos)
            {
                last.Inserted += change.Inserted;
                return;
            }
            _undo.Add(change);
        }

        /// <summary>
        /// Replaces a range while undo or redo runs, so the change is not recorded again.
        /// </summary>
        private void ApplyChange(int pos, int length, string text)
        {
            // The text expected from the history. If setting SelectedText leaves anything else,
            // the whole text is set so the control matches the history.
            string expected = _shadow.Substring(0, pos) + text + _shadow.Substring(pos + length);
            _applying = true;
            try
            {
                Select(pos, length);
                SelectedText = text;
                if (base.Text != expected)
                    base.Text = expected;
            }
            finally
            {
                _applying = false;
            }
            Select(pos + text.Length, 0);
            // Undo or redo that lands on the save point raises SavePointReached here, since
            // OnTextChanged skips it while _applying.
            if (_savePoint == _undo.Count)
                OnSavePointReached(new SavePointReachedEventArgs());
        }

        public void BeginUndoAction()
        {
            // Only the outermost call takes the snapshot; nested calls just count depth.
            if (_groupDepth++ == 0)
            {
                _groupText = _shadow;
                _groupCount = _undo.Count;
            }
        }

        public void EndUndoAction()
        {
            // An End with no Begin is ignored, and inner Ends only count down.
            if (_groupDepth == 0 || --_groupDepth > 0)
                return;
            // Two or more steps since the Begin become one step, diffed from the text at Begin.
            // Zero or one step is left as it is.
            if (_undo.Count > _groupCount + 1)
            {
                _undo.RemoveRange(_groupCount, _undo.Count - _groupCount);
                // A save point inside the merged steps no longer matches any undo count.
                if (_savePoint > _groupCount)
                    _savePoint = -1;
                RecordChange(_groupText, _shadow);
            }
        }
        #endregion

        #region Undo, redo, save point
        public new bool CanUndo
        {
            // Read-only blocks undo and redo as well as typing.
            get { return _undo.Count > 0 && !IsReadOnly; }
        }

        public new bool CanRedo
        {
            get { return _redo.Count > 0 && !IsReadOnly; }
        }

        public new void Undo()
        {
            if (!CanUndo)
                return;
            TextChange change = _undo[_undo.Count - 1];
            _undo.RemoveAt(_undo.Count - 1);
            _redo.Add(change);
            // Undo takes Inserted out and puts Removed back; Redo does the reverse.
            ApplyChange(change.Pos, change.Inserted.Length, change.Removed);
        }

        public new void Redo()
        {
            if (!CanRedo)
                return;
            TextChange change = _redo[_redo.Count - 1];
            _redo.RemoveAt(_redo.Count - 1);
            _undo.Add(change);
            ApplyChange(change.Pos, change.Removed.Length, change.Inserted);
        }

        /// <summary>
        /// Forgets the history and makes the current text the save point, without raising
        /// SavePointReached.
        /// </summary>
        public void EmptyUndoBuffer()
        {
            _undo.Clear();
            _redo.Clear();
            // 0 matches the empty history, so the current text counts as saved.
            _savePoint = 0;
        }

        public void SetSavePoint()
        {
            _savePoint = _undo.Count;
            OnSavePointReached(new SavePointReachedEventArgs());
        }
        #endregion

        #region Selection and clipboard
        public int SelectionEnd
        {
            // The end is derived from the start and the selected length, both counted on '\n'
            // text.
            get { return SelectionStart + SelectedText.Length; }
            set
            {
                int start = SelectionStart;
                // A value before the start collapses the selection to a caret at that value.
                if (value < start)
                    Select(value, 0);
                else
                    Select(start, value - start);
            }
        }

        public void ReplaceSelection(string text)
        {
            if (IsReadOnly)
                return;
            int start = SelectionStart;
            // Breaks become '\n' so every break stays one position, as in _shadow.
            text = Normalize(text ?? String.Empty);
            string expected = _shadow.Substring(0, start) + text + _shadow.Substring(start + SelectedText.Length);
            SelectedText = text;
            if (base.Text != expected)
            {
                base.Text = expected;
                // The caret goes after the new text only when the whole text had to be set.
                Select(start + text.Length, 0);
            }
        }

        public new bool CanPaste
        {
            get { return !IsReadOnly && Clipboard.ContainsText(); }
        }

        public new void Copy()
        {
            if (SelectedText.Length > 0)
                Clipboard.SetText(SelectedText.Replace("\n", _eol));
        }

        public new void Cut()
        {
            if (SelectedText.Length > 0 && !IsReadOnly)
            {
                Copy();
                ReplaceSelection(String.Empty);
            }
        }

        public new void Paste()
        {
            if (CanPaste)
                ReplaceSelection(Clipboard.GetText());
        }

        public bool IsReadOnly
        {
            get { return base.ReadOnly; }
            set { base.ReadOnly = value; }
        }
        #endregion

        #region Lines and positions
        public int LineCount
        {
            // Lines are breaks plus one, so empty text has one line.
            get { return CountLines(_shadow, _shadow.Length) + 1; }
        }

        private static int CountLines(string text, int end)
        {
            int n = 0;
            for (int i = 0; i < end && i < text.Length; i++)
                if (text[i] == '\n')
                    n++;
            return n;
        }

        public int LineFromPosition(int pos)
        {
            // The 0-based line is the number of breaks before pos. A pos past the end counts every
            // break.
            return CountLines(_shadow, pos);
        }

        /// <summary>
        /// Start of a 0-based line; -1 past the last line.
        /// </summary>
        public int PositionFromLine(int line)
        {
            if (line <= 0)
                return 0;
            int pos = 0;
            for (int n = 0; n < line; n++)
            {
                pos = _shadow.IndexOf('\n', pos) + 1;
                if (pos == 0)
                    return -1;
            }
            return pos;
        }

        public void GotoLine(int line)
        {
            // The line is clamped to 0..LineCount-1, so PositionFromLine never returns -1 here.
            int pos = PositionFromLine(Math.Max(0, Math.Min(line, LineCount - 1)));
            Select(Math.Max(pos, 0), 0);
            ScrollCaret();
        }

        public void ScrollCaret()
        {
            ScrollToCaret();
        }
        #endregion

        #region Find
        /// <summary>
        /// Finds text between range.cpMin and range.cpMax, searching backwards when cpMin is the
        /// larger. Flags are FindOption values. Not found gives cpMin = cpMax = -1.
        /// </summary>
        public CharacterRange FindText(int flags, CharacterRange range, string text)
        {
            CharacterRange found = new CharacterRange();
            found.cpMin = found.cpMax = -1;
            if (String.IsNullOrEmpty(text))
                return found;

            // Plain search text is escaped so it matches literally.
            string pattern = ((flags & (int)FindOption.RegularExpression) != 0) ? text : Regex.Escape(text);
            // The pattern sits in a group so an alternation stays inside the word checks: "a|b" as
            // a whole word gives (?<!\w)(?:a|b)(?!\w).
            if ((flags & ((int)FindOption.WholeWord | (int)FindOption.WordStart)) != 0)
                pattern = @"(?<!\w)(?:" + pattern + ")";
            if ((flags & (int)FindOption.WholeWord) != 0)
                pattern += @"(?!\w)";
            // Multiline lets ^ and $ match at every line.
            RegexOptions options = RegexOptions.Multiline;
            if ((flags & (int)FindOption.MatchCase) == 0)
                options |= RegexOptions.IgnoreCase;
            bool backwards = range.cpMin > range.cpMax;
            // Searching backwards matches right to left, so the match nearest the end of the range
            // is found.
            if (backwards)
                options |= RegexOptions.RightToLeft;

            // Both ends are clamped to 0..length in either order, so max - min is never negative.
            int min = Math.Max(0, Math.Min(Math.Min(range.cpMin, range.cpMax), _shadow.Length));
            int max = Math.Max(0, Math.Min(Math.Max(range.cpMin, range.cpMax), _shadow.Length));
            Match m = new Regex(pattern, options).Match(_shadow, min, max - min);
            if (m.Success)
            {
                found.cpMin = m.Index;
                found.cpMax = m.Index + m.Length;
            }
            return found;
        }
        #endregion

        #region Editing options
        private int _wrapMode;
        public int WrapMode
        {
            get { return _wrapMode; }
            set
            {
                _wrapMode = value;
                // WrapMode 0 means no wrap; any other value wraps at words.
                base.WordWrap = (value != 0);
            }
        }

        private int _tabWidth = 8;
        public int TabWidth
        {
            get { return _tabWidth; }
            set { _tabWidth = value; }
        }

        private int _indent;
        public int Indent
        {
            get { return _indent; }
            set { _indent = value; }
        }

        private bool _smartIndent;
        public bool SmartIndentingEnabled
        {
            get { return _smartIndent; }
            set { _smartIndent = value; }
        }

        public int CodePage
        {
            get { return 0; }
        }

        private string _language;
        /// <summary>
        /// Language id ("cs", "vb", "xml", ...); natively this picks the lexer and its styles.
        /// </summary>
        public string ConfigurationLanguage
        {
            get { return _language; }
            set { _language = value; }
        }

        private ScintillaConfig _configuration;
        public ScintillaConfig Configuration
        {
            get { return _configuration; }
            set { _configuration = value; }
        }

        /// <summary>
        /// Routes the items' shortcut keys (drop-downs included) to the items, ahead of the
        /// RichTextBox's own keys.
        /// </summary>
        protected void AddShortcuts(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem == null)
                    continue;
                if (menuItem.ShortcutKeys != Keys.None)
                    _shortcuts[menuItem.ShortcutKeys] = menuItem;
                AddShortcuts(menuItem.DropDownItems);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While the list is open, its keys come before everything else.
            if (_acPopup != null && _acPopup.Visible && AutoCompleteKey(keyData))
                return true;

            ToolStripMenuItem item;
            if (_shortcuts.TryGetValue(keyData, out item))
            {
                CodeEditorContextMenu menu = ContextMenuStrip as CodeEditorContextMenu;
                // The menu items are updated first, since the check below reads Enabled and
                // Available.
                if (menu != null)
                    menu.UpdateMenuItems();
                if (item.Enabled && item.Available)
                    item.PerformClick();
                // The keys are consumed even when the item is disabled, so the RichTextBox never
                // acts on them.
                return true;
            }
            switch (keyData)
            {
                // These use this class's undo and clipboard, so the history and break styles stay
                // consistent.
                case Keys.Control | Keys.Z: Undo(); return true;
                case Keys.Control | Keys.Y: Redo(); return true;
                case Keys.Control | Keys.X:
                case Keys.Shift | Keys.Delete: Cut(); return true;
                case Keys.Control | Keys.C:
                case Keys.Control | Keys.Insert: Copy(); return true;
                case Keys.Control | Keys.V:
                case Keys.Shift | Keys.Insert: Paste(); return true;
                case Keys.Control | Keys.A: SelectAll(); return true;
                // Swallowed so the RichTextBox does not act on these keys.
                case Keys.Control | Keys.E:
                case Keys.Control | Keys.L:
                case Keys.Control | Keys.R:
                case Keys.Control | Keys.J:
                case Keys.Control | Keys.H:
                    return true;
                case Keys.Enter:
                    if (SmartIndentingEnabled && !IsReadOnly)
                    {
                        // At caret 0, searching from index 0 would find a '\n' at 0 and give 1, so
                        // line start is forced to 0.
                        int lineStart = _shadow.LastIndexOf('\n', Math.Max(SelectionStart - 1, 0)) + 1;
                        if (SelectionStart == 0)
                            lineStart = 0;
                        int end = lineStart;
                        // Leading spaces and tabs up to the caret are copied: Enter at the end of
                        // "    foo" inserts "\n    ".
                        while (end < SelectionStart && (_shadow[end] == ' ' || _shadow[end] == '\t'))
                            end++;
                        ReplaceSelection("\n" + _shadow.Substring(lineStart, end - lineStart));
                        ScrollCaret();
                        return true;
                    }
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Styling (values kept, nothing drawn)
        public Margins Margins
        {
            get { return _margins; }
        }

        public void MarginWidthN(int margin, int pixelWidth)
        {
            // margin must be 0..NumberOfAvailableMargins-1, or the array index throws.
            _marginWidths[margin] = pixelWidth;
        }

        public int MarginWidthN(int margin)
        {
            return _marginWidths[margin];
        }

        private TextStyle GetStyle(int style)
        {
            TextStyle s;
            if (!_styles.TryGetValue(style, out s))
                _styles[style] = s = new TextStyle(style);
            return s;
        }

        public void StyleSetFore(int style, int bgr)
        {
            // Colours are Win32 BGR ints; FromWin32 turns them into Colors.
            GetStyle(style).ForeColor = ColorTranslator.FromWin32(bgr);
        }

        public void StyleSetBack(int style, int bgr)
        {
            GetStyle(style).BackColor = ColorTranslator.FromWin32(bgr);
        }

        public void StyleSetFont(int style, string fontName)
        {
            GetStyle(style).FontName = fontName;
        }

        public void StyleSetSize(int style, int size)
        {
            GetStyle(style).FontSize = size;
        }

        private Color _selectionBack = Color.Empty;
        public void SetSelectionBackground(bool useSetting, int bgr)
        {
            _selectionBack = useSetting ? ColorTranslator.FromWin32(bgr) : Color.Empty;
        }

        private int _selectionAlpha = 256;
        public int SelectionAlpha
        {
            get { return _selectionAlpha; }
            set { _selectionAlpha = value; }
        }

        private Color _foldBack = Color.Empty;
        private Color _foldHi = Color.Empty;
        public void SetFoldMarginColor(bool useSetting, int bgr)
        {
            _foldBack = useSetting ? ColorTranslator.FromWin32(bgr) : Color.Empty;
        }

        public void SetFoldMarginHiColor(bool useSetting, int bgr)
        {
            _foldHi = useSetting ? ColorTranslator.FromWin32(bgr) : Color.Empty;
        }

        private bool _folding;
        public bool EnableFolding
        {
            get { return _folding; }
            set { _folding = value; }
        }

        private bool _showLineNumbers;
        public bool ShowLineNumbers
        {
            get { return _showLineNumbers; }
            set { _showLineNumbers = value; }
        }

        private bool _braceMatching;
        public bool EnableBraceMatching
        {
            get { return _braceMatching; }
            set { _braceMatching = value; }
        }

        private char[] _braces = new char[] { '(', ')', '[', ']', '{', '}' };
        public char[] Braces
        {
            get { return _braces; }
            set { _braces = value; }
        }

        private bool _dwell;
        public bool EnableDwell
        {
            get { return _dwell; }
            set { _dwell = value; }
        }

        public static PixmapList Pixmaps
        {
            get { return _pixmaps; }
        }

        /// <summary>
        /// The standard pixmaps; each is a blank placeholder image.
        /// </summary>
        public class PixmapList
        {
            private Dictionary<StandardPixmap, Image> _list = new Dictionary<StandardPixmap, Image>();

            public Image this[StandardPixmap pixmap]
            {
                get
                {
                    Image image;
                    // Created on first request and reused. The list is static, so every control
                    // shares the same images.
                    if (!_list.TryGetValue(pixmap, out image))
                        _list[pixmap] = image = new Bitmap(16, 16);
                    return image;
                }
            }
        }

        public void MarkerDefinePixmap(int marker, Image pixmap)
        {
            _markerImages[marker] = pixmap;
        }

        public void MarkerSetBackgroundColor(int marker, int bgr)
        {
            _markerBack[marker] = bgr;
        }

        /// <summary>
        /// Marks a 0-based line; a line outside the text gives -1 and marks nothing.
        /// </summary>
        public int MarkerAdd(int line, int marker)
        {
            // The returned value is the marker's index in _markers.
            if (line < 0 || line >= LineCount)
                return -1;
            _markers.Add(new KeyValuePair<int, int>(line, marker));
            return _markers.Count - 1;
        }

        public void MarkerDeleteAll(int marker)
        {
            // Marker -1 deletes every marker.
            _markers.RemoveAll(delegate(KeyValuePair<int, int> m) { return marker == -1 || m.Value == marker; });
        }

        public void RegisterImage(int id, Image pixmap)
        {
            _images[id] = pixmap;
        }
        #endregion

        #region Auto complete
        private bool _autoComplete = true;
        public bool EnableAutoComplete
        {
            get { return _autoComplete; }
            set { _autoComplete = value; }
        }

        private bool _autoCIgnoreCase;
        public bool IsAutoCIgnoreCase
        {
            get { return _autoCIgnoreCase; }
            set { _autoCIgnoreCase = value; }
        }

        private AutoCompleteWordSource _wordSource;
        public AutoCompleteWordSource AutoCompleteWordSource
        {
            get { return _wordSource; }
            set { _wordSource = value; }
        }

        private bool _acUpdatePending;
        protected bool AutoCompleteUpdateRequestPending
        {
            get { return _acUpdatePending; }
            set { _acUpdatePending = value; }
        }

        /// <summary>
        /// Rebuilds AutoCompleteWordSource; editors that have a word source override it.
        /// </summary>
        public virtual void AutoCompleteExecuteUpdate()
        {
        }

        /// <summary>
        /// Lists the words that fit the dotted word left of the caret, walking SubItems at each
        /// '.', and inserts the one chosen.
        /// </summary>
        public void ShowApplicableAutoCompleteList()
        {
            if (AutoCompleteWordSource == null)
                return;
            int caret = SelectionStart;
            int start = caret;
            // Walks back over letters, digits, '_' and '.': "foo.ba" before the caret gives parts
            // "foo" and "ba", with prefix "ba".
            while (start > 0 && (Char.IsLetterOrDigit(_shadow[start - 1]) || _shadow[start - 1] == '_' || _shadow[start - 1] == '.'))
                start--;
            string[] parts = _shadow.Substring(start, caret - start).Split('.');
            string prefix = parts[parts.Length - 1];

            IEnumerable<AutoCompeleteWords> lists = AutoCompleteWordSource;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                AutoCompleteItem found = null;
                foreach (AutoCompeleteWords words in lists)
                {
                    // Keys are looked up upper-cased.
                    if (words.ContainsKey(parts[i].ToUpper()))
                    {
                        found = words[parts[i].ToUpper()];
                        break;
                    }
                }
                // An unknown qualifier shows no list.
                if (found == null)
                    return;
                lists = new AutoCompeleteWords[] { found.SubItems };
            }

            List<string> matches = new List<string>();
            foreach (AutoCompeleteWords words in lists)
            {
                foreach (AutoCompleteItem item in words)
                {
                    // Ignoring case compares MatchWord with the upper-cased prefix. Otherwise
                    // DisplayWord is compared with the prefix as typed.
                    bool match = IsAutoCIgnoreCase ? item.MatchWord.StartsWith(prefix.ToUpper(), StringComparison.Ordinal)
                        : item.DisplayWord.StartsWith(prefix, StringComparison.Ordinal);
                    if (match && !matches.Contains(item.DisplayWord))
                        matches.Add(item.DisplayWord);
                }
            }
            if (matches.Count == 0)
                return;
            matches.Sort(StringComparer.OrdinalIgnoreCase);

            // The popup is built once and reused.
            if (_acPopup == null)
            {
                _acList = new ListBox();
                _acList.IntegralHeight = false;
                _acList.Size = new Size(220, 140);
                _acList.DoubleClick += delegate { AcceptAutoComplete(); };
                ToolStripControlHost host = new ToolStripControlHost(_acList);
                host.AutoSize = false;
                host.Size = _acList.Size;
                _acPopup = new ToolStripDropDown();
                _acPopup.Padding = Padding.Empty;
                _acPopup.Items.Add(host);
            }
            // The accepted word replaces the text from the start of the prefix to the caret.
            _acStart = caret - prefix.Length;
            _acList.Items.Clear();
            _acList.Items.AddRange(matches.ToArray());
            _acList.SelectedIndex = 0;
            Point pt = GetPositionFromCharIndex(caret);
            // Shown just below the caret's line.
            _acPopup.Show(this, new Point(pt.X, pt.Y + Font.Height + 2));
        }

        private bool AutoCompleteKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                    // Up and Down stop at the first and last entries.
                    _acList.SelectedIndex = Math.Max(0, _acList.SelectedIndex - 1);
                    return true;
                case Keys.Down:
                    _acList.SelectedIndex = Math.Min(_acList.Items.Count - 1, _acList.SelectedIndex + 1);
                    return true;
                case Keys.Enter:
                case Keys.Tab:
                    AcceptAutoComplete();
                    return true;
                case Keys.Escape:
                    _acPopup.Close();
                    return true;
            }
            return false;
        }

        private void AcceptAutoComplete()
        {
            string word = _acList.SelectedItem as string;
            _acPopup.Close();
            // A caret moved before the prefix start inserts nothing.
            if (word == null || SelectionStart < _acStart)
                return;
            Select(_acStart, SelectionStart - _acStart);
            ReplaceSelection(word);
            Focus();
        }
        #endregion
    }
}
