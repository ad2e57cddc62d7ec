using System;

namespace Meldemex.Control
{
    /// <summary>
    /// Event data for a change of one of the ListView's collections: which step of the change,
    /// and the index and object it concerns.
    /// </summary>
    public class CollectionEventArgs : EventArgs
    {
        public enum EventType
        {
            OnClear,
            OnClearComplete,
            OnInsert,
            OnInsertComplete,
            OnRemove,
            OnRemoveComplete,
            OnSet
        }

        private EventType _type;
        private int _index;
        private object _item;
        private object _oldItem;

        public CollectionEventArgs(EventType type)
            : this(type, -1, null, null)
        {
        }

        public CollectionEventArgs(EventType type, int index, object item)
            : this(type, index, null, item)
        {
        }

        public CollectionEventArgs(EventType type, int index, object oldItem, object item)
        {
            _type = type;
            _index = index;
            _oldItem = oldItem;
            _item = item;
        }

        public EventType Type
        {
            get { return _type; }
        }

        public int Index
        {
            get { return _index; }
        }

        /// <summary>The object inserted, removed or set; for a set, the new one.</summary>
        public object Item
        {
            get { return _item; }
        }

        /// <summary>For a set, the object that was replaced.</summary>
        public object OldItem
        {
            get { return _oldItem; }
        }
    }
}
