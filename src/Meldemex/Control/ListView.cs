/*
 * Sorts, filters and lays out the hosts of a custom-drawn list control. The two comparers order
 * item hosts and group hosts by the reference column in _columnRef, and sortAll applies them to
 * the group list or to the flat item list depending on _showGroups. filterItem ANDs each column's
 * filter handler against the matching subitem value. changeColumnCheckState keeps the header
 * checkbox in step with the items. measureAll calls measureSize on every host before reading its
 * Bounds or GroupSize, then sizes _clientArea, _frozenArea, both scroll bars and the preview
 * slider for the current _view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using Meldemex.Renderer;
using ToolTip = Meldemex.Renderer.Controls.ToolTip;

namespace Meldemex.Control
{
    /// <summary>
    /// Represents the Windows ListView supporting all basic operations.
    /// </summary>
    public partial class ListView : System.Windows.Forms.Control
    {
        #region Fields
        /// <summary>
        /// Selection, checked, item, group, column and frozen collections are held here; the
        /// methods below read the matching host lists rather than these collections, except for
        /// _columns and _items.
        /// </summary>
        private SelectedListViewItemCollection _selectedItems;
        private CheckedListViewItemCollection _checkedItems;
        private ListViewItemCollection _items;
        private ListViewGroupCollection _groups;
        private ColumnHeaderCollection _columns;
        private FrozenListViewItemCollection _frozenItems;
        /// <summary>
        /// Header strip; its Bottom is the top edge of the client area, and it owns the filter
        /// handlers and the tri-state header checkbox.
        /// </summary>
        private ColumnHeaderControl _columnControl;
        private ListViewGroup _defaultGroup;
        private ToolTip _tooltip;
        private ItemSlider _slider;
        private ColorBlend _linePenBlend;
        private TextBoxLabelEditor _txtEditor;
        /// <summary>
        /// Graphics used only for MeasureString when sizing the row-number gutter in measureAll.
        /// </summary>
        private Graphics _gObj;
        private Rectangle _currentToolTipRect;
        private ListViewGroupHost _defaultGroupHost;
        /// <summary>
        /// Band for frozen rows in Details view; measureAll rebuilds it from an empty rectangle on
        /// every pass.
        /// </summary>
        private Rectangle _frozenArea;
        /// <summary>
        /// Area that items are drawn in, below the header and inside the gutters and scroll bars;
        /// measureAll rewrites it on every pass.
        /// </summary>
        private Rectangle _clientArea;
        const Int32 _maxThumbnailSize = 256;
        const Int32 _minThumbnailSize = 100;
        const Int32 _maxIconSize = 80;
        const Int32 _minIconSize = 32;

        /// <summary>
        /// Horizontal step per item in List view; a row wraps when one more step would pass the
        /// available width.
        /// </summary>
        const Int32 _listColumnWidth = 400;
        /// <summary>
        /// Horizontal step per item in Tile view; each tile row is _tileHeight + 5 = 69 px tall.
        /// </summary>
        const Int32 _tileColumnWidth = 300;
        /// <summary>
        /// Also sets the preview strip size: 64 + 21 = 85 px tall for Top or Bottom slides, or 85
        /// px wide for Left or Right slides with groups.
        /// </summary>
        const Int32 _tileHeight = 64;

        const Int32 _slideItemSize = 80;
        const Int32 _subItemMargin = 3;
        const Int32 _maxTextHeight = 40;
        const Int32 _dragBmpSize = 80;

        private Font _groupFont;
        private Matrix _normalMatrix;
        private Matrix _mirrorMatrix;
        #endregion

        #region Events
        /// <summary>
        /// Occurs when IndexChanged property is changed.
        /// </summary>
        public event EventHandler<EventArgs> SelectedIndexChanged;
        /// <summary>
        /// Occurs when the order of Column is changed.
        /// </summary>
        public event EventHandler<ColumnEventArgs> ColumnOrderChanged;
        /// <summary>
        /// Occurs when the Column is filtered.
        /// </summary>
        public event EventHandler<ColumnEventArgs> ColumnFilterChanged;
        /// <summary>
        /// Occurs when the Column filtering uses custom filter.
        /// </summary>
        public event EventHandler<ColumnCustomFilterEventArgs> ColumnCustomFilter;
        /// <summary>
        /// Occurs when the width of column is adjusting.
        /// </summary>
        public event EventHandler<ColumnEventArgs> ColumnSizeChanged;
        /// <summary>
        /// Occurs when the Column background is painted.
        /// </summary>
        public event EventHandler<ColumnBackgroundPaintEventArgs> ColumnBackgroundPaint;
        /// <summary>
        /// Occurs when the view mode is changed.
        /// </summary>
        public event EventHandler<EventArgs> ViewChanged;
        /// <summary>
        /// Occurs when a new ListViewItem is added to the Items collection.
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemAdded;
        /// <summary>
        /// Occurs when a ListViewItem is removed from the Items collection.
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemRemoved;
        /// <summary>
        /// Occurs when the items collection is cleared.
        /// </summary>
        public event EventHandler<EventArgs> ItemsClear;
        /// <summary>
        /// Occurs when a ListViewItem is hovered by user's mouse.
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemHover;
        /// <summary>
        /// Occurs when a ListViewItem is checked before its being checked.
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemBeforeCheck;
        /// <summary>
        /// Occurs when a ListViewItem is checked after its being checked.
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemAfterCheck;
        /// <summary>
        /// Occurs before a new label is edited.
        /// </summary>
        public event EventHandler<ItemEventArgs> BeforeLabelEdit;
        /// <summary>
        /// Occurs after a label edit is completed.
        /// </summary>
        public event EventHandler<ItemEventArgs> AfterLabelEdit;
        /// <summary>
        /// Occurs before the default group is collapsed.
        /// </summary>
        public event EventHandler<GroupEventArgs> DefaultGroupBeforeCollapse;
        /// <summary>
        /// Occurs after the default group is collapsed.
        /// </summary>
        public event EventHandler<GroupEventArgs> DefaultGroupAfterCollape;
        /// <summary>
        /// Occurs before the default group is expanded.
        /// </summary>
        public event EventHandler<GroupEventArgs> DefaultGroupBeforeExpand;
        /// <summary>
        /// Occurs after the default group is expanded.
        /// </summary>
        public event EventHandler<GroupEventArgs> DefaultGroupAfterExpand;
        /// <summary>
        /// Occurs when the default group is about to check.
        /// </summary>
        public event EventHandler<GroupEventArgs> DefaultGroupBeforeCheck;
        /// <summary>
        /// Occurs when the default group has finished checked.
        /// </summary>
        public event EventHandler<GroupEventArgs> DefaultGroupAfterCheck;
        /// <summary>
        ///Occurs when dragging of a ListViewItem has started.
        /// </summary>
        public event EventHandler<ItemDragDropEventArgs> ItemDragStart;
        /// <summary>
        /// Occurs when dragging of a ListViewItem is moving.
        /// </summary>
        public event EventHandler<ItemDragDropEventArgs> ItemDragMove;
        /// <summary>
        /// Occurs when dragging of a ListViewItem is being dropped .
        /// </summary>
        public event EventHandler<ItemDragDropEventArgs> ItemDragDrop;
        /// <summary>
        /// Occurs when dragging of a ListViewItem leaves control.
        /// </summary>
        public event EventHandler<ItemDragDropEventArgs> ItemDragLeave;
        /// <summary>
        /// Occurs when the report needs a dragging bitmap.
        /// </summary>
        public event EventHandler<PaintEventArgs> DrawDragBitmap;
        #endregion

        #region Inner Methods
        /// <summary>
        /// Gets the maximum width of subitem in all of the items specified by its index.
        /// </summary>
        [Description("Gets the maximum width of subitem in all of the items specified by its index.")]
        private int getSubItemMaxWidth(Int32 index)
        {
            // Every host is scanned, hidden ones too, so the result can be wider than what is on
            // screen; with no hosts it is 0.
            Int32 temp = 0;
            SizeF size = new SizeF();
            foreach (ListViewItemHost host in _itemHosts)
            {
                size = host.getSubItemSize(index);
                // Widths are rounded up. For example, 40.2 gives 41, then 57.1 gives 58, and a
                // later 57.9 leaves 58 because 58 is not less than 57.9.
                if (temp < size.Width) temp = (Int32)Math.Ceiling(size.Width);
            }
            return temp;
        }
        /// <summary>
        /// Gets the maximum width of subitem in all of the items specified by its column.
        /// </summary>
        [Description("Gets the maximum width of subitem in all of the items specified by its column.")]
        private int getSubItemMaxWidth(ColumnHeader column)
        {
            // Turns the column into its position in _columns and defers to the index overload.
            return getSubItemMaxWidth(_columns.IndexOf(column));
        }
        /// <summary>
        /// Compares two ListViewItemHosts for equivalence.  Depending on the column sort order.
        /// </summary>
        [Description("Compares two ListViewItemHosts for equivalence.  Depending on the column sort order.")]
        private int itemHostComparer(ListViewItemHost host1, ListViewItemHost host2)
        {
            // _columnRef of -1 means no sort column, so every pair counts as equal and sorting
            // keeps no particular order.
            if (_columnRef == -1) return 0;
            else if (host1.Visible && host2.Visible)
            {
                List<Int32> vs = new List<int>();
                Int32 i = 0;
                Int32 result = 0;
                Int32 index = 0;
                // Key order starts with the reference column, then the other columns by index. For
                // example, _columnRef = 2 with four columns gives [2, 0, 1, 3]. Later keys only
                // break ties left by earlier ones.
                vs.Add(_columnRef);
                for (i = 0; i < _columns.Count; i++) { if (i != _columnRef) vs.Add(i); }
                for (i = 0; i < vs.Count && result == 0; i++)
                {
                    index = vs[i];
                    try
                    {
                        Object obj1 = null;
                        Object obj2 = null;
                        // Comparer uses the culture in _ci, so string values are compared
                        // culture-sensitively rather than by ordinal.
                        Comparer comp = new Comparer(_ci);
                        obj1 = host1.Item.SubItems[index].Value;
                        obj2 = host2.Item.SubItems[index].Value;
                        // Each key column uses its own SortOrder, so tie-breakers may run in a
                        // different direction from the reference column.
                        if (_columns[index].SortOrder == SortOrder.Ascending) result = comp.Compare(obj1, obj2);
                        else result = -comp.Compare(obj1, obj2);
                    }
                    catch (Exception)
                    {
                        // A failed comparison counts as a tie on that column, and the loop moves
                        // on to the next key column.
                        result = 0;
                    }
                }
                return result;
            }
            else
            {
                // When only one host is visible, the visible one sorts after the hidden one in
                // ascending order and before it in descending order. Hidden hosts therefore gather
                // at the start or at the end of the list.
                if (host1.Visible)
                {
                    if (_columns[_columnRef].SortOrder == SortOrder.Ascending) return 1;
                    else return -1;
                }
                else if (host2.Visible)
                {
                    if (_columns[_columnRef].SortOrder == SortOrder.Ascending) return -1;
                    else return 1;
                }
                else return 0;
            }
        }
        /// <summary>
        /// Compares the Text of two ListViewGroupHosts for equivalence.
        /// </summary>
        [Description("Compares the Text of two ListViewGroupHosts for equivalence.")]
        private int groupHostComparer(ListViewGroupHost host1, ListViewGroupHost host2)
        {
            // Groups are ordered by their Text, compared case-insensitively, in the direction of
            // the reference column. Visibility and the other columns play no part here.
            if (_columnRef == -1) return 0;
            else if (_columns[_columnRef].SortOrder == SortOrder.Ascending) return String.Compare(host1.Group.Text, host2.Group.Text, true);
            else return -String.Compare(host1.Group.Text, host2.Group.Text, true);
        }
        /// <summary>
        /// Filter a ListViewItem based on existing filter parameters on each columns.
        /// </summary>
        [Description("Filter a ListViewItem based on existing filter parameters on each columns.")]
        private bool filterItem(ListViewItem item)
        {
            // Handler i is paired with subitem i. Every pair is evaluated because &= does not
            // short-circuit, and with no handlers the item passes.
            List<ColumnFilterHandle> handlers = _columnControl.FilterHandlers;
            Int32 i = 0;
            Boolean result = true;
            while (i <= item.SubItems.Count && i < handlers.Count)
            {
                result &= handlers[i].filterValue(item.SubItems[i].Value);
                i++;
            }
            return result;
        }
        /// <summary>
        /// Filter a ListViewItem based on specified filter parameters.
        /// </summary>
        [Description("Filter a ListViewItem based on specified filter parameters.")]
        private bool filterItem(ListViewItem item, List<ColumnFilterHandle> handlers)
        {
            // Same matching as the overload above, but it tests the passed handler list in place
            // of _columnControl.FilterHandlers.
            Int32 i = 0;
            Boolean result = true;
            while (i <= item.SubItems.Count && i < handlers.Count)
            {
                result &= handlers[i].filterValue(item.SubItems[i].Value);
                i++;
            }
            return result;
        }
        /// <summary>
        /// Change the check state of the checkbox that appears at column header.
        /// </summary>
        [Description("Change the check state of the checkbox that appears at column header.")]
        private void changeColumnCheckState()
        {
            // Counts checked items across all item hosts, including hidden ones.
            Int32 i = 0;
            foreach (ListViewItemHost host in _itemHosts) { if (host.Item.Checked) i++; }
            // With zero hosts the count equals Count, so the header shows Checked rather than
            // Unchecked. Otherwise all checked gives Checked, none gives Unchecked, and a mix
            // gives Indeterminate.
            if (i == _itemHosts.Count) { _columnControl.CheckState = CheckState.Checked; }
            else
            {
                if (i == 0) _columnControl.CheckState = CheckState.Unchecked;
                else _columnControl.CheckState = CheckState.Indeterminate;
            }
        }
        /// <summary>
        /// Sort all existing hosts.
        /// </summary>
        [Description("Sort all existing hosts.")]
        private void sortAll()
        {
            // No sort column, so the current order is kept.
            if (_columnRef == -1) return;
            if (_showGroups)
            {
                // Groups are reordered by text, then each group sorts its own items. The default
                // group host is not in _groupHosts, so it keeps its own position and only its
                // items are sorted.
                _groupHosts.Sort(groupHostComparer);
                foreach (ListViewGroupHost group in _groupHosts) group.sortItems();
                _defaultGroupHost.sortItems();
            }
            else
            {
                // List.Sort is not stable, so hosts that compare equal may change places.
                _itemHosts.Sort(itemHostComparer);
            }
        }
        private void measureAll()
        {
            try
            {
                // Preview view scrolls with the slider and every other view with the scroll bars,
                // so the unused control is hidden first.
                if (_view == View.Preview) { _vScroll.Visible = false; _hScroll.Visible = false; }
                else _slider.Visible = false;
                // With no hosts, only Details view needs a real layout, because the header can
                // still be wider than the control.
                if (_itemHosts.Count == 0)
                {
                    if (_view == View.Details)
                    {
                        _clientArea = new Rectangle(1, _columnControl.Bottom + 1, this.Width - (_vScroll.Width + 2), this.Height - (_columnControl.Bottom + 2));
                        if (_checkBoxes || _rowNumbers)
                        {
                            // X = 23 is the 1 px border plus a 22 px checkbox gutter.
                            if (_checkBoxes) { _clientArea.X = 23; _clientArea.Width -= 22; }
                            if (_rowNumbers)
                            {
                                // With no items, the row-number gutter is sized for a single digit
                                // plus 2 px.
                                _clientArea.X += (Int32)_gObj.MeasureString("0", this.Font).Width + 2;
                                _clientArea.Width -= (Int32)(_gObj.MeasureString("0", this.Font).Width + 2);
                            }
                        }
                        _hScroll.Left = 1; _hScroll.Top = this.Height - (_hScroll.Height + 1); _hScroll.Width = this.Width - 2;
                        Int32 temp = _columnControl.ColumnsWidth;
                        // Example: columns 900 px wide, control 600 px, vertical bar 17 px, X 1.
                        // Then 900 > 582, the client width is 581, SmallChange is 29, LargeChange
                        // is 58 and Maximum is 900 - 581 + 58 = 377. LargeChange is added because
                        // a WinForms scroll bar's Value only reaches Maximum - LargeChange + 1.
                        if (temp > this.Width - (_vScroll.Width + _clientArea.X))
                        {
                            _hScroll.Visible = true;
                            _hScroll.SmallChange = _clientArea.Width / 20;
                            _hScroll.LargeChange = _clientArea.Width / 10;
                            _hScroll.Maximum = temp - _clientArea.Width + _hScroll.LargeChange;
                        }
                        else
                        {
                            _hScroll.Visible = false;
                        }
                    }
                    else
                    {
                        // Other empty views span the full width between the 1 px borders.
                        _clientArea = new Rectangle(1, _columnControl.Bottom + 1, this.Width - 2, this.Height - (_columnControl.Bottom + 2));
                    }
                    return;
                }
                // totalWidth and totalHeight are the content extent that the scroll bars or slider
                // must cover.
                Int32 totalHeight = 0;
                Int32 totalWidth = 0;
                // In Details view, content width is the total of the column widths whatever the
                // rows measure.
                if (_view == View.Details) totalWidth = _columnControl.ColumnsWidth;
                if (_showGroups)
                {
                    // A horizontal preview strip lays groups side by side with 5 px gaps. The
                    // height is fixed at 85 px, and the default group comes last with no trailing
                    // gap.
                    if (_view == View.Preview && (_slideLocation == SlideLocation.Bottom || _slideLocation == SlideLocation.Top))
                    {
                        foreach (ListViewGroupHost host in _groupHosts)
                        {
                            host.measureSize();
                            if (host.IsVisible) totalWidth += host.GroupSize.Width + 5;
                        }
                        _defaultGroupHost.measureSize();
                        if (_defaultGroupHost.IsVisible) totalWidth += _defaultGroupHost.GroupSize.Width;
                        totalHeight = _tileHeight + 21;
                    }
                    else
                    {
                        // Otherwise groups stack vertically: width is the widest visible group,
                        // and height is the sum of the visible group heights with 5 px after each
                        // non-default group.
                        foreach (ListViewGroupHost host in _groupHosts)
                        {
                            host.measureSize();
                            if (host.IsVisible)
                            {
                                if (totalWidth < host.GroupSize.Width) totalWidth = host.GroupSize.Width;
                                totalHeight += host.GroupSize.Height + 5;
                            }
                        }
                        _defaultGroupHost.measureSize();
                        if (_defaultGroupHost.IsVisible)
                        {
                            if (totalWidth < _defaultGroupHost.GroupSize.Width) totalWidth = _defaultGroupHost.GroupSize.Width;
                            totalHeight += _defaultGroupHost.GroupSize.Height;
                        }
                        // A vertical preview strip takes a fixed width of 85 px instead of the
                        // widest group.
                        if (_view == View.Preview) totalWidth = _tileHeight + 21;
                    }
                    // In grouped Details view, frozen rows add their height plus a 1 px line to
                    // the content height.
                    if (_view == View.Details)
                    {
                        foreach (ListViewItemHost host in _frozenHosts)
                        {
                            host.measureSize();
                            if (host.Visible) totalHeight += host.Bounds.Height + 1;
                        }
                    }
                }
                else
                {
                    // Every host is measured first, because the loops below read Bounds.
                    foreach (ListViewItemHost host in _itemHosts)
                    {
                        host.measureSize();
                    }
                    // Width available for flow layouts, inside the vertical bar and the borders.
                    Int32 avail = this.Width - (_vScroll.Width + 2);
                    switch (_view)
                    {
                        case View.Details:
                            // Details rows stack, each taking its height plus a 1 px line.
                            foreach (ListViewItemHost host in _itemHosts) { if (host.Visible) totalHeight += host.Bounds.Height + 1; }
                            break;
                        case View.Icon:
                        case View.Thumbnail:
                        case View.List:
                        case View.Tile:
                            // length is the horizontal step per item and column is the row height:
                            // Icon uses iconSize + 30 by iconSize + 50, Thumbnail the same with
                            // thumbnailSize, Tile 300 by 69. List rows grow to their tallest item.
                            Int32 length = 0;
                            Int32 column = 0;
                            switch (_view)
                            {
                                case View.Icon: length = _iconSize + 30; column = _iconSize + 50; break;
                                case View.List: length = _listColumnWidth; break;
                                case View.Thumbnail: length = _thumbnailSize + 30; column = _thumbnailSize + 50; break;
                                case View.Tile: length = _tileColumnWidth; column = _tileHeight + 5; break;
                            }
                            Int32 itemWidth = 0;
                            foreach (ListViewItemHost host in _itemHosts)
                            {
                                if (host.Visible)
                                {
                                    itemWidth += length;
                                    if (_view == View.List) { if (column < host.Bounds.Height) column = host.Bounds.Height; }
                                    // A row closes when one more item would not fit. Example in
                                    // Tile view with avail 1000: widths 300, 600, then 900 with
                                    // 1200 > 1000, so three tiles fit, totalHeight grows by 69 and
                                    // totalWidth becomes 900.
                                    if (itemWidth + length > avail)
                                    {
                                        // List rows get 1 extra px of height, and column resets so
                                        // the next row is sized by its own items.
                                        if (_view == View.List) column++;
                                        totalHeight += column;
                                        totalWidth = itemWidth;
                                        itemWidth = 0;
                                        if (_view == View.List) column = 0;
                                    }
                                }
                            }
                            // A partly filled last row still adds one row height; in List view it
                            // gets no extra pixel.
                            if (itemWidth > 0) totalHeight += column;
                            break;
                        case View.Preview:
                            // Top and Bottom slides add up item widths plus a 5 px gap. Left and
                            // Right slides add up heights instead.
                            if (_slideLocation == SlideLocation.Top || _slideLocation == SlideLocation.Bottom) { foreach (ListViewItemHost host in _itemHosts) { if (host.Visible) totalWidth += host.Bounds.Width + 5; } }
                            else { foreach (ListViewItemHost host in _itemHosts) { if (host.Visible) totalHeight += host.Bounds.Height + 5; } }
                            break;
                    }
                }

                // Placement starts just below the header. areaTop grows by the horizontal bar's
                // height when that bar is shown, so the client height shrinks to suit.
                _clientArea.X = 1; _clientArea.Y = _columnControl.Bottom + 1; _frozenArea = new Rectangle(0, 0, 0, 0);
                Int32 areaTop = _clientArea.Y;
                switch (_view)
                {
                    case View.Details:
                        // Gutters shift the client area right: 22 px for checkboxes, and for row
                        // numbers the width of the item count's digits plus 2 px. For example, 250
                        // items leaves room for "250".
                        if (_checkBoxes) _clientArea.X += 22;
                        if (_rowNumbers) _clientArea.X += (Int32)_gObj.MeasureString(Convert.ToString(_items.Count), Font).Width + 2;
                        _clientArea.Width = this.Width - (_vScroll.Width + _clientArea.X);
                        // Same scroll rule as the empty case, now using the measured content
                        // width.
                        if (totalWidth > this.Width - (_vScroll.Width + _clientArea.X))
                        {
                            _hScroll.Visible = true;
                            _hScroll.SmallChange = _clientArea.Width / 20;
                            _hScroll.LargeChange = _clientArea.Width / 10;
                            _hScroll.Maximum = totalWidth - _clientArea.Width + _hScroll.LargeChange;
                            areaTop += _hScroll.Height;
                        }
                        else _hScroll.Visible = false;
                        _clientArea.Height = this.Height - areaTop;
                        // Vertical bar: for example, content 1200 px in a 400 px area gives
                        // SmallChange 20, LargeChange 40 and Maximum 840.
                        if (totalHeight > _clientArea.Height)
                        {
                            _vScroll.Visible = true;
                            _vScroll.SmallChange = _clientArea.Height / 20;
                            _vScroll.LargeChange = _clientArea.Height / 10;
                            _vScroll.Maximum = totalHeight - _clientArea.Height + _vScroll.LargeChange;
                        }
                        else _vScroll.Visible = false;
                        // The frozen band has the client area's horizontal extent, and its height
                        // is the visible frozen rows plus 1 px each.
                        _frozenArea.X = _clientArea.X;
                        _frozenArea.Width = _clientArea.Width;
                        foreach (ListViewItemHost host in _frozenHosts) { if (host.Visible) _frozenArea.Height += host.Bounds.Height + 1; }
                        // Docked at the top, the band starts 1 px above the client area; otherwise
                        // it ends at the client area's bottom edge.
                        if (_frozenRowsDock == RowsDock.Top) _frozenArea.Y = _clientArea.Y - 1;
                        else _frozenArea.Y = _clientArea.Bottom - _frozenArea.Height;
                        break;
                    // Preview never shows scroll bars; the slider is inset 10 px from each end
                    // along the strip.
                    case View.Preview:
                        _vScroll.Visible = false; _hScroll.Visible = false;
                        _clientArea.Width = this.Width - 2;
                        _clientArea.Height = this.Height - (areaTop + 1);
                        if (_slideLocation == SlideLocation.Bottom || _slideLocation == SlideLocation.Top)
                        {
                            _slider.Orientation = Orientation.Horizontal;
                            // At the bottom the slider sits just above the item strip, and at the
                            // top just below it; either way it is only shown when the content
                            // overflows, with Maximum equal to the overflow.
                            if (_slideLocation == SlideLocation.Bottom) _slider.Location = new Point(10, this.Height - (totalHeight + _slider.Height + 1));
                            else _slider.Location = new Point(10, _clientArea.Y + totalHeight);
                            _slider.Width = _clientArea.Width - 20;
                            _slider.Visible = totalWidth > _clientArea.Width;
                            if (_slider.Visible) _slider.Maximum = totalWidth - _clientArea.Width;
                        }
                        else
                        {
                            _slider.Orientation = Orientation.Vertical;
                            // A left strip puts the slider just right of the strip's width; a
                            // right strip puts it just left of it.
                            if (_slideLocation == SlideLocation.Left) _slider.Location = new Point(totalWidth + 1, _clientArea.Y + 10);
                            else _slider.Location = new Point(this.Width - (totalWidth + _slider.Width + 1), _clientArea.Y + 10);
                            _slider.Height = _clientArea.Height - 20;
                            _slider.Visible = totalHeight > _clientArea.Height;
                            if (_slider.Visible) _slider.Maximum = totalHeight - _clientArea.Height;
                        }
                        break;
                    // Icon, Thumbnail, List and Tile follow the Details scroll rules but have no
                    // gutters and no frozen band.
                    default:
                        _clientArea.Width = this.Width - (_vScroll.Width + _clientArea.X);
                        if (totalWidth > this.Width - (_vScroll.Width + _clientArea.X))
                        {
                            _hScroll.Visible = true;
                            _hScroll.SmallChange = _clientArea.Width / 20;
                            _hScroll.LargeChange = _clientArea.Width / 10;
                            _hScroll.Maximum = totalWidth - _clientArea.Width + _hScroll.LargeChange;
                            areaTop += _hScroll.Height;
                        }
                        else _hScroll.Visible = false;
                        _clientArea.Height = this.Height - areaTop;
                        if (totalHeight > _clientArea.Height)
                        {
                            _vScroll.Visible = true;
                            _vScroll.SmallChange = _clientArea.Height / 20;
                            _vScroll.LargeChange = _clientArea.Height / 10;
                            _vScroll.Maximum = totalHeight - _clientArea.Height + _vScroll.LargeChange;
                        }
                        else _vScroll.Visible = false;
                        break;
                }
                // The vertical bar is fitted to the client area, and the horizontal bar runs along
                // the bottom edge, shortened by the vertical bar's width when that bar is visible.
                _vScroll.Top = _clientArea.Y; _vScroll.Left = Width - (_vScroll.Width + 1); _vScroll.Height = _clientArea.Height;
                _hScroll.Left = 1; _hScroll.Top = this.Height - (_hScroll.Height + 1); _hScroll.Width = (_vScroll.Visible) ? this.Width - (_vScroll.Width + 2) : this.Width - 2;
            }
            catch (Exception) { }
        }
        #endregion
    }
}
