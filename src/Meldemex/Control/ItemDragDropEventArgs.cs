using System;
using System.Windows.Forms;

namespace Meldemex.Control
{
    /// <summary>
    /// Event data for dragging items over a ListView: the dragged data, the item dropped on, the
    /// item under the pointer and the key state; a handler sets Effects to allow a drop.
    /// </summary>
    public class ItemDragDropEventArgs : EventArgs
    {
        private object _data;
        private ListViewItem _target;
        private ListViewItem _hoverItem;
        private int _keyState;
        private DragDropEffects _effects = DragDropEffects.None;

        public ItemDragDropEventArgs(object data, ListViewItem target, ListViewItem hoverItem, int keyState)
        {
            _data = data;
            _target = target;
            _hoverItem = hoverItem;
            _keyState = keyState;
        }

        public object Data
        {
            get { return _data; }
        }

        public ListViewItem Target
        {
            get { return _target; }
        }

        public ListViewItem HoverItem
        {
            get { return _hoverItem; }
        }

        public int KeyState
        {
            get { return _keyState; }
        }

        public DragDropEffects Effects
        {
            get { return _effects; }
            set { _effects = value; }
        }
    }
}
