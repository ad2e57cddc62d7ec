/*
 * Stores an item's display state. While the item belongs to a ListView, a change to its text,
 * font, colours, check state, group, sub-items or images is reported through a matching notify
 * call on that ListView; without an owner, changes are only stored. Sub-items reach the ListView
 * through their item, so a sub-item's change is reported only once it is added to an item that is
 * itself in a ListView. The Group setter keeps the groups' Items lists in step with the item, and
 * Checked keeps the owner's CheckedItems in step.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Meldemex.Control
{
    /// <summary>
    /// An item of a ListView: its text, images, colours, check state and group, and the values
    /// of the other columns in SubItems. Each change is passed to the ListView that holds the
    /// item, which lays out, filters and repaints.
    /// </summary>
    public class ListViewItem
    {
        /// <summary>
        /// The value of one column of an item.
        /// </summary>
        public class ListViewSubItem
        {
            private object _value;
            private Font _font;
            private Color _color = Color.Black;
            private Color _backColor = Color.Transparent;
            private bool _printValueOnBar = false;
            /// <summary>
            /// Set by the collection's Add; the sub-item reaches its ListView only through this
            /// item.
            /// </summary>
            internal ListViewItem _item;

            public ListViewSubItem()
            {
            }

            public ListViewSubItem(object value)
            {
                _value = value;
            }

            public ListViewItem ListViewItem
            {
                get { return _item; }
            }

            /// <summary>
            /// Null while the sub-item is not in an item or its item is not in a ListView. Every
            /// setter checks it before notifying.
            /// </summary>
            private ListView Owner
            {
                get { return _item == null ? null : _item._owner; }
            }

            public object Value
            {
                get { return _value; }
                set
                {
                    // object.Equals compares values, so storing a boxed 5 over a boxed 5 reports
                    // no change.
                    if (!object.Equals(_value, value))
                    {
                        _value = value;
                        if (Owner != null) Owner._subitemValueChanged(this);
                    }
                }
            }

            /// <summary>The font of the value; the item's font while none is set.</summary>
            public Font Font
            {
                // The fallback chain is this font, then the item's font, whose getter falls back
                // to the ListView's font, and finally the default control font.
                get { return _font != null ? _font : (_item != null ? _item.Font : System.Windows.Forms.Control.DefaultFont); }
                set
                {
                    // Font does not overload !=, so the fonts are compared by reference and a new
                    // Font with the same settings still notifies the owner.
                    if (_font != value)
                    {
                        _font = value;
                        if (Owner != null) Owner._subitemFontChanged(this);
                    }
                }
            }

            public Color Color
            {
                get { return _color; }
                set
                {
                    if (_color != value)
                    {
                        _color = value;
                        if (Owner != null) Owner._subitemColorChanged(this);
                    }
                }
            }

            public Color BackColor
            {
                get { return _backColor; }
                set
                {
                    if (_backColor != value)
                    {
                        _backColor = value;
                        if (Owner != null) Owner._subitemBackColorChanged(this);
                    }
                }
            }

            /// <summary>Whether a Bar column also prints the value over its bar.</summary>
            public bool PrintValueOnBar
            {
                get { return _printValueOnBar; }
                set
                {
                    if (_printValueOnBar != value)
                    {
                        _printValueOnBar = value;
                        if (Owner != null) Owner._subitemPrintValueOnBarChanged(this);
                    }
                }
            }
        }

        /// <summary>
        /// The values of an item's columns. Index 0 is the item itself (a new sub-item holding its
        /// text each time it is read); stored sub-items follow from index 1, so with two stored
        /// sub-items the valid indexes are 0 to 2, and an index outside that gives null.
        /// </summary>
        public class ListViewSubItemCollection : CollectionBase
        {
            private ListViewItem _item;

            public ListViewSubItemCollection(ListViewItem item)
            {
                _item = item;
            }

            public ListViewSubItem this[int index]
            {
                get
                {
                    if (index < 0 || index > List.Count) return null;
                    if (index == 0)
                    {
                        // A new object is built on every read, so two reads of index 0 are never
                        // the same reference and IndexOf finds neither.
                        ListViewSubItem self = new ListViewSubItem(_item.Text);
                        self._item = _item;
                        return self;
                    }
                    return (ListViewSubItem)List[index - 1];
                }
            }

            /// <summary>The position among the stored sub-items, one less than its column.</summary>
            public int IndexOf(ListViewSubItem subItem)
            {
                return List.IndexOf(subItem);
            }

            public ListViewSubItem Add(ListViewSubItem subItem)
            {
                // Binds the sub-item to this item before adding it, so the insert notice and later
                // property changes reach the owner. Duplicates are not checked.
                subItem._item = _item;
                List.Add(subItem);
                return subItem;
            }

            public ListViewSubItem Add(object value)
            {
                return Add(new ListViewSubItem(value));
            }

            public void Remove(ListViewSubItem subItem)
            {
                // CollectionBase.Remove throws for a missing value, so the check makes removing
                // one do nothing.
                if (List.Contains(subItem)) List.Remove(subItem);
            }

            protected override void OnValidate(object value)
            {
                if (!(value is ListViewSubItem)) throw new ArgumentException("Value must Meldemex.Control.ListViewItem.ListViewSubItem", "value");
            }

            protected override void OnInsertComplete(int index, object value)
            {
                // Each insert, remove or clear tells the owner that the item's columns changed,
                // but only while the item is in a ListView.
                if (_item._owner != null) _item._owner._itemSubItemsChanged(_item);
            }

            protected override void OnRemoveComplete(int index, object value)
            {
                if (_item._owner != null) _item._owner._itemSubItemsChanged(_item);
            }

            protected override void OnClearComplete()
            {
                if (_item._owner != null) _item._owner._itemSubItemsChanged(_item);
            }
        }

        private string _text = "";
        private Font _font;
        private Color _color = Color.Black;
        private Color _backColor = Color.Transparent;
        private bool _checked = false;
        private bool _useItemStyleForSubItems = true;
        private ListViewGroup _group;
        private Image _smallImage;
        private Image _tileImage;
        private Image _thumbnailImage;
        private Image _previewImage;
        private string _toolTip = "";
        private string _toolTipTitle = "";
        private Image _toolTipImage;
        private object _tag;
        private ListViewSubItemCollection _subItems;
        /// <summary>
        /// Set and cleared by the ListView's item collection as the item is inserted and removed.
        /// </summary>
        internal ListView _owner;

        public ListViewItem()
        {
            // Every item owns its sub-item collection from construction, so SubItems is never
            // null.
            _subItems = new ListViewSubItemCollection(this);
        }

        public ListViewItem(string text)
            : this()
        {
            _text = text;
        }

        public ListViewSubItemCollection SubItems
        {
            get { return _subItems; }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                // string != compares text, so setting equal text notifies nothing.
                if (_text != value)
                {
                    _text = value;
                    if (_owner != null) _owner._itemTextChanged(this);
                }
            }
        }

        /// <summary>The font of the item; the ListView's font while none is set.</summary>
        public Font Font
        {
            // Falls back to the ListView's font while the item is in one, otherwise to the default
            // control font. Sub-items without their own font read this getter.
            get { return _font != null ? _font : (_owner != null ? _owner.Font : System.Windows.Forms.Control.DefaultFont); }
            set
            {
                if (_font != value)
                {
                    _font = value;
                    if (_owner != null) _owner._itemFontChanged(this);
                }
            }
        }

        public Color Color
        {
            get { return _color; }
            set
            {
                if (_color != value)
                {
                    _color = value;
                    if (_owner != null) _owner._itemColorChanged(this);
                }
            }
        }

        public Color BackColor
        {
            get { return _backColor; }
            set
            {
                if (_backColor != value)
                {
                    _backColor = value;
                    if (_owner != null) _owner._itemBackColorChanged(this);
                }
            }
        }

        /// <summary>
        /// Checking asks ItemBeforeCheck first, whose handlers may cancel; the item then joins or
        /// leaves the ListView's CheckedItems, and ItemAfterCheck is raised.
        /// </summary>
        public bool Checked
        {
            get { return _checked; }
            set
            {
                // Without an owner, no event is raised and the new state is simply stored.
                if (_checked == value) return;
                if (_owner != null)
                {
                    ItemEventArgs e = new ItemEventArgs(this);
                    _owner.invokeItemBeforeCheck(e);
                    // A cancelled check leaves the flag and CheckedItems unchanged.
                    if (e.Cancel) return;
                }
                _checked = value;
                if (_owner != null)
                {
                    // CheckedItems is updated before the owner is notified, so it already holds or
                    // lacks the item when the owner reacts.
                    if (_checked) _owner.CheckedItems.Add(this);
                    else _owner.CheckedItems.Remove(this);
                    _owner._itemCheckedChanged(this);
                }
            }
        }

        /// <summary>Sets the check state without events, for changes the ListView makes itself.</summary>
        internal void setChecked(bool value)
        {
            // Only the flag changes; CheckedItems and the owner are left as they are.
            _checked = value;
        }

        /// <summary>
        /// The group of the item; the group must be in the ListView's Groups, or null for the
        /// default group.
        /// </summary>
        public ListViewGroup Group
        {
            get { return _group; }
            set
            {
                // The item leaves the old group's list before joining the new one, and the owner
                // is told only after both lists are updated. Setting null just removes the item
                // from its group's list.
                if (_group != value)
                {
                    if (_group != null) _group.Items.Remove(this);
                    _group = value;
                    if (_group != null && !_group.Items.Contains(this)) _group.Items.Add(this);
                    if (_owner != null) _owner._itemGroupChanged(this);
                }
            }
        }

        public bool UseItemStyleForSubItems
        {
            get { return _useItemStyleForSubItems; }
            set
            {
                if (_useItemStyleForSubItems != value)
                {
                    _useItemStyleForSubItems = value;
                    if (_owner != null) _owner._itemUseItemStyleForSubItemsChanged(this);
                }
            }
        }

        public Image SmallImage
        {
            get { return _smallImage; }
            set
            {
                // Images are stored without comparison, so assigning the same image again still
                // notifies the owner.
                _smallImage = value;
                if (_owner != null) _owner._itemSmallImageChanged(this);
            }
        }

        public Image TileImage
        {
            get { return _tileImage; }
            set
            {
                _tileImage = value;
                if (_owner != null) _owner._itemTileImageChanged(this);
            }
        }

        public Image ThumbnailImage
        {
            get { return _thumbnailImage; }
            set
            {
                _thumbnailImage = value;
                if (_owner != null) _owner._itemThumbnailImageChanged(this);
            }
        }

        public Image PreviewImage
        {
            get { return _previewImage; }
            set
            {
                _previewImage = value;
                if (_owner != null) _owner._itemPreviewImageChanged(this);
            }
        }

        public string ToolTip
        {
            // The tool tip fields and Tag are stored without telling the owner.
            get { return _toolTip; }
            set { _toolTip = value; }
        }

        public string ToolTipTitle
        {
            get { return _toolTipTitle; }
            set { _toolTipTitle = value; }
        }

        public Image ToolTipImage
        {
            get { return _toolTipImage; }
            set { _toolTipImage = value; }
        }

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
    }
}
