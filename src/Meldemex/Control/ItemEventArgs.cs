using System;

namespace Meldemex.Control
{
    /// <summary>
    /// Event data that carries a ListViewItem; setting Cancel in a Before event stops the change.
    /// </summary>
    public class ItemEventArgs : EventArgs
    {
        private ListViewItem _item;
        private bool _cancel = false;

        public ItemEventArgs(ListViewItem item)
        {
            _item = item;
        }

        public ListViewItem Item
        {
            get { return _item; }
        }

        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
    }
}
