/*
 * Raises AfterInsert, AfterRemove and AfterClear from CollectionBase's completion hooks, so
 * subscribers see the inner list already changed. The base Add and Remove skip items already held
 * or not held, so those calls raise no event. Clear raises AfterClear with only its type, so a
 * handler learns no index or item.
 */
using System;

namespace Meldemex.Control
{
    /// <summary>
    /// The selected items of a ListView; the ListView marks and unmarks their hosts as the
    /// collection changes.
    /// </summary>
    public class SelectedListViewItemCollection : ListViewItemSetCollection
    {
        public event EventHandler<CollectionEventArgs> AfterInsert;
        public event EventHandler<CollectionEventArgs> AfterRemove;
        public event EventHandler<CollectionEventArgs> AfterClear;

        public SelectedListViewItemCollection(ListView owner)
            : base(owner)
        {
        }

        protected override void OnInsertComplete(int index, object value)
        {
            // Add appends through List.Add, so index is the last position: with two items held, a
            // third comes with index 2.
            if (AfterInsert != null) AfterInsert(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnInsertComplete, index, value));
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            if (AfterRemove != null) AfterRemove(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnRemoveComplete, index, value));
        }

        protected override void OnClearComplete()
        {
            if (AfterClear != null) AfterClear(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnClearComplete));
        }
    }
}
