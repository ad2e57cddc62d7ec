/*
 * Implements the ListView control's public properties and the handlers that keep its host objects
 * in step with its item, group and selection collections and its scroll bars. A setter that
 * changes layout runs a fixed chain: move the column header hosts to the current horizontal
 * offset, then measureAll, relocateAll and Invalidate. The collection handlers run after each
 * insert, remove or clear. They create, move or drop ListViewItemHost and ListViewGroupHost
 * objects, and an item host with no matching group goes to the default group host. The group
 * handlers raise _internalThread while they rebuild, so selection handlers that fire during that
 * work skip their own repaint. The scroll handlers shift host coordinates and do not run a full
 * relayout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using Meldemex.Renderer;

namespace Meldemex.Control
{
    public partial class ListView :
    System.Windows.Forms.Control
    {

        #region Properties

        /// <summary>
        /// Only the stored flag changes here; nothing is remeasured or repainted when it is set.
        /// </summary>
        [Category("Behavior"), DefaultValue(false)]
        [Description("Gets or sets a value indicating whether drag bitmap is drawn by your code.")]
        public Boolean CustomDrawDragBitmap
        {
            get { return _customDrawDragBitmap; }
            set { _customDrawDragBitmap = value; }
        }

        [Category("Appearance"), DefaultValue(false),
        Description("Determine a check box appears next to each item in the control.")]
        public Boolean CheckBoxes
        {
            get { return _checkBoxes; }
            // Check boxes take space in front of each item, so the column hosts are first moved to
            // the current scroll offset (negated, or 0 while the horizontal bar is hidden), then
            // every item is remeasured and placed, and child controls are repainted too.
            set
            {
                if (_checkBoxes != value)
                {
                    _checkBoxes = value;
                    _columnControl.relocateHosts(_hScroll.Visible ? -_hScroll.Value : 0);
                    measureAll();
                    relocateAll();
                    Invalidate(true);
                }
            }
        }

        [Category("Appearance"), DefaultValue(false),
        Description("Determine a number appears next to each item in the control.")]
        public Boolean RowNumbers
        {
            get { return _rowNumbers; }
            // Row numbers only affect Details layout, so in other views the value is stored and
            // the layout waits until measureAll next runs, for example from the View setter.
            set
            {
                if (_rowNumbers != value)
                {
                    _rowNumbers = value;
                    if (_view == View.Details)
                    {
                        _columnControl.relocateHosts(_hScroll.Visible ? -_hScroll.Value : 0);
                        measureAll();
                        relocateAll();
                        Invalidate(true);
                    }
                }
            }
        }

        [Category("Appearance"), DefaultValue(true),
        Description("Determine a dropdown options is shown in the column header.")]
        public Boolean ShowColumnOptions
        {
            get { return _showColumnOptions; }
            // Only the column header hosts are moved; items keep their positions and nothing else
            // is invalidated here.
            set
            {
                if (_showColumnOptions != value)
                {
                    _showColumnOptions = value;
                    _columnControl.relocateHosts(_hScroll.Visible ? -_hScroll.Value : 0);
                }
            }
        }

        [Category("Appearance"), DefaultValue(false)]
        [Description("Determine whether clicking an item selects all its subitems.")]
        public Boolean FullRowSelect
        {
            get { return _fullRowSelect; }
            // Selection painting depends on this flag but item sizes do not, so a repaint is
            // enough.
            set
            {
                if (_fullRowSelect != value)
                {
                    _fullRowSelect = value;
                    Invalidate();
                }
            }
        }

        [Category("Appearance"), DefaultValue(typeof(View), "Details")]
        [Description("Determine how items are displayed in the control.")]
        public View View
        {
            get { return _view; }
            // Values outside 0 to 5 are ignored without an error. Preview view turns off drag and
            // drop and all other views turn it on. The layout chain runs before drawPreviewHosts
            // so the preview works from the new positions, and ViewChanged is raised last, after
            // the control has been repainted.
            set
            {
                if ((Int32)value < 0 || (Int32)value > 5) return;
                if (_view != value)
                {
                    _view = value;
                    if (_view == View.Preview) this.AllowDrop = false; else this.AllowDrop = true;

                    _columnControl.relocateHosts(_hScroll.Visible ? -_hScroll.Value : 0);
                    measureAll();
                    relocateAll();
                    if (_view == View.Preview) drawPreviewHosts();
                    Invalidate(true);
                    if (this.ViewChanged != null) this.ViewChanged(this, new EventArgs());
                }
            }
        }

        [Category("Appearance"), DefaultValue(typeof(SlideLocation), "Bottom")]
        [Description("Determine how items are placed in the control on Preview views.")]
        public SlideLocation SlideLocation
        {
            get { return _slideLocation; }
            // Values outside 0 to 3 are ignored. The slide position changes item placement, so
            // items are remeasured and placed again.
            set
            {
                if ((Int32)value < 0 || (Int32)value > 3) return;
                if (_slideLocation != value)
                {
                    _slideLocation = value;
                    measureAll();
                    relocateAll();
                    Invalidate();
                }
            }
        }

        [Category("Appearance"), DefaultValue(false)]
        [Description("Determine whether multiline item's text and subitem's value is allowed.")]
        public Boolean AllowMultiline
        {
            get { return _allowMultiline; }
            // Multiline text changes measured item heights, so every item is measured again before
            // relocation.
            set
            {
                if (_allowMultiline != value)
                {
                    _allowMultiline = value;
                    measureAll();
                    relocateAll();
                    Invalidate();
                }
            }
        }

        [Category("Appearance"), DefaultValue(32),
        Description("Determine the size of the images shown in Icon view.")]
        public Int32 IconSize
        {
            get { return _iconSize; }
            // A value is accepted only from _minIconSize up to 80, and anything else is ignored
            // without an error. Layout is redone only while the Icon view is shown; otherwise the
            // new size takes effect at the next measureAll.
            set
            {
                if (_iconSize != value)
                {
                    if (value >= _minIconSize && value <= 80)
                    {
                        _iconSize = value;
                        if (_view == View.Icon)
                        {
                            measureAll();
                            relocateAll();
                            Invalidate();
                        }
                    }
                }
            }
        }

        [Category("Appearance"), DefaultValue(128),
        Description("Determine the size of the images shown in Thumbnail view.")]
        public Int32 ThumbnailSize
        {
            get { return _thumbnailSize; }
            // The accepted range is _minThumbnailSize to _maxThumbnailSize. Items are remeasured
            // and placed again only in Thumbnail view, and this setter does not call Invalidate
            // itself.
            set
            {
                if (_thumbnailSize != value)
                {
                    if (value >= _minThumbnailSize && value <= _maxThumbnailSize)
                    {
                        _thumbnailSize = value;
                        if (_view == View.Thumbnail)
                        {
                            measureAll();
                            relocateAll();
                        }
                    }
                }
            }
        }

        [Category("Appearance"), DefaultValue(typeof(Color), "Black")]
        [Description("")]
        public Color PreviewBackColor
        {
            get { return _previewBackColor; }
            // The value is only used for painting, so a repaint is requested only while Preview
            // view is shown.
            set
            {
                if (_previewBackColor != value)
                {
                    _previewBackColor = value;
                    if (_view == View.Preview) Invalidate();
                }
            }
        }

        [Category("Appearance"), DefaultValue(typeof(RowsDock), "Bottom"),
        Description("Determine which item borders are docked to ListView control.")]
        public RowsDock FrozenRowsDock
        {
            get { return _frozenRowsDock; }
            // Only Top and Bottom are accepted and any other RowsDock value is ignored. Docking
            // only moves frozen rows in Details view, so relocateAll is run without remeasuring.
            set
            {
                if (value != RowsDock.Bottom &&
                    value != RowsDock.Top) return;

                if (_frozenRowsDock != value)
                {
                    _frozenRowsDock = value;
                    if (_view == View.Details)
                    {
                        relocateAll();
                        Invalidate();
                    }
                }
            }
        }

        [Category("Default Group"),
        Description("Determine Text of the default group."),
        DefaultValue("Default")]
        public String DefaultGroupText
        {
            // Each DefaultGroup property passes straight through to the _defaultGroup object and
            // adds no layout or repaint of its own.
            get { return _defaultGroup.Text; }
            set { _defaultGroup.Text = value; }
        }

        [Category("Default Group"), DefaultValue(typeof(HorizontalAlignment), "Left"),
        Description("Determine TextAlign of the default group.")]
        public HorizontalAlignment DefaultGroupTextAlign
        {
            get { return _defaultGroup.TextAlign; }
            set { _defaultGroup.TextAlign = value; }
        }

        [Category("Default Group"), Description("Determine object that contains data about the default group."),
        TypeConverter(typeof(StringConverter)), DefaultValue("")]
        public Object DefaultGroupTag
        {
            get { return _defaultGroup.Tag; }
            set { _defaultGroup.Tag = value; }
        }

        [Category("Default Group")]
        [Description("Determine a value indicating whether the default group is checked."),
        DefaultValue(false)]
        public Boolean DefaultGroupChecked
        {
            get { return _defaultGroup.Checked; }
            set { _defaultGroup.Checked = value; }
        }

        [Category("Default Group"), DefaultValue(typeof(CheckState), "Unchecked")]
        [Browsable(false), Description("")]
        public CheckState DefaultGroupCheckState
        {
            get { return _defaultGroup.CheckState; }
        }

        [Category("Default Group"), DefaultValue(false)]
        [Browsable(false), Description("")]
        public Boolean DefaultGroupIsCollapsed
        {
            get { return _defaultGroup.IsCollapsed; }
        }

        [Category("Default Group")]
        [Description(""), Browsable(false)]
        public ListViewItem[] DefaultGroupItems
        {
            // Builds a new array on each call from the hosts held by the default group host, in
            // that host's order, so later changes to the group do not change an array already
            // returned.
            get
            {
                List<ListViewItem> iTemp = new List<ListViewItem>();
                foreach (ListView.ListViewItemHost ii in _defaultGroupHost.ItemHosts)
                {
                    iTemp.Add(ii.Item);
                }
                return iTemp.ToArray();
            }
        }

        [Browsable(false)]
        public ListViewItem SelectedItem
        {
            get
            {
                if (_selectedHost != null) return _selectedHost.Item;
                else return null;
            }
            // Null clears the selection. Otherwise the item host is found by reference; an item
            // that has no host leaves the selection as it was.
            set
            {
                if (value == null)
                {
                    setSelectedHost(null);
                }
                else
                {
                    foreach (ListView.ListViewItemHost ii in _itemHosts)
                    {
                        if (object.ReferenceEquals(ii.Item, value))
                        {
                            setSelectedHostFromProperty(ii);
                            // A hidden host, for example one removed by a column filter, is
                            // selected but not scrolled to or repainted here.
                            if (_selectedHost.Visible)
                            {
                                // An item inside a collapsed group has no place on screen to
                                // scroll to, so the method returns here.
                                if (_showGroups && _selectedHost.GroupHost.Group.IsCollapsed) return;

                                // The offsets bring the host fully into view. Example for the
                                // vertical case: with the client area from 20 to 220 and a host
                                // from 200 to 240, the host sticks out below, so yOffset = 240 -
                                // 220 = 20. With the host at Y = 5, yOffset = 5 - 20 = -15, which
                                // scrolls up.
                                Int32 xOffset = 0, yOffset = 0;
                                if (_selectedHost.X < _clientArea.X || _selectedHost.Bounds.Right > _clientArea.Right)
                                {
                                    if (_selectedHost.X > _clientArea.X) xOffset = _selectedHost.X - _clientArea.X;
                                    else xOffset = _selectedHost.Right - _clientArea.Right;
                                }
                                if (_selectedHost.Y < _clientArea.Y || _selectedHost.Bottom > _clientArea.Bottom)
                                {
                                    if (_selectedHost.Y < _clientArea.Y) yOffset = _selectedHost.Y - _clientArea.Y;
                                    else yOffset = _selectedHost.Bounds.Bottom - _clientArea.Bottom;
                                }

                                // The same offset goes to whichever scroll bar or slider is
                                // visible. When the scroll bars move, their ValueChanged handlers
                                // below shift the hosts and repaint, so the method returns without
                                // its own Invalidate.
                                if (xOffset != 0 || yOffset != 0)
                                {
                                    if (_vScroll.Visible) _vScroll.Value += yOffset;
                                    if (_hScroll.Visible) _hScroll.Value += xOffset;
                                    if (_slider.Visible)
                                    {
                                        if (_slider.Orientation == Orientation.Horizontal) _slider.Value += xOffset;
                                        else _slider.Value += yOffset;
                                    }
                                    return;
                                }

                                // The host is already fully in view, so only the new selection
                                // needs to be painted.
                                Invalidate();
                            }
                            return;
                        }
                    }
                }
            }
        }

        [Browsable(false)]
        public Int32 SelectedIndex
        {
            get { return _selectedIndex; }
            // Accepts -1, which clears the selection, up to _items.Count - 1. Any other value is
            // ignored without an error.
            set
            {
                if (_selectedIndex != value)
                {
                    if (value >= -1 && value < _items.Count)
                    {
                        ListView.ListViewItemHost host = null;
                        // The index is resolved to an item first and then to its host by reference
                        // search, so the position in _items and the position in _itemHosts may
                        // differ.
                        if (value > -1)
                        {
                            ListViewItem item = _items[value];
                            foreach (ListView.ListViewItemHost ii in _itemHosts)
                            {
                                if (object.ReferenceEquals(ii.Item, item))
                                {
                                    host = ii;
                                    break;
                                }
                            }
                        }

                        setSelectedHostFromProperty(host);
                        // The host stays null when the index is -1 or the item has no host.
                        // Nothing needs scrolling then, only a repaint to remove the old
                        // highlight.
                        if (_selectedHost == null)
                        {
                            Invalidate();
                            return;
                        }

                        // The scroll-into-view steps here match the SelectedItem setter. This path
                        // does not check for hidden hosts or collapsed groups first.
                        Int32 xOffset = 0, yOffset = 0;
                        if (_selectedHost.X < _clientArea.X || _selectedHost.Bounds.Right > _clientArea.Right)
                        {
                            if (_selectedHost.X > _clientArea.X) xOffset = _selectedHost.X - _clientArea.X;
                            else xOffset = _selectedHost.Right - _clientArea.Right;
                        }

                        if (_selectedHost.Y < _clientArea.Y || _selectedHost.Bottom > _clientArea.Bottom)
                        {
                            if (_selectedHost.Y < _clientArea.Y) yOffset = _selectedHost.Y - _clientArea.Y;
                            else yOffset = _selectedHost.Bounds.Bottom - _clientArea.Bottom;
                        }

                        if (xOffset != 0 || yOffset != 0)
                        {
                            if (_vScroll.Visible) _vScroll.Value += yOffset;
                            if (_hScroll.Visible) _hScroll.Value += xOffset;
                            if (_slider.Visible)
                            {
                                if (_slider.Orientation == Orientation.Horizontal) _slider.Value += xOffset;
                                else _slider.Value += yOffset;
                            }
                        }
                        else Invalidate();

                    }
                }
            }
        }

        [Browsable(false),
        Description("Gets selected items in ListView.")]
        public SelectedListViewItemCollection SelectedItems
        {
            get { return _selectedItems; }
        }

        [Browsable(false),
        Description("Gets the selected indices of the current selected items in ListView.")]
        public Int32[] SelectedIndices
        {
            // Maps each selected item to its position in _items, in the order of the selected
            // collection and not sorted by index.
            get
            {
                List<Int32> iTemp = new List<int>();
                foreach (ListViewItem ii in _selectedItems)
                    iTemp.Add(_items.IndexOf(ii));
                return iTemp.ToArray();
            }
        }
        #endregion

        /// <summary>
        /// Marks the first host whose selectHost call accepts the newly selected item. Repainting
        /// is skipped while a group rebuild is running, because that rebuild ends with its own
        /// Invalidate.
        /// </summary>
        private void _selectedItems_AfterInsert(object sender, CollectionEventArgs e)
        {
            ListViewItem item = (ListViewItem)e.Item;
            Boolean isFound = false;
            foreach (ListView.ListViewItemHost ii in _itemHosts)
            {
                if (ii.selectHost(item, true))
                {
                    isFound = true;
                    break;
                }
            }
            if (isFound && !_internalThread) Invalidate();
        }

        /// <summary>
        /// Clears the selected mark on the host of the removed item, then keeps the focus host
        /// consistent with what remains selected.
        /// </summary>
        private void _selectedItems_AfterRemove(object sender, CollectionEventArgs e)
        {
            ListViewItem item = (ListViewItem)e.Item;
            Boolean isFound = false;
            foreach (ListView.ListViewItemHost ii in _itemHosts)
            {
                if (ii.selectHost(item, false))
                {
                    isFound = true;
                    break;
                }
            }

            if (_selectedHost != null)
            {
                // If the focused host just lost its selection it stops being the focus host. The
                // last item still in the selected collection then has its host marked selected
                // again.
                if (!_selectedHost.Selected) _selectedHost = null;
                if (_selectedItems.Count > 0)
                {
                    foreach (ListView.ListViewItemHost ii in _itemHosts)
                    {
                        if (ii.selectHost(_selectedItems[_selectedItems.Count - 1], true)) break;
                    }
                }
            }

            if (isFound && !_internalThread) Invalidate();
        }

        /// <summary>
        /// Every host is deselected even when the collection was already empty. The repaint is
        /// requested only if there were hosts to change.
        /// </summary>
        private void _selectedItems_AfterClear(object sender, CollectionEventArgs e)
        {
            Boolean isFound = _itemHosts.Count > 0;
            for (Int32 i = 0; i < _itemHosts.Count; i++)
            {
                _itemHosts[i].selectHost(false);
            }
            if (_selectedHost != null) _selectedHost = null;
            if (isFound && !_internalThread) Invalidate();
        }

        /// <summary>
        /// With every group gone, each item host is moved to the default group host. A host is
        /// added there only if it was not already in that list, and the item's Group is cleared to
        /// match. Sorting and layout run after the move because group headers no longer take space.
        /// </summary>
        private void _groups_AfterClear(object sender, CollectionEventArgs e)
        {
            _internalThread = true;
            _groupHosts.Clear();
            foreach (ListView.ListViewItemHost ii in _itemHosts)
            {
                if (!object.ReferenceEquals(ii.GroupHost, _defaultGroupHost))
                    _defaultGroupHost.ItemHosts.Add(ii);
                ii.GroupHost = _defaultGroupHost;
                ii.Item.Group = null;
            }
            sortAll();
            measureAll();
            relocateAll();
            if (_view == View.Preview) drawPreviewHosts();
            Invalidate();
            _internalThread = false;
        }

        /// <summary>
        /// Builds a host for the new group and takes over the hosts of any items the group already
        /// holds, matched by reference. Items without a host are skipped. The group host joins
        /// _groupHosts before sortAll, so it is included in sorting and layout.
        /// </summary>
        private void _groups_AfterInsert(object sender, CollectionEventArgs e)
        {
            ListViewGroup item = (ListViewGroup)e.Item;
            ListView.ListViewGroupHost host = new ListView.ListViewGroupHost(this, item);
            if (item.Items.Count > 0)
            {
                // The flag is raised only when items are moved, but it is lowered at the end on
                // every path.
                _internalThread = true;
                foreach (ListViewItem ii in item.Items)
                {
                    foreach (ListView.ListViewItemHost jj in _itemHosts)
                    {
                        if (object.ReferenceEquals(jj.Item, ii))
                        {
                            jj.GroupHost = host;
                            ii.Group = item;
                            host.ItemHosts.Add(jj);
                            break;
                        }
                    }
                }
            }
            _groupHosts.Add(host);
            sortAll();
            measureAll();
            relocateAll();
            if (_view == View.Preview) drawPreviewHosts();
            Invalidate();
            _internalThread = false;
        }

        private void _groups_AfterRemove(object sender, CollectionEventArgs e)
        {
            ListViewGroup item = (ListViewGroup)e.Item;
            ListView.ListViewGroupHost host = null;
            // The loop does not stop at a match, so if the same group appears more than once the
            // last host wins. A group that has no host ends the handler with no change.
            foreach (ListView.ListViewGroupHost ii in _groupHosts)
            {
                if (object.ReferenceEquals(ii.Group, item)) host = ii;
            }
            if (host == null) return;
            _internalThread = true;
            // Each item of the removed group goes back to the default group host and its item's
            // Group is reset to null, before the group host itself is dropped and the layout is
            // rebuilt.
            foreach (ListView.ListViewItemHost ii in host.ItemHosts)
            {
                ii.GroupHost = _defaultGroupHost;
                _defaultGroupHost.ItemHosts.Add(ii);
                ii.Item.Group = null;
            }
            _groupHosts.Remove(host);
            sortAll();
            measureAll();
            relocateAll();
            if (_view == View.Preview) drawPreviewHosts();
            Invalidate();
            _internalThread = false;
        }

        private void _hScroll_ValueChanged(object sender, EventArgs e)
        {
            // Positions are set from the absolute scroll value, so repeated events with the same
            // value give the same result. Example: clientArea.X = 1 and a scroll value of 50 put
            // group hosts at X = -49.
            if (!_hScroll.Visible) return;
            if (_view == View.Details)
            {
                // In Details view the column header moves with the rows. Each row or group starts
                // at the scrolled left edge because rows are as wide as the columns.
                _columnControl.moveColumns(-_hScroll.Value);
                if (_showGroups)
                {
                    foreach (ListView.ListViewGroupHost ii in _groupHosts)
                        ii.X = _clientArea.X - _hScroll.Value;
                    _defaultGroupHost.X = _clientArea.X - _hScroll.Value;
                }
                else
                {
                    foreach (ListView.ListViewItemHost ii in _itemHosts)
                        ii.X = _clientArea.X - _hScroll.Value;
                }
                Invalidate(true);
            }
            else
            {
                // With no items there is no first host to measure the shift from, so nothing
                // moves.
                if (_itemHosts.Count == 0) return;
                if (_showGroups)
                {
                    foreach (ListView.ListViewGroupHost ii in _groupHosts)
                        ii.X = _clientArea.X - _hScroll.Value;
                    _defaultGroupHost.X = _clientArea.X - _hScroll.Value;
                }
                else
                {
                    // In the other views items sit at different X positions, so a single delta
                    // keeps their spacing. Example: clientArea.X = 1, value 50 and the first host
                    // at -9 give xOffset = (1 - 50) - (-9) = -40, and every host moves left by 40.
                    Int32 firstX = _itemHosts[0].X;
                    Int32 xOffset = (_clientArea.X - _hScroll.Value) - firstX;
                    foreach (ListView.ListViewItemHost ii in _itemHosts)
                        ii.X += xOffset;
                }

                Invalidate();
            }
        }

        private void _vScroll_ValueChanged(object sender, EventArgs e)
        {
            // Vertical movement is relative to _lastVScrollValue, so the stored value is reset to
            // 0 whenever the bar is hidden or there are no items, letting the next scroll start
            // from the top.
            if (!_vScroll.Visible) _lastVScrollValue = 0;
            else if (_itemHosts.Count == 0) _lastVScrollValue = 0;
            else
            {
                Int32 offset;
                if (_showGroups)
                {
                    // The offset is old minus new. Example: going from 0 to 30 gives -30, which
                    // moves every group host and any open text editor up by 30 pixels.
                    offset = _lastVScrollValue - _vScroll.Value;
                    foreach (ListView.ListViewGroupHost ii in _groupHosts) ii.Y += offset;
                    _defaultGroupHost.Y += offset;
                    if (_txtEditor.Visible) _txtEditor.Top += offset;
                }
                else
                {
                    offset = _lastVScrollValue - _vScroll.Value;
                    foreach (ListView.ListViewItemHost ii in _itemHosts)
                    {
                        if (_view == View.Details)
                        {
                            // Frozen rows stay docked in Details view, so only unfrozen rows move.
                            // In other views every host moves.
                            if (!ii.Frozen) ii.Y += offset;
                        }
                        else
                        {
                            ii.Y += offset;
                        }
                    }
                    if (_txtEditor.Visible) _txtEditor.Top += offset;
                }
                // The new value is stored only after the hosts have moved, so the next event moves
                // them again by its own difference.
                _lastVScrollValue = _vScroll.Value;
                Invalidate();
            }
        }

        private void _items_AfterClear(object sender, CollectionEventArgs e)
        {
            // Resets every structure that refers to items: checked items, group host lists and
            // group item lists, the selection, all hosts and the column filters built from subitem
            // values.
            _checkedItems.Clear();
            foreach (ListView.ListViewGroupHost ii in _groupHosts)
            {
                ii.ItemHosts.Clear();
                ii.Group.Items.Clear();
            }
            setSelectedHost(null);
            _defaultGroupHost.ItemHosts.Clear();
            _itemHosts.Clear();
            _columnControl.clearFilters();
            _vScroll.Visible = false;
            // The vertical bar is hidden and the client area is rebuilt below the column header.
            // Example: Width 200, Height 150, header bottom 24 and no horizontal bar give
            // Rectangle(1, 25, 198, 125).
            _clientArea = new Rectangle(1, _columnControl.Bottom + 1, Width - 2,
                Height - (_columnControl.Bottom + 1 + (_hScroll.Visible ? _hScroll.Height + 1 : 0)));
            if (_view == View.Preview) drawPreviewHosts();
            Invalidate(true);
            // ItemsClear is raised only after the control has been reset and repainted.
            if (this.ItemsClear != null) this.ItemsClear(this, new EventArgs());
        }

        private void _items_AfterInsert(object sender, CollectionEventArgs e)
        {
            ListViewItem item = (ListViewItem)e.Item;
            ListView.ListViewItemHost host = new ListView.ListViewItemHost(item, this);
            // An item whose Group has no registered group host is placed in the default group
            // host.
            ListView.ListViewGroupHost gHost = _defaultGroupHost;

            if (item.Group != null)
            {
                foreach (ListView.ListViewGroupHost ii in _groupHosts)
                {
                    if (object.ReferenceEquals(ii.Group, item.Group))
                    {
                        gHost = ii;
                        break;
                    }
                }
            }

            host.GroupHost = gHost;
            gHost.ItemHosts.Add(host);

            // Each subitem value is registered as a filter option for its column, up to the number
            // of columns.
            for (Int32 i = 0; i <= item.SubItems.Count && i < _columns.Count; i++)
            {
                _columnControl.addFilter(i, item.SubItems[i].Value);
            }
            // The host is added before filterItem and sortAll run, so the new item is filtered,
            // sorted and laid out with the others. ItemAdded is raised only after the repaint is
            // requested.
            _itemHosts.Add(host);
            host.Visible = filterItem(item);
            sortAll();
            _columnControl.relocateHosts(_hScroll.Visible ? -_hScroll.Value : 0);
            measureAll();
            relocateAll();
            if (_view == View.Preview) drawPreviewHosts();
            Invalidate(true);
            if (this.ItemAdded != null) this.ItemAdded(this, new ItemEventArgs(item));
        }

        private void _items_AfterRemove(object sender, CollectionEventArgs e)
        {
            ListViewItem item = (ListViewItem)e.Item;
            ListView.ListViewItemHost host = null;
            foreach (ListView.ListViewItemHost ii in _itemHosts)
            {
                if (object.ReferenceEquals(ii.Item, item))
                {
                    host = ii;
                    break;
                }
            }
            // A removed item that never had a host is ignored, and no ItemRemoved event is raised
            // for it.
            if (host == null) return;
            // If the removed item was selected, the selection is cleared first so the focus host
            // does not point at a host that is about to be dropped.
            if (object.ReferenceEquals(host, _selectedHost)) setSelectedHost(null);

            ListView.ListViewGroupHost gHost = host.GroupHost;
            gHost.ItemHosts.Remove(host);
            _itemHosts.Remove(host);
            _columnControl.relocateHosts(_hScroll.Visible ? -_hScroll.Value : 0);
            measureAll();
            relocateAll();
            if (_view == View.Preview) drawPreviewHosts();
            Invalidate(true);
            if (this.ItemRemoved != null) this.ItemRemoved(this, new ItemEventArgs(item));
        }

        private void ListView_Disposed(object sender, EventArgs e)
        {
            // Releases the drawing resources the control keeps for its lifetime. Each is checked
            // first because it may never have been created.
            if (_slideBgImage != null) _slideBgImage.Dispose();
            if (_gObj != null) _gObj.Dispose();
            if (_gBmp != null) _gBmp.Dispose();
        }

        private void ListView_EnabledChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void ListView_FontChanged(object sender, EventArgs e)
        {
            // Group headers use a bold version of the control font when the font family supports
            // bold, and the plain font otherwise. Text sizes change either way, so every item is
            // measured and placed again.
            if (Font.FontFamily.IsStyleAvailable(FontStyle.Bold))
                _groupFont = new Font(Font.Name, Font.Size, FontStyle.Bold);
            else
                _groupFont = Font;
            measureAll();
            relocateAll();
            Invalidate();
        }

        private void ListView_GotFocus(object sender, EventArgs e)
        {
            // A repaint on focus lets the selection be drawn with the control's focused look.
            Invalidate();
        }
    }
}
