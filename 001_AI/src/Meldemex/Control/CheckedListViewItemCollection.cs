using System;
using System.Collections;

namespace Meldemex.Control
{
    /// <summary>
    /// The checked items of a ListView or of a group. An item is held once; removing an item
    /// that is not held does nothing.
    /// </summary>
    public class CheckedListViewItemCollection : CollectionBase
    {
        internal ListView _owner;

        public event EventHandler<CollectionEventArgs> AfterClear;
        public event EventHandler<CollectionEventArgs> AfterRemove;

        public CheckedListViewItemCollection(ListView owner)
        {
            _owner = owner;
        }

        public ListViewItem this[int index]
        {
            get { return (ListViewItem)List[index]; }
        }

        public void Add(ListViewItem item)
        {
            if (!List.Contains(item)) List.Add(item);
        }

        public void Remove(ListViewItem item)
        {
            if (List.Contains(item)) List.Remove(item);
        }

        public bool Contains(ListViewItem item)
        {
            return List.Contains(item);
        }

        protected override void OnClearComplete()
        {
            if (AfterClear != null) AfterClear(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnClearComplete));
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            if (AfterRemove != null) AfterRemove(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnRemoveComplete, index, value));
        }
    }
}
