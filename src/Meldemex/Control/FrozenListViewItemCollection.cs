/*
 * Forwards every hook of the frozen-row set as its own event. OnClear, OnInsert and OnRemove raise
 * Clearing, Inserting and Removing, and their Complete hooks raise AfterClear, AfterInsert and
 * AfterRemove, each with a CollectionEventArgs whose Type names the hook.
 */
using System;

namespace Meldemex.Control
{
    /// <summary>
    /// The items of a ListView shown as frozen rows in the Details view, docked at the top or the
    /// bottom while the other rows scroll.
    /// </summary>
    public class FrozenListViewItemCollection : ListViewItemSetCollection
    {
        public event EventHandler<CollectionEventArgs> Clearing;
        public event EventHandler<CollectionEventArgs> AfterClear;
        public event EventHandler<CollectionEventArgs> Inserting;
        public event EventHandler<CollectionEventArgs> AfterInsert;
        public event EventHandler<CollectionEventArgs> Removing;
        /// <summary>
        /// Each event is raised only when it has handlers; with none, the hook does nothing.
        /// </summary>
        public event EventHandler<CollectionEventArgs> AfterRemove;

        public FrozenListViewItemCollection(ListView owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Clear events carry index -1 and no item, from the one-argument CollectionEventArgs
        /// constructor.
        /// </summary>
        protected override void OnClear()
        {
            if (Clearing != null) Clearing(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnClear));
        }

        protected override void OnClearComplete()
        {
            if (AfterClear != null) AfterClear(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnClearComplete));
        }

        /// <summary>
        /// Insert and remove events pass the index and object given to the hook as Index and Item,
        /// while OldItem stays null.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            if (Inserting != null) Inserting(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnInsert, index, value));
        }

        protected override void OnInsertComplete(int index, object value)
        {
            if (AfterInsert != null) AfterInsert(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnInsertComplete, index, value));
        }

        protected override void OnRemove(int index, object value)
        {
            if (Removing != null) Removing(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnRemove, index, value));
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            if (AfterRemove != null) AfterRemove(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnRemoveComplete, index, value));
        }
    }
}
