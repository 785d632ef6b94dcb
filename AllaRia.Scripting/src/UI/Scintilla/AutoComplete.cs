using System;
using System.Collections;
using System.Collections.Generic;

namespace AllaRia.Scripting.UI.Scintilla
{
    /// <summary>
    /// The word lists the auto complete list is taken from.
    /// </summary>
    public class AutoCompleteWordSource : List<AutoCompeleteWords>
    {
    }

    /// <summary>
    /// Words keyed by their MatchWord and kept sorted by it. A second word with the same key is
    /// ignored. Sorting waits while updates are begun (EndUpdates needs no BeginUpdates).
    /// </summary>
    public class AutoCompeleteWords : IEnumerable<AutoCompleteItem>
    {
        private List<AutoCompleteItem> _items = new List<AutoCompleteItem>();
        private Dictionary<string, AutoCompleteItem> _index = new Dictionary<string, AutoCompleteItem>();
        private int _updates;

        public int Count
        {
            get { return _items.Count; }
        }

        public AutoCompleteItem this[string matchWord]
        {
            get { return _index[matchWord]; }
        }

        public bool ContainsKey(string matchWord)
        {
            return _index.ContainsKey(matchWord);
        }

        public void Add(AutoCompleteItem item)
        {
            if (_index.ContainsKey(item.MatchWord))
                return;
            _index[item.MatchWord] = item;
            _items.Add(item);
            if (_updates == 0)
                Sort();
        }

        public void BeginUpdates()
        {
            _updates++;
        }

        public void EndUpdates()
        {
            if (_updates > 0)
                _updates--;
            if (_updates == 0)
                Sort();
        }

        private void Sort()
        {
            _items.Sort(delegate(AutoCompleteItem a, AutoCompleteItem b) { return String.CompareOrdinal(a.MatchWord, b.MatchWord); });
        }

        public IEnumerator<AutoCompleteItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    /// <summary>
    /// One word of the auto complete list; MatchWord is the upper-cased word used for lookups.
    /// </summary>
    public class AutoCompleteItem
    {
        private string _displayWord;
        private string _matchWord;
        private AutoCompeleteWords _subItems;
        private int _imageIndex = -1;
        private DwellTipItem _dwellTip;
        private CallTipItem _callTip;

        public string DisplayWord
        {
            get { return _displayWord; }
            set { _displayWord = value; }
        }

        public string MatchWord
        {
            get { return _matchWord; }
            set { _matchWord = value; }
        }

        /// <summary>
        /// Created on first read, so callers can add to it directly.
        /// </summary>
        public AutoCompeleteWords SubItems
        {
            get
            {
                if (_subItems == null)
                    _subItems = new AutoCompeleteWords();
                return _subItems;
            }
            set { _subItems = value; }
        }

        /// <summary>
        /// Id of an image given to RegisterImage; -1 for none.
        /// </summary>
        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        public DwellTipItem DwellTip
        {
            get { return _dwellTip; }
            set { _dwellTip = value; }
        }

        public CallTipItem CallTip
        {
            get { return _callTip; }
            set { _callTip = value; }
        }

        public override string ToString()
        {
            return DisplayWord;
        }
    }

    /// <summary>
    /// Text shown while the mouse rests on a word.
    /// </summary>
    public class DwellTipItem
    {
        private string _text;

        public DwellTipItem(string text)
        {
            _text = text;
        }

        public string Text
        {
            get { return _text; }
        }
    }

    /// <summary>
    /// Signature shown while a call is typed.
    /// </summary>
    public class CallTipItem
    {
        private string _text;

        public CallTipItem(string text)
        {
            _text = text;
        }

        public string Text
        {
            get { return _text; }
        }
    }
}
