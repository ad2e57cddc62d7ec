using System;

namespace Meldemex.Control
{
    /// <summary>
    /// Event data that carries a ListViewGroup; setting Cancel in a Before event stops the change.
    /// </summary>
    public class GroupEventArgs : EventArgs
    {
        private ListViewGroup _group;
        private bool _cancel = false;

        public GroupEventArgs(ListViewGroup group)
        {
            _group = group;
        }

        public ListViewGroup Group
        {
            get { return _group; }
        }

        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
    }
}
