/*
 * Keeps the ListView's items in order, binding each item to the ListView as it enters and
 * unbinding it as it leaves. CollectionBase runs OnValidate and the On hooks around every change,
 * and these hooks raise a before event and an after event for clearing, inserting and removing.
 * Add and Remove ignore a duplicate or a missing item, so either can be called without checking
 * Contains first.
 */
using System;
using System.Collections.Generic;

namespace Meldemex.Control
{
    public partial class ListView : System.Windows.Forms.Control
    {
        public partial class ListViewItemCollection : System.Collections.CollectionBase
        {
            public event EventHandler<CollectionEventArgs> AfterRemove;

            public ListViewItem this[int index]
            {
                // Unlike the column collection, an out-of-range index throws from the underlying
                // list instead of giving null.
                get { return (ListViewItem)List[index]; }
            }

            /// <summary>
            /// Adding an item already in the collection does nothing and returns it.
            /// </summary>
            public ListViewItem Add(ListViewItem item)
            {
                if (!List.Contains(item)) List.Add(item);
                return item;
            }

            public ListViewItem Add(string text)
            {
                return Add(new ListViewItem(text));
            }

            public void AddRange(ListViewItem[] items)
            {
                foreach (ListViewItem item in items) Add(item);
            }

            public void Insert(int index, ListViewItem item)
            {
                List.Insert(index, item);
            }

            public void Remove(ListViewItem item)
            {
                // CollectionBase.Remove throws for a value it does not hold, so a missing item is
                // ignored instead.
                if (List.Contains(item)) List.Remove(item);
            }

            public bool Contains(ListViewItem item)
            {
                return List.Contains(item);
            }

            public int IndexOf(ListViewItem item)
            {
                return List.IndexOf(item);
            }

            protected override void OnValidate(Object value)
            {
                // CollectionBase calls this before each insert, remove and set, so any other kind
                // of value is refused with an ArgumentException.
                if (!(value is ListViewItem)) throw new ArgumentException("Value must Meldemex.Control.ListViewItem", "value");
            }

            /// <summary>
            /// Items are bound to the owner before the insert events, so the host built for an
            /// item sees its owner; they are unbound after the remove or clear events.
            /// </summary>
            protected override void OnClear()
            {
                // A clear does not remove items one by one, so no Removing or AfterRemove events
                // fire. Clearing runs while the items still have their owner.
                if (Clearing != null) Clearing(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnClear));
                foreach (ListViewItem item in List) item._owner = null;
            }

            protected override void OnClearComplete()
            {
                if (AfterClear != null) AfterClear(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnClearComplete));
            }

            protected override void OnInsert(int index, Object value)
            {
                ((ListViewItem)value)._owner = _owner;
                if (Inserting != null) Inserting(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnInsert, index, value));
            }

            protected override void OnInsertComplete(int index, Object value)
            {
                if (AfterInsert != null) AfterInsert(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnInsertComplete, index, value));
            }

            protected override void OnRemove(int index, Object value)
            {
                if (Removing != null) Removing(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnRemove, index, value));
            }

            protected override void OnRemoveComplete(int index, Object value)
            {
                // AfterRemove handlers still see the item's owner, which is dropped only
                // afterwards.
                if (AfterRemove != null) AfterRemove(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnRemoveComplete, index, value));
                ((ListViewItem)value)._owner = null;
            }
        }
    }
}
