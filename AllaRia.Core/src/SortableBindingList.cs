using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace AllaRia.Core
{
	/// <summary>
	/// BindingList that a bound grid can sort by clicking a column header.
	/// </summary>
	[Serializable]
	public class SortableBindingList<T> : BindingList<T>
	{
		/// <summary>
		/// PropertyDescriptor is kept out of serialization, so SortPropertyCore is null after
		/// deserializing.
		/// </summary>
		[NonSerialized]
		private PropertyDescriptor _sortProperty;
		private ListSortDirection _sortDirection;
		private bool _isSorted;

		protected override bool SupportsSortingCore
		{
			get { return true; }
		}

		protected override bool IsSortedCore
		{
			get { return _isSorted; }
		}

		protected override PropertyDescriptor SortPropertyCore
		{
			get { return _sortProperty; }
		}

		protected override ListSortDirection SortDirectionCore
		{
			get { return _sortDirection; }
		}

		protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
		{
			// Sorting needs the backing List<T>. With any other backing list the call does nothing
			// and the sort state is unchanged.
			List<T> items = this.Items as List<T>;
			if (items == null) return;

			Comparison<T> cmp = delegate(T x, T y)
			{
				object vx = x == null ? null : prop.GetValue(x);
				object vy = y == null ? null : prop.GetValue(y);
				int r;
				// Null items and null values sort first when ascending and last when descending.
				if (vx == null) r = (vy == null) ? 0 : -1;
				else if (vy == null) r = 1;
				else if (vx is IComparable) r = ((IComparable)vx).CompareTo(vy);
				else r = string.Compare(vx.ToString(), vy.ToString(), StringComparison.CurrentCulture);
				return direction == ListSortDirection.Ascending ? r : -r;
			};
			// List.Sort is not stable, so rows with equal keys may change order.
			items.Sort(cmp);

			_sortProperty = prop;
			_sortDirection = direction;
			_isSorted = true;
			// Reset makes bound controls reload every row.
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		protected override void RemoveSortCore()
		{
			// The items keep their sorted order; only the sort state is cleared.
			_isSorted = false;
			_sortProperty = null;
		}
	}
}
