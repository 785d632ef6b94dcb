/*
 * Shows the elements of an IList in a list box and lets the user add, remove, reorder and edit
 * them, keeping Items in the same order as Collection so each index means the same element in
 * both. The selected element goes to a buddy PropertyGrid: reference types other than string are
 * shown as they are, while value types and strings are wrapped in a PropertyBag whose single
 * property reads and writes the collection slot at SelectedIndex. Assigning Collection takes a
 * savepoint unless one is being held, then rebuilds Items, and UndoChanges later restores from
 * that snapshot. When AllowEditFixedArrays is set, adding to or removing from a fixed-size
 * collection replaces _collection with the array that Utils.ResizeArray returns, so callers should
 * read Collection back after such edits. Events fire around item creation, destruction, adding,
 * removal and moves.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Security;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using AllaRia.Utilities;

namespace AllaRia.Core.Controls.Collection
{
	/// <summary>
	/// Summary description for CollectionEditList.
	/// </summary>
	public class CollectionEditList : ImageListbox
	{
		/// <summary>
		/// Name of the one property the dynamic PropertyBag exposes; the get and set handlers
		/// ignore any property with another name.
		/// </summary>
		protected const string ValueTypeDisplayName = "Value";
		protected const string NullValueDisplayName = "IsNull";

		#region Events

		#region CreatedItem

        public delegate void CollectionEditorEventHandler(object sender, CollectionEditorEventArgs e);

        /// <summary>
        /// Summary description for CollectionEditorEventArgs.
        /// </summary>
        public class CollectionEditorEventArgs : EventArgs
        {
            private object Item;
            public object AffectedItem { get { return Item; } }
            public CollectionEditorEventArgs(object item)
            {
                Item = item;
            }
        }

        /// <summary>
        /// Carries the index before and after a MoveSelected call; both stay -1 unless set through
        /// the constructor.
        /// </summary>
        public class ItemMovedEventArgs : CollectionEditorEventArgs
        {
            private int OldPos = -1;
            private int NewPos = -1;
            public int OldPosition { get { return OldPos; } }
            public int NewPosition { get { return NewPos; } }

            public ItemMovedEventArgs(object item, int oldPos, int newPos)
                : base(item)
            {
                OldPos = oldPos;
                NewPos = newPos;
            }
        }

        /// <summary>
        /// Raised by CreateInstance for each new item, before AddItem puts it into the collection.
        /// </summary>
        public event CollectionEditorEventHandler CreatedItem;
		protected virtual void OnCreatedItem(CollectionEditorEventArgs e)
		{
			if(CreatedItem != null) CreatedItem(this, e);
		}

		#endregion

		#region DeletingItem

		/// <summary>
		/// Raised by DestroyInstance before an IDisposable item is disposed; in this class that
		/// happens only from UndoChanges.
		/// </summary>
		public event CollectionEditorEventHandler DestroyingItem;
		protected virtual void OnDestroyingItem(CollectionEditorEventArgs e)
		{
			if(DestroyingItem != null) DestroyingItem(this, e);
		}
		
		#endregion
		
		#region ItemRemoved

		/// <summary>
		/// Raised by RemoveItem, with a null AffectedItem when the removal threw, and by
		/// UndoChanges for each discarded item.
		/// </summary>
		public event CollectionEditorEventHandler ItemRemoved;
		protected virtual void OnItemRemoved(CollectionEditorEventArgs e)
		{
			if(ItemRemoved != null) ItemRemoved(this, e);
		}
		
		#endregion
		
		#region ItemAdded

		/// <summary>
		/// Raised by AddItem, and by CopyItems for each element restored into a growable list
		/// during undo.
		/// </summary>
		public event CollectionEditorEventHandler ItemAdded;
		protected virtual void OnItemAdded(CollectionEditorEventArgs e)
		{
			if(ItemAdded != null) ItemAdded(this, e);
		}
		
		#endregion

		#region SetItemProperties

		public event CollectionEditorEventHandler SetItemProperties;
		protected virtual void OnSetItemProperties(CollectionEditorEventArgs e)
		{
			if(SetItemProperties != null) SetItemProperties(this, e);
		}
		
		#endregion
		
		#region ClearItemProperties

		public event CollectionEditorEventHandler ClearItemProperties;
		protected virtual void OnClearItemProperties(CollectionEditorEventArgs e)
		{
			if(ClearItemProperties != null) ClearItemProperties(this, e);
		}

		#endregion

		#region ItemMoved

        public delegate void ItemMovedEventHandler(object sender, ItemMovedEventArgs e);

        /// <summary>
        /// Raised once per MoveSelected with the final positions, not once for each slot shifted.
        /// </summary>
        public event ItemMovedEventHandler ItemMoved;
		protected virtual void OnItemMoved(ItemMovedEventArgs e)
		{
			if(ItemMoved != null) ItemMoved(this, e);
		}

		#endregion

		#endregion

		#region Private Vars

        /// <summary>
        /// Snapshot taken by SetSavePoint; null means there was no collection at the savepoint, and
        /// undoing then sets Collection to null.
        /// </summary>
        private System.Collections.IList _undoList;
        private bool _allowNullCollections = true;
        private bool _allowAddAndDelete = true;
        private bool _allowReorder = true;
        private bool _allowEditFixed = true;
        /// <summary>
        /// When true, the Collection setter skips SetSavePoint, so the snapshot from before a null
        /// or newly created collection survives and can still be undone.
        /// </summary>
        private bool _holdAutoSave = false;
        private System.Collections.IList _collection;
        /// <summary>
        /// Taken from each non-null collection assigned and kept when null is assigned, so
        /// CreateNewCollection can later rebuild a collection of the same type.
        /// </summary>
        private Type _collectionType;
        /// <summary>
        /// While true, selection changes do not rebind the grid; set around programmatic writes to
        /// Items so the grid is not replaced in the middle of an edit.
        /// </summary>
        private bool _holdSelectionUpdates = false;
        private PropertyGrid _buddyGrid;
        /// <summary>
        /// Non-null only while the selected item is a value type or a string.
        /// </summary>
        private PropertyBag DynamicProps = null;
        /// <summary>
        /// Counter for default string names; it belongs to this control and is never reset.
        /// </summary>
        private int stringCount = 0;

		#endregion

		#region Public Properties

		[Category("Collection")]
		[Description("A copy of the list, made during a savepoint")]
        public System.Collections.IList UndoList
		{
			get{return _undoList; }
			set{ _undoList = value; }
		}

        [Category("Collection")]
        [Description("The collection of elements to be edited")]
        public System.Collections.IList Collection
        {
            get { return _collection; }
            set
            {
                // Order matters: the savepoint is taken from the new collection before the
                // available types and Items are refreshed from it.
                _collection = value;
                if (_collection != null)
                    _collectionType = _collection.GetType();
            
                if (!_holdAutoSave) SetSavePoint();
                ProcessCollection(value);
                RefreshValues();
            }
		}

		[Category("Collection")]
		[Description("The type of collection to create when the collection is null")]
        public Type CollectionType
		{
			get { return _collectionType; }
			set { _collectionType = value; }
		}

		[Category("Collection")]
		[DefaultValue(true)]
		[Description("Whether or not a collection can be created (when null) or set to null")]
		public bool AllowNullCollections
		{
			get{return _allowNullCollections; }
			set
			{
				_allowNullCollections = value;
				if(this.DesignMode) UpdateControls();
			}
		}

		[Category("Collection")]
		[DefaultValue(true)]
		[Description("Whether or not elements are allowed to be added or removed from the collection")]
		public bool AllowAddAndDelete
		{
			get{return _allowAddAndDelete; }
			set
			{
				_allowAddAndDelete = value;
				if(this.DesignMode) UpdateControls();
			}
        }

		[Category("Collection")]
        [DefaultValue(true)]
		[Description("Determines if a the elements are re-orderable")]
        public bool AllowReOrder
		{
			get{return _allowReorder; }
			set
			{
				_allowReorder = value;
                if (this.DesignMode) UpdateControls();
			}
        }

        [Category("Collection")]
        [DefaultValue(true)]
        [Description("Determines if a fixed array is editable in the control")]
        public bool AllowEditFixedArrays
        {
            get { return _allowEditFixed; }
            set
            {
                _allowEditFixed = value;
            }
        }


		[Category("Collection")]
		[DefaultValue(false)]
		[Description("Toggles the processing of updating the control when selections are made")]
		public bool HoldSelectionUpdates
		{
			get{ return _holdSelectionUpdates; }
			set
			{
				_holdSelectionUpdates = value;
			}
		}

        [Category("Collection")]
		[Description("Whether or not the element can be edited")]
        public bool CanEdit
        {
            get { return this.Collection != null && !this.Collection.IsReadOnly; }
        }

		[Category("Collection")]
		[Description("Whether or not the element can be removed or a new one added")]
        public bool CanAddOrRemove
		{
			get
			{
                // Collection.IsFixedSize is reached only when CanEdit is true, so Collection is
                // non-null there.
                return AllowAddAndDelete && CanEdit && (AllowEditFixedArrays || !Collection.IsFixedSize);
			}
		}

		[Category("Collection")]
		[Description("Property grid that displays properties of the selected element.")]
		public PropertyGrid BuddyGrid
		{
			get{ return _buddyGrid; }
			set {_buddyGrid = value; }
		}

		#endregion


		#region Init

        public CollectionEditList()
		{	
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.SelectedIndexChanged += new EventHandler(CollectionEditList_SelectedIndexChanged);
		}

		private void CollectionEditList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(BuddyGrid != null && !HoldSelectionUpdates)
			{
				// Only the selected index is ever passed, so SelectedItem and Items[itemIndex] in
				// SetPropertyGrid are the same object.
				SetPropertyGrid(this.SelectedIndex);
				UpdateControls();
			}
		}

		#endregion

		#region Select Into Grid

		protected virtual void ClearPropertyGrid()
		{
			if(BuddyGrid != null) BuddyGrid.SelectedObject = null;
		}

		protected virtual void SetPropertyGrid(int itemIndex)
		{
			if(itemIndex < 0)
			{
				ClearPropertyGrid();
				return;
			}

			if(BuddyGrid == null) return;

			// Reads Items rather than Collection; RefreshValues and every edit keep the two in the
			// same order.
			object obj = Items[itemIndex];
			
			Type ot = obj.GetType();
			// Objects are edited in place through the grid, but a boxed value or a string cannot
			// be, so those take the PropertyBag path below.
			if(!ot.IsValueType && ot != typeof(string))
			{
				DynamicProps = null;
				BuddyGrid.SelectedObject = SelectedItem;
				return;
			}

			// A new bag is built for each selection; its handlers look up SelectedIndex on every
			// call instead of holding obj, so they always act on the current slot.
			DynamicProps = new PropertyBag();
			DynamicProps.GetValue +=new PropertySpecEventHandler(DynamicProps_GetValue);
			DynamicProps.SetValue +=new PropertySpecEventHandler(DynamicProps_SetValue);
			
			string desc = string.Format("Value of the item of type: {0}", ot.Name);
            bool nullable = Utils.IsNullable(ot);
			string catName = nullable ? "Nullable Type" : "Value Type";

			PropertySpec ps = new PropertySpec(ValueTypeDisplayName, ot, 
				catName, desc, obj);
			ps.OptionalType = ot;
			ps.Description = desc;
			DynamicProps.Properties.Add(ps);
			
			BuddyGrid.SelectedObject = DynamicProps;
		}

		private void DynamicProps_SetValue(object sender, PropertySpecEventArgs e)
		{
			if(this.SelectedIndex < 0) return;
			
			if(e.Property.Name != ValueTypeDisplayName ) return;

			// The previous flag is saved and restored, not just reset, so a caller that already
			// held updates keeps them held.
			bool holdUpdate = HoldSelectionUpdates;
			
			try
			{
				HoldSelectionUpdates = true;

				// The slot is overwritten because a new boxed value or string cannot change the
				// old one; writing Items too keeps the display and its index in step with
				// Collection.
				this.Collection[this.SelectedIndex] = e.Value;
				Items[this.SelectedIndex] = e.Value;
			}
			catch(Exception ex)
			{
				throw;
			}
			finally
			{
				HoldSelectionUpdates = holdUpdate;
			}
		}

		private void DynamicProps_GetValue(object sender, PropertySpecEventArgs e)
		{
			if(this.SelectedIndex < 0) return;

			if(e.Property.Name != ValueTypeDisplayName) return;

            // Reads from Collection, so the grid shows what is stored even if the list entry
            // differs.
            e.Value = Collection[this.SelectedIndex];
		}

		#endregion

		#region Edit Functions

		public void UpdateControls()
		{
            // The grid is enabled only when some item is selected.
            bool selected = (this.SelectedIndex >= 0);
			if(BuddyGrid != null) BuddyGrid.Enabled = selected;
		}
		public bool CanAddItem { get { return CanAddOrRemove; } }
		public bool CanRemoveItem { get { return CanAddOrRemove && this.SelectedIndex >= 0; } }
		public bool CanMoveItemUp { get { return AllowReOrder && this.SelectedIndex > 0;} }
		public bool CanMoveItemDown
        { 
            get { return AllowReOrder && this.SelectedIndex >= 0 && this.SelectedIndex < this.Items.Count - 1; } 
        }

        #region Move Items

		public virtual void MoveSelected(int moveAmount)
		{
			if(Collection == null || SelectedIndex < 0) return;
			
			int oldPos = SelectedIndex;
			// The target is clamped to the list: from index 1 with moveAmount -5, Max(-4, 0) gives
			// 0; with 4 items, from index 2 with moveAmount 10, Min(12, 3) gives 3.
			int newPos = Math.Min(Math.Max(SelectedIndex + moveAmount, 0), Items.Count - 1);

			// Same move, no update
			if(oldPos == newPos) return;
			
			object toMove = Items[oldPos];
			bool holdSelect = HoldSelectionUpdates;
			try
			{
				HoldSelectionUpdates = true;
				BeginUpdate();

				// Shifts each element between the two positions one step toward the old slot, then
				// drops the moved item at newPos; moving index 1 to 3 in [A,B,C,D] writes C to 1,
				// D to 2, then B to 3, giving [A,C,D,B].
				int incr = moveAmount > 0 ? 1 : -1;
				if(incr > 0)
				{
					for(int i = oldPos; i < newPos; i+= incr)
					{
						Collection[i] = Collection[i + incr];
						Items[i] = Items[i + incr];
					}
				}
				else
				{
					for(int i = oldPos; i > newPos; i+= incr)
					{
						Collection[i] = Collection[i + incr];
						Items[i] = Items[i + incr];
					}
				}
				
				Collection[newPos] = toMove;
				Items[newPos] = toMove;

				this.SelectedIndex = newPos;
			}
			catch(Exception ex)
			{
			}
			finally
			{
				this.EndUpdate();
				HoldSelectionUpdates = holdSelect;
			}

			// Raised after EndUpdate, even if the shift threw and was caught above.
			OnItemMoved(new ItemMovedEventArgs(toMove, oldPos, newPos));

			UpdateControls();
		}

		#endregion

		#region Add Items

		protected virtual Type GetSelectedAddType()
		{
            if (Collection == null) return null;

            Type[] sel = CreateNewItemTypes(Collection);
            // Only the first offered type is used; a null or empty result falls back to the type
            // of the collection's indexer or array element.
            Type ret = (sel != null && sel.Length > 0) ? sel[0] : null;
            if (ret == null) ret = GetItemType(Collection);
            return ret;
		}

        /// <summary>
        /// Adds a new item to the collection.
        /// </summary>
        /// <param name="silent"></param>
        /// <returns></returns>
		public virtual object AddItem(bool silent)
		{
			Type itemType = GetSelectedAddType();
			
			// With no type to add, the message is shown unless silent, and null is returned.
			if(itemType == null && !silent) MessageBoxProvider.Instance.Show("The collection has no available item types to add.", "Add Error");

            if (itemType == null || Collection == null) return null;

			object newItem = null;
			try
			{
				newItem = CreateInstance(itemType);
				if(newItem != null)
				{
                    // The collection is actually an array, so we need to create a new one and replace it
				    if(Collection.IsFixedSize && AllowEditFixedArrays)
				    {
						// Writes _collection directly, skipping the Collection setter, so no
						// savepoint is taken and Items is not rebuilt; the new item goes into the
						// last slot of the returned array.
						int newLength = Collection.Count + 1;
                        object obj = Utils.ResizeArray(Collection as Array, newLength);
                        _collection = obj as System.Collections.IList;
                        Collection[Collection.Count-1] = newItem;
				    }
				    else // The list is a list and can be added to
                        Collection.Add(newItem);

				    // Appending to Items as well keeps its indexes matched to the collection
				    // without a full refresh.
				    int index = Items.Add(newItem);
				    OnItemAdded(new CollectionEditorEventArgs(newItem));
				    this.SelectedIndex = index;
				}
			}
			catch(Exception ex)
			{
				// A failure while creating or adding is reported only when not silent; newItem is
				// still returned if it was created before the failure.
				if(!silent) MessageBoxProvider.Instance.Show(ex.Message, "Error Creating New Item");
			}
			UpdateControls();

            return newItem;
		}

		#endregion

        #region Remove Items

        public virtual object RemoveSelectedItem(bool silent)
		{
            if (SelectedIndex < 0)
            {
                if(!silent)
					MessageBoxProvider.Instance.Show("Please select an item to remove from the collection.", "No Item Selected");
				return null;
			}

			object ret = RemoveItem(SelectedIndex, silent);
			UpdateControls();
			return ret;
		}

		public virtual void RemoveAllItems(bool silent)
		{
			if(silent || MessageBoxProvider.Instance.Show("Remove all items from the collection?", "Remove All", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
			{
				// Walks from the end so the indexes still to be removed stay valid as earlier ones
				// shift down.
				for(int i = Items.Count - 1; i >= 0; i--)
				{
					RemoveItem(i, true);
				}
			}
		}

		protected virtual object RemoveItem(int index, bool silent)
        {
			object obj = Items[index];
			try
			{
                // If its a fixed size then we need to create a new array
                if (Collection.IsFixedSize && AllowEditFixedArrays)
				{
					// Builds an array one shorter and moves each element after index down one
					// slot: removing index 1 from [A,B,C,D] writes C to slot 1 and D to slot 2,
					// giving [A,C,D].
					int newLength = Collection.Count - 1;
					System.Collections.IList obj2 = Utils.ResizeArray(Collection as System.Array, newLength);
					for(int i = index; i < Collection.Count - 1; i++)
							obj2[i] = Collection[i + 1];
					_collection = obj2;
				}
                else
					Collection.RemoveAt(index);
				
				int selectedIndex = SelectedIndex;
				Items.RemoveAt(index);
				// Keeps the selection at the same index clamped to the new last item: with 3 items
				// and index 2 selected, removing it gives Min(2, 1) = 1; an empty list gets no
				// selection.
				int newIndex = Math.Min(selectedIndex, Items.Count - 1);
				if(newIndex >= 0) SelectedIndex = newIndex;
			}
			catch(Exception e)
			{
				if(!silent) MessageBoxProvider.Instance.Show(e.Message, "Error removing the selected item");
				// The event below is still raised, with null, so listeners see every attempt.
				obj = null;
			}
			
			OnItemRemoved(new CollectionEditorEventArgs(obj));
			return obj;
		}

        #endregion

		#endregion

		#region Collection Manageent

		#region Save

		public virtual void SetSavePoint()
		{
			if(Collection == null)
			{
				UndoList = null;
				return;
			}
            // ArrayList copies only the element references, so undo restores which elements are
            // present and their order, not property changes made to reference-type elements.
            UndoList = new System.Collections.ArrayList(Collection);
		}

		// Undo back to the last save
		public void UndoChanges(bool updateDisplay)
		{
			if(Collection != null)
			{
				// Elements not in the snapshot are treated as created since the savepoint and
				// destroyed; Contains compares with Equals.
				foreach(object oldItem in Collection)
				{
                    if (UndoList == null || !UndoList.Contains(oldItem))
                    {
						DestroyInstance(oldItem);
						OnItemRemoved(new CollectionEditorEventArgs(oldItem));
					}
				}
			}
			// UndoList is null, so we won't be setting up a collection
			if(UndoList == null)
			{
				_collection = null;
			}
			else // We need to undo...may create a collection
			{
                // A null collection is rebuilt from CollectionType, which the setter keeps even
                // after Collection is set to null.
                if (Collection == null)
                    _collection = CreateNewCollection(CollectionType);

				// On an array, Clear resets each slot to its default instead of shrinking;
				// CopyItems then returns a resized array, which is why its result is assigned only
				// in the fixed-size case.
				Collection.Clear();
                if (Collection.IsFixedSize)
                {
                    _collection = CopyItems(UndoList, Collection);
                }
                else
                    CopyItems(UndoList, Collection);
			}

			if(updateDisplay) RefreshValues();
		}

        /// <summary>
        /// Copy the items from one collection to another
        /// </summary>
        /// <param name="source">The source collection.</param>
        /// <param name="dest">The destination collection.</param>
        /// <returns></returns>
		private System.Collections.IList CopyItems(System.Collections.IList source, System.Collections.IList dest)
        {
            // A fixed-size destination is replaced by the returned array, so the caller must use
            // the return value; a growable one is filled in place and returned unchanged.
            if (dest.IsFixedSize)
            {
                dest = Utils.ResizeArray(dest as System.Array, source.Count);
                for (int i = 0; i < source.Count; i++)
                    dest[i] = source[i];
            }
            else
            {
                foreach (object elem in source)
                {
                    dest.Add(elem);
                    OnItemAdded(new CollectionEditorEventArgs(elem));
                }
            }
            return dest;
        }

		#endregion

		#region Create
		public void SetNullCollection(bool silent)
		{
			if(silent || MessageBoxProvider.Instance.Show("Setting the collection to Null will remove any current items. Are you sure?", "Set Null Collection", MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				// The hold keeps the savepoint from the collection being discarded, so UndoChanges
				// can still bring it back.
				bool hold = _holdAutoSave;
				_holdAutoSave = true;
				this.Collection = null;
				_holdAutoSave = hold;
			}
		}
		/// <summary>
		/// Needs CollectionType to be set; the element type is worked out only to name it in the
		/// confirmation prompt.
		/// </summary>
		public void CreateNewCollection(bool silent)
		{
			// CollectionType must be set here; GetElementType returns null for non-array types, so
			// those fall back to the integer indexer's type.
			Type elementType = CollectionType.GetElementType();
			if(elementType == null)
			{
				PropertyInfo itemProp = CollectionType.GetProperty("Item", new Type[]{typeof(int)});
				elementType = itemProp != null ? itemProp.PropertyType : typeof(object);
			}
			if(silent || MessageBoxProvider.Instance.Show(this, string.Format("This will create a new collection of '{0}' elements. Are you sure?", elementType.Name), "Create Collection", MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				try
				{
					// The hold keeps the previous snapshot; it is cleared to false afterwards
					// rather than restored to its earlier value.
					_holdAutoSave = true;
					this.Collection = CreateNewCollection(CollectionType);
				}
				catch(Exception ex)
				{
					throw;
				}
				finally
				{
					_holdAutoSave = false;
				}
			}
		}
        protected virtual System.Collections.IList CreateNewCollection(Type listType)
		{
            // Only the first constructor is inspected; if it takes parameters a single 0 is
            // passed, which for a one-dimensional array type is the length, giving an empty array.
            System.Reflection.ConstructorInfo[] consts = listType.GetConstructors();
            System.Reflection.ParameterInfo[] pars = consts[0].GetParameters();
            if (pars.Length > 0)
                return Activator.CreateInstance(listType, new object[] { 0 }) as System.Collections.IList;
            return Activator.CreateInstance(listType) as System.Collections.IList;
		}

		#endregion

		#region Instance Manipulation

		// HACK: assuming a list or array for now
		protected virtual Type GetItemType(object coll)
		{
            // Is there a better way?
            Type t = coll.GetType();
		    // A list with an int indexer named Item, such as List<T>, gives its element type;
		    // arrays implement that indexer explicitly, so they fall through to GetElementType.
		    System.Reflection.PropertyInfo itemProp = t.GetProperty("Item", new Type[]{typeof(int)});
            if (itemProp != null)
                return itemProp.PropertyType;
            var arr = coll as System.Array;
            if (arr != null)
                return arr.GetType().GetElementType();
            return null;
		}

		protected virtual Type[] CreateNewItemTypes(System.Collections.IList coll)
		{
			// Offers one type, the collection's item type; overrides can return more, but
			// GetSelectedAddType uses only the first.
			Type[] types = new Type[1];
			types[0] = GetItemType(coll);
			return types;
		}

		// Allow for custom heirarchy
		protected virtual object CreateInstance(Type itemType)
		{
			// Check to see if it is a nullable type, if so we need to select the underlying type
			// so it doesn't default to whatever value is returned from the value types constructor

			object newItem = null;

            // A Nullable<T> becomes the first value Enum.GetValues returns for an enum, or zero
            // converted to the underlying type otherwise, so the new item is a value rather than
            // null.
            if (Utils.IsNullable(itemType))
            {
                Type ut = Nullable.GetUnderlyingType(itemType);
                if (ut.IsEnum)
                {
                    Array arr = Enum.GetValues(ut);
                    newItem = arr.GetValue(0);
                }
                else
                    newItem = System.Convert.ChangeType(0, ut);
            }
            else if (itemType == typeof(string))
            {
                // Strings get numbered names such as "New String 0", then "New String 1", from
                // this control's counter.
                newItem = string.Format("New String {0}", stringCount++);
            }
            else
                newItem = Activator.CreateInstance(itemType, true);
			
			OnCreatedItem(new CollectionEditorEventArgs(newItem));

			return newItem;
		}

		protected virtual void DestroyInstance(object instance)
		{
			OnDestroyingItem(new CollectionEditorEventArgs(instance));
			if(instance is IDisposable)
				((IDisposable)instance).Dispose();
			instance = null;			
		}

		#endregion

		#region Browsing

		private void ProcessCollection(System.Collections.IList collection)
		{
			// Lets subclasses work out addable types each time a collection is assigned; the base
			// hook does nothing.
			RefreshAvailableTypes(collection);
		}

		protected virtual void RefreshAvailableTypes(System.Collections.IList collection)
		{
		}

		#endregion

		#region Refresh

		protected virtual void RefreshValues()
		{
			try
			{
				BeginUpdate();
				// Rebuilds Items from Collection in index order, which sets up the matching
				// indexes that the edit methods then maintain.
				Items.Clear();
				if(Collection != null)
				{
					for(int i = 0; i < Collection.Count; i++)
					{
						Items.Add(Collection[i]);
					}
				}
			}
			catch(Exception ex)
			{
				throw;
			}
			finally
			{
				EndUpdate();
				// Runs in finally so the grid's enabled state follows the selection even when the
				// rebuild throws.
				UpdateControls();
			}
		}

		#endregion

		#endregion

		#region Designer Stuff

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

        // Required designer variable.
        private System.ComponentModel.IContainer components;

		#region Windows Designer Code

		/// <summary>
		/// Initializes the component to be designed.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CollectionList
			// 
			this.Name = "CollectionList";
			this.ResumeLayout(false);

        }
		#endregion

		#endregion
	}
}
