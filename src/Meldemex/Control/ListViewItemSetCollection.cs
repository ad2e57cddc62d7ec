using System.Collections;

namespace Meldemex.Control
{
    /// <summary>
    /// A set of a ListView's items (checked, selected, frozen): an item is held once, and removing
    /// an item that is not held does nothing.
    /// </summary>
    public abstract class ListViewItemSetCollection : CollectionBase
    {
        internal ListView _owner;

        protected ListViewItemSetCollection(ListView owner)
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
    }
}
