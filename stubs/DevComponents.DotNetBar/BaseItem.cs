// Stand-in for DevComponents DotNetBar: BaseItem (an item shown by a bar, strip or ribbon) and
// the item collections.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DevComponents.DotNetBar
{
    public class BaseItem : Component
    {
        private string _text;

        public string Text
        {
            get { return _text; }
            set { _text = value; OnItemChanged(); }
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        /// <summary>Raised when something the owner shows for this item changes.</summary>
        internal event EventHandler ItemChanged;

        protected void OnItemChanged()
        {
            if (ItemChanged != null)
                ItemChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>An ordered item list that tells its owner about every change.</summary>
    public class ItemCollectionBase<T> : Collection<T> where T : BaseItem
    {
        internal event Action<T> ItemAdded;
        internal event Action<T, int> ItemRemoved;

        public new int Add(T item)
        {
            base.Add(item);
            return Count - 1;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items)
                Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (ItemAdded != null) ItemAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            if (ItemRemoved != null) ItemRemoved(item, index);
        }

        protected override void SetItem(int index, T item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
                RemoveItem(Count - 1);
        }
    }

    public class SubItemsCollection : ItemCollectionBase<BaseItem>
    {
    }
}
