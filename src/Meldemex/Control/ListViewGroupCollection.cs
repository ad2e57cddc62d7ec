/*
 * Keeps the ListView's groups in order and sets or clears each group's owner as it enters or
 * leaves, raising After events for insert, remove and clear. Add and Remove ignore a duplicate or
 * a missing group, so either can be called without checking Contains first.
 */
using System;
using System.Collections;

namespace Meldemex.Control
{
    /// <summary>
    /// The groups of a ListView. A group added here is bound to the ListView, which gives it a
    /// host and moves the group's items under it.
    /// </summary>
    public class ListViewGroupCollection : CollectionBase
    {
        internal ListView _owner;

        public event EventHandler<CollectionEventArgs> AfterClear;
        public event EventHandler<CollectionEventArgs> AfterInsert;
        public event EventHandler<CollectionEventArgs> AfterRemove;

        public ListViewGroupCollection(ListView owner)
        {
            _owner = owner;
        }

        public ListViewGroup this[int index]
        {
            get { return (ListViewGroup)List[index]; }
        }

        public ListViewGroup Add(ListViewGroup group)
        {
            if (!List.Contains(group)) List.Add(group);
            return group;
        }

        public ListViewGroup Add(string text)
        {
            return Add(new ListViewGroup(text));
        }

        public void Remove(ListViewGroup group)
        {
            if (List.Contains(group)) List.Remove(group);
        }

        public bool Contains(ListViewGroup group)
        {
            return List.Contains(group);
        }

        public int IndexOf(ListViewGroup group)
        {
            return List.IndexOf(group);
        }

        /// <summary>
        /// CollectionBase calls this before each change, so only ListViewGroup values can enter.
        /// </summary>
        protected override void OnValidate(object value)
        {
            if (!(value is ListViewGroup)) throw new ArgumentException("Value must Meldemex.Control.ListViewGroup", "value");
        }

        /// <summary>
        /// The owner is set before the group enters the list, so AfterInsert handlers see the group
        /// already bound.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            ((ListViewGroup)value)._owner = _owner;
        }

        protected override void OnInsertComplete(int index, object value)
        {
            if (AfterInsert != null) AfterInsert(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnInsertComplete, index, value));
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            // AfterRemove runs while the group still has its owner; it is unbound only afterwards.
            if (AfterRemove != null) AfterRemove(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnRemoveComplete, index, value));
            ((ListViewGroup)value)._owner = null;
        }

        protected override void OnClear()
        {
            // A clear fires no remove events. Groups are unbound here, before the list empties,
            // and AfterClear carries no group.
            foreach (ListViewGroup group in List) group._owner = null;
        }

        protected override void OnClearComplete()
        {
            if (AfterClear != null) AfterClear(this, new CollectionEventArgs(CollectionEventArgs.EventType.OnClearComplete));
        }
    }
}
