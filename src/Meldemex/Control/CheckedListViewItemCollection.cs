/*
 * Forwards two hooks of a checked-item set as events: OnClearComplete raises AfterClear, and
 * OnRemoveComplete raises AfterRemove with the index and object given to the hook.
 */
using System;

namespace Meldemex.Control
{
    /// <summary>
    /// The checked items of a ListView or of a group.
    /// </summary>
    public class CheckedListViewItemCollection : ListViewItemSetCollection
    {
        public event EventHandler<CollectionEventArgs> AfterClear;
        public event EventHandler<CollectionEventArgs> AfterRemove;

        public CheckedListViewItemCollection(ListView owner)
            : base(owner)
        {
        }

        protected override void OnClearComplete()
        {
            if (AfterClear != null) AfterClear(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnClearComplete));
        }

        /// <summary>
        /// Insertions have no override here, so nothing is raised for newly checked items.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            if (AfterRemove != null) AfterRemove(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnRemoveComplete, index, value));
        }
    }
}
