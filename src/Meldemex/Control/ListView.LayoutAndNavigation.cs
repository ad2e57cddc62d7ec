/*
 * Lays out, navigates, formats, edits and repaints the list's item and group hosts. relocateAll
 * gives every host an X and Y, starting from the client area origin less the scroll or slider
 * offset. The up, down, left and right helpers then find neighbours by list order plus an equal X
 * or Y, so they depend on positions that relocateAll has already set. The selection setters raise
 * SelectedIndexChanged and redraw the Preview carousel, which drawPreviewHosts paints into
 * _slideBgImage around the selected host and up to two neighbours on each side. The internal _item
 * and _group handlers react to item and group changes by re-measuring, relocating, re-filtering or
 * only repainting, and the shared _internalThread flag blocks nested group check updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Runtime;
using Meldemex.Control;

namespace Meldemex.Control
{
   /// <summary>
    /// A class used for displaying a list of items
    /// </summary>
    public partial class ListView : System.Windows.Forms.Control
    {

        #region Private Methods


        #region RelocateRoutines
        /// <summary>
        /// Readjusting position of all items, groups and columns if necessary.
        /// </summary>
        private void relocateAll()
        {
            // Store beginning coordinate
            if (_itemHosts.Count == 0) return; //If there is no item to show, no need to relocate them
            // X and Y start at the client area's top-left and are pulled back by the current
            // scroll or slider offset, so hosts scrolled out of view get coordinates left of or
            // above the client area. Example: with _clientArea.Y at 20 and _vScroll.Value at 100,
            // the first row is placed at Y -80.
            int X = _clientArea.X;
            int Y = _clientArea.Y;
            // Check if the Preview is on progress, If yes use slider scroll bar.
            if (_view == View.Preview)
            {
                // In Preview the slider takes the place of the scroll bars. A Top or Bottom slide
                // runs horizontally, so its value shifts X; a Left or Right slide shifts Y.
                if (_slider.Visible)
                {
                    // Adjust for Horizontal Slider Scroll bar for the purpose of hiding Preview in vertical slide.
                    if (_slideLocation == SlideLocation.Bottom || _slideLocation == SlideLocation.Top) X -= (int)_slider.Value;
                    // Adjust for Vertical Slider Scroll bar for the purpose of hiding Preview in horizontal slide.
                    else Y -= (int)_slider.Value;
                }
            }
            else
            {
                // Items will always be displayed left aligned in Detail view if we use column header, exception is when we use group.
                if (_view != View.Details)
                {
                    // Ajust X if Horizontal ScrollBar is visible.
                    if (_hScroll.Visible) X -= _hScroll.Value;
                }
                // Ajust Y if Vertical ScrollBar is visible.
                if (_vScroll.Visible) Y -= _vScroll.Value;
            }

            // H tracks the top of the next frozen row. W and extraW are the cell width and row
            // pitch used by the wrapping views; they are set per view further down and stay 0
            // otherwise.
            int H;
            ListViewItemHost host;
            ListViewGroupHost group;
            int extraW = 0;
            int W = 0;
            // Only works if view set to Detail.
            // this will forelocate all the frozenhost.
            if (_view == View.Details)
            {
                // Relocate Frozen hosts then.
                if (_frozenRowsDock == RowsDock.Top)
                    _frozenArea.Y = _clientArea.Y - 2;
                else
                    _frozenArea.Y = _clientArea.Bottom - _frozenArea.Height;

                // Frozen rows are stacked down from the frozen area's top with a 1 pixel gap. A
                // hidden frozen host still gets a Y but does not move H, so the next visible
                // frozen row takes the same slot.
                H = _frozenArea.Y;
                foreach (var hr in _frozenHosts)
                {
                    host = (ListViewItemHost)(hr);
                    host.Y = H;
                    if (host.Visible) H = host.Bottom + 1;
                }
            }

            // This is a special case where we need to relocate ALL items in ONE view.
            // Some view however only set one specific default coordinate which cannot be used for all.
            // Usually this deals with scrollbar change/Adjustment.
            if (_showGroups)
            {
                // Group hosts are stacked in _groupHosts order with a 5 pixel gap after each
                // visible group, and the default group host is always placed last. A hidden group
                // gets a position but takes no space, and each group's relocate is called only
                // after its X or Y has been assigned.
                switch (_view)
                {
                    // In Details only Y is assigned to the group hosts; their X is left as it is,
                    // which keeps them left-aligned under the column header.
                    case View.Details:

                        // Ajust Y if frozen rows are visible (docked at top).
                        // we want the non frozen rows to start from the frozen rows and down.
                        if (_frozenRowsDock == RowsDock.Top) Y += _frozenArea.Height;

                        // Y is the top location of the group
                        foreach (ListViewGroupHost iHr in _groupHosts)
                        {
                            group = (ListViewGroupHost)iHr;
                            group.Y = Y;
                            group.relocate();
                            if (group.IsVisible) Y = group.Bottom + 5;
                        }
                        _defaultGroupHost.Y = Y;
                        _defaultGroupHost.relocate();

                        break;

                    // Groups form one row along a Top or Bottom slide, or one column along a Left
                    // or Right slide, pinned to that edge. For Bottom the group top is set 81
                    // pixels above the client bottom, and for Right the group left is set 81
                    // pixels inside the client right.
                    case View.Preview:
                        // If Bottom or Top, groups will be aligned in horizontal fashion.
                        if (_slideLocation == SlideLocation.Bottom | _slideLocation == SlideLocation.Top)
                        {
                            foreach (ListViewGroupHost iHr in _groupHosts)
                            {
                                group = (ListViewGroupHost)(iHr);
                                if (_slideLocation == SlideLocation.Top) group.Y = _clientArea.Y; else group.Y = _clientArea.Bottom - 81;
                                group.X = X;
                                group.relocate();
                                if (group.IsVisible) X = group.Right + 5;
                            }
                            if (_slideLocation == SlideLocation.Top) _defaultGroupHost.Y = _clientArea.Y; else _defaultGroupHost.Y = _clientArea.Bottom - 81;
                            _defaultGroupHost.X = X;
                            _defaultGroupHost.relocate();
                        }
                        else // If Left or Right, Groups will be aligned in vertical fashion.
                        {
                            foreach (ListViewGroupHost iHr in _groupHosts)
                            {
                                group = (ListViewGroupHost)(iHr);
                                if (_slideLocation == SlideLocation.Left) group.X = _clientArea.X; else group.X = _clientArea.Right - 81;
                                group.Y = Y;
                                group.relocate();
                                if (group.IsVisible) Y = group.Bottom + 5;
                            }
                            if (_slideLocation == SlideLocation.Left) _defaultGroupHost.X = _clientArea.X; else _defaultGroupHost.X = _clientArea.Right - 81;
                            _defaultGroupHost.Y = Y;
                            _defaultGroupHost.relocate();
                        }
                        break;

                    // The remaining views stack groups vertically at the scrolled X, with the same
                    // 5 pixel gap.
                    default:
                        // Any other view, will be aligned at left.
                        foreach (ListViewGroupHost iHr in _groupHosts)
                        {
                            group = (ListViewGroupHost)(iHr);
                            group.X = X;
                            group.Y = Y;
                            group.relocate();
                            if (group.IsVisible) Y = group.Bottom + 5;
                        }
                        _defaultGroupHost.Y = Y;
                        _defaultGroupHost.X = X;
                        _defaultGroupHost.relocate();
                        break;
                }
            }
            else
            {
                switch (_view)
                {
                    // Detail view will be aligned horizontally on Y location.
                    // This will restart the whole Y location.
                    case View.Details:

                        // Only move it further after above frozenrows is perceived.
                        if (_frozenRowsDock == RowsDock.Top) Y += _frozenArea.Height;

                        // Each row starts 1 pixel below the previous visible non-frozen row.
                        // relocateSubItems runs for every host, hidden ones included, once its Y
                        // is set.
                        foreach (var i2 in _itemHosts )
                        {
                            host = ((ListViewItemHost)(i2));
                            host.Y = Y;
                            host.relocateSubItems();
                            if (host.Visible && !host.Frozen ) Y = host.Bounds.Bottom + 1;
                        }
                        break;

                    // This view can be aligned vertically or horizontally.
                    case View.Preview:
                        // Items form one strip along the slide edge with a 5 pixel gap and the
                        // same 81 pixel edge offset as the grouped case. Hidden hosts are
                        // positioned but take no space.
                        if (_slideLocation == SlideLocation.Bottom || _slideLocation == SlideLocation.Top)
                        {
                            foreach (var i2 in _itemHosts)
                            {
                                host = ((ListViewItemHost)(i2));
                                if (_slideLocation == SlideLocation.Top) host.Y = _clientArea.Y; else host.Y = _clientArea.Bottom - 81;
                                host.X = X;
                                if (host.Visible) X = host.Right + 5;
                            }
                        }
                        else
                        {
                            foreach (var i2 in _itemHosts)
                            {
                                host = ((ListViewItemHost)(i2));
                                if (_slideLocation == SlideLocation.Left) host.X = _clientArea.X; else host.X = _clientArea.Right - 81;
                                host.Y = Y;
                                if (host.Visible) Y = host.Bottom + 5;
                            }
                        }
                        break;

                    // Default: view, icon, list, thumbnail or tile view to use a wrap alignment.
                    default:
                        // Since those views have standard size
                        // Which is for icon and thumbnail view is square
                        // Tile views is in 3 lines
                        switch (_view)
                        {
                            // W is the cell width and extraW the row pitch. Example: an _iconSize
                            // of 32 gives 62 pixel cells on 82 pixel rows. List starts extraW at 0
                            // and grows it to the tallest host in the row, while Tile rows are a
                            // fixed 69 pixels apart.
                            case View.Icon:
                                W = _iconSize + 30;
                                extraW = _iconSize + 50;
                                break;
                            case View.List:
                                W = _listColumnWidth;
                                break;
                            case View.Thumbnail:
                                W = _thumbnailSize + 30;
                                extraW = _thumbnailSize + 50;
                                break;
                            case View.Tile:
                                W = _tileColumnWidth;
                                extraW = 69;
                                break;
                        }
                        // Since we use wrapping system, 
                        // We can't really use the Control.Width, we need a kind of local variable for that.

                        int tX, tY;
                        // Hidden hosts keep their old coordinates and take no cell. After a host
                        // is placed, tX moves one cell to the right, and the row wraps when one
                        // more cell would cross the client right. Example: with X 0, Right 300 and
                        // W 62, hosts land at 0, 62, 124 and 186; after the fourth, tX is 248 and
                        // 248 + 62 = 310 > 300, so the fifth host starts at X 0 one row lower.
                        tX = X;
                        tY = Y;
                        foreach (var i2 in _itemHosts)
                        {
                            host = ((ListViewItemHost)(i2));
                            if (host.Visible)
                            {
                                host.X = tX;
                                host.Y = tY;
                                tX += W;
                                if (_view == View.List)
                                {
                                    // Ajust extrawidth to be equal to the height of the host.
                                    if (extraW < host.Bounds.Height) extraW = host.Bounds.Height;
                                }
                                if ((tX + W) > _clientArea.Right) // Is horizontal overflow, so need to wrap up
                                {
                                    // In List the row pitch is the tallest host seen since the
                                    // last wrap plus 1 pixel. extraW is then reset to 0 so the
                                    // next row is measured afresh.
                                    if (_view == View.List) extraW += 1; // Adjust extrawidth for lines.
                                    tY +=  extraW;
                                    tX = X;
                                    if (_view == View.List) extraW = 0; // Reset Extra Width
                                }
                            }
                        }
                        break;
                }
            }
        }
        #endregion RelocateRoutines

        #region ItemNavRoutines
        /// <summary>
        /// Shorthand for the overload without wrap-around.
        /// </summary>
        private ListViewItemHost getUpperHost(ListViewItemHost aHost, List<ListViewItemHost> itemHosts)
        {
            return this.getUpperHost(aHost, itemHosts, false);
        }
        /// <summary>
        /// Walks backward from the entry before aHost and returns the nearest visible host with the
        /// same X, which under relocateAll's wrapping layout is the cell above. When aHost is first
        /// in the list, or is not in itemHosts at all, searchFromBottom restarts the scan at the
        /// last entry; without it, null is returned.
        /// </summary>
        private ListViewItemHost getUpperHost(ListViewItemHost aHost, List<ListViewItemHost> itemHosts, bool searchFromBottom)
        {
            if (aHost == null) return null;
            if (_itemHosts.Count == 0) return null;
            int idx = itemHosts.IndexOf(aHost) - 1;
            if (idx < 0)
            {
                if (searchFromBottom)
                {
                    idx = itemHosts.Count - 1;
                }
            }
            while (idx >= 0)
            {
                if (itemHosts[idx].Visible)
                {
                    if (itemHosts[idx].X == aHost.X) return itemHosts[idx];
                }
                idx--;
            }
            return null;
        }
        /// <summary>
        /// Shorthand for the overload without the restart from the top.
        /// </summary>
        private ListViewItemHost getLowerHost(ListViewItemHost aHost, List<ListViewItemHost> itemHosts)
        {
            return getLowerHost(aHost, itemHosts, false);
        }
        /// <summary>
        /// Mirror of getUpperHost that scans forward for an equal X. A host missing from itemHosts
        /// makes IndexOf return -1, so idx becomes 0: with searchFromTop the scan starts at the
        /// first entry, otherwise null is returned. For a host that is in the list, reaching the
        /// end returns null with no wrap.
        /// </summary>
        private ListViewItemHost getLowerHost(ListViewItemHost aHost, List<ListViewItemHost> itemHosts, bool searchFromTop)
        {
            if (aHost == null) return null;
            if (_itemHosts.Count == 0) return null;
            int idx = itemHosts.IndexOf(aHost) + 1;
            if (idx == 0)
            {
                if (!searchFromTop) return null;
            }
            while (idx < itemHosts.Count)
            {
                if (itemHosts[idx].Visible)
                {
                    if (itemHosts[idx].X == aHost.X) return itemHosts[idx];
                }
                idx++;
            }
            return null;
        }
        /// <summary>
        /// Scans backward for the nearest visible host on the same row, meaning an equal Y. When
        /// aHost is first or absent, the scan starts at the last entry instead. It can then return
        /// a later host that shares aHost's Y, or aHost itself when it is visible and no other host
        /// shares its Y.
        /// </summary>
        private ListViewItemHost getLeftSideHost(ListViewItemHost aHost, List<ListViewItemHost> itemHosts)
        {
            if (aHost == null) return null;
            if (_itemHosts.Count == 0) return null;
            int idx = itemHosts.IndexOf(aHost) - 1;
            if (idx < 0) idx = itemHosts.Count - 1;
            while (idx >= 0)
            {
                if (itemHosts[idx].Visible)
                {
                    if (itemHosts[idx].Y == aHost.Y) return itemHosts[idx];
                }
                idx--;
            }
            return null;
        }
        /// <summary>
        /// Scans forward for the nearest visible host with an equal Y and returns null when none
        /// follows. An absent aHost gives index 0, so the whole list is scanned.
        /// </summary>
        private ListViewItemHost getRightSideHost(ListViewItemHost aHost, List<ListViewItemHost> itemHosts)
        {
            if (aHost == null) return null;
            if (_itemHosts.Count == 0) return null;
            int idx = itemHosts.IndexOf(aHost) + 1;
            while (idx < itemHosts.Count)
            {
                if (itemHosts[idx].Visible)
                {
                    if (itemHosts[idx].Y == aHost.Y) return itemHosts[idx];
                }
                idx++;
            }
            return null;
        }
        /// <summary>
        /// Returns the first visible entry in the given list's order, without regard to groups or
        /// text.
        /// </summary>
        private ListViewItemHost getFirstVisibleHost(List<ListViewItemHost> itemHost)
        {
            foreach (ListViewItemHost host in itemHost) if (host.Visible) return (host);
            return null;
        }
        private ListViewItemHost getFirstVisibleHost()
        {
            return getFirstVisibleHost("");
        }
        /// <summary>
        /// With groups shown, the order is the named groups in _groupHosts order, skipping hidden
        /// or collapsed ones, and then the default group; without groups it is plain _itemHosts
        /// order. The prefix check ignores case, so the prefix "ab" matches the text "ABC".
        /// </summary>
        private ListViewItemHost getFirstVisibleHost(String startsWith)
        {
            if (_itemHosts.Count == 0) return null;
            ListViewItemHost host;
            if (_showGroups)
            {
                foreach (var item in _groupHosts)
                {
                    if (item.IsVisible && !item.Group.IsCollapsed)
                    {
                        foreach (var itemHost in item.ItemHosts)
                        {
                            host = (ListViewItemHost)(itemHost);
                            if (host.Visible && host.Item.Text.StartsWith(startsWith, StringComparison.OrdinalIgnoreCase)) return host;
                        }
                    }
                }
                if (_defaultGroupHost.IsVisible && !_defaultGroup.IsCollapsed)
                {
                    foreach (var itemHost in _defaultGroupHost.ItemHosts)
                    {
                        host = (ListViewItemHost)(itemHost);
                        if (host.Visible && host.Item.Text.StartsWith(startsWith, StringComparison.OrdinalIgnoreCase)) return host;
                    }
                }
            }
            else
            {
                foreach (var itemHost in _itemHosts)
                {
                    host = (ListViewItemHost)(itemHost);
                    if (host.Visible && host.Item.Text.StartsWith(startsWith, StringComparison.OrdinalIgnoreCase)) return host;
                }
            }
            return null;
        }
        /// <summary>
        /// Scans from the end of the list and returns null for an empty list or when no entry is
        /// visible.
        /// </summary>
        private ListViewItemHost getLastVisibleHost(List<ListViewItemHost> itemHost)
        {
            int i = itemHost.Count - 1;
            while (i >= 0)
            {
                if (itemHost[i].Visible) return itemHost[i];
                i--;
            }
            return null;
        }
        private ListViewItemHost getNextVisibleHost(ListViewItemHost aHost)
        {
            return this.getNextVisibleHost(aHost, "");
        }
        /// <summary>
        /// A null aHost means no current host, so the first matching host is returned. With groups,
        /// the search continues after aHost within its own group and then through each later group.
        /// In those later groups IndexOf(aHost) is -1, so each is scanned from its first host.
        /// Collapsed groups are skipped, and the default group is searched last unless it is
        /// collapsed, in which case the result is null.
        /// </summary>
        private ListViewItemHost getNextVisibleHost(ListViewItemHost aHost, String startsWith)
        {
            if (_itemHosts.Count == 0) return null;
            if (aHost == null) return getFirstVisibleHost(startsWith);
            if (_showGroups)
            {
                int i = 0;
                // A host in the default group skips the named groups entirely, because they all
                // come before it in the order.
                if (!ReferenceEquals(aHost.GroupHost, _defaultGroupHost))
                {
                    int gi = _groupHosts.IndexOf(aHost.GroupHost);
                    while (gi < _groupHosts.Count)
                    {
                        if (!_groupHosts[gi].Group.IsCollapsed)
                        {
                            i = _groupHosts[gi].ItemHosts.IndexOf(aHost) + 1;
                            while (i < _groupHosts[gi].ItemHosts.Count)
                            {
                                if (_groupHosts[gi].ItemHosts[i].Visible && _groupHosts[gi].ItemHosts[i].Item.Text.StartsWith(startsWith, StringComparison.OrdinalIgnoreCase)) return _groupHosts[gi].ItemHosts[i];
                                i++;
                            }
                        }
                        gi++;
                    }
                }
                // For a host in the default group, IndexOf gives its position; for any other host
                // it gives -1, so the default group is scanned from its start.
                if (_defaultGroup.IsCollapsed) return null;
                i = _defaultGroupHost.ItemHosts.IndexOf(aHost) + 1;
                while (i < _defaultGroupHost.ItemHosts.Count)
                {
                    if (_defaultGroupHost.ItemHosts[i].Visible && _defaultGroupHost.ItemHosts[i].Item.Text.StartsWith(startsWith, StringComparison.OrdinalIgnoreCase)) return (_defaultGroupHost.ItemHosts[i]);
                    i++;
                }
            }
            else
            {
                // Without groups this is a plain forward scan of _itemHosts; an absent aHost gives
                // index 0 and so scans the whole list.
                int i = _itemHosts.IndexOf(aHost) + 1;
                while (i < _itemHosts.Count)
                {
                    if (_itemHosts[i].Visible && _itemHosts[i].Item.Text.StartsWith(startsWith, StringComparison.OrdinalIgnoreCase)) return (_itemHosts[i]);
                    i++;
                }
            }
            return null;
        }
        /// <summary>
        /// Reverse of getNextVisibleHost, without a text prefix. A null aHost returns the first
        /// visible host, not the last.
        /// </summary>
        private ListViewItemHost getPrevVisibleHost(ListViewItemHost aHost)
        {
            if (_itemHosts.Count == 0) return null;
            if (aHost == null) return getFirstVisibleHost();
            if (_showGroups)
            {
                int i = 0;
                // The default group comes last in the order. Its earlier hosts are therefore tried
                // first, and then all named groups from the last one down.
                if (ReferenceEquals(aHost.GroupHost, _defaultGroupHost))
                {
                    if (!_defaultGroup.IsCollapsed)
                    {
                        i = _defaultGroupHost.ItemHosts.IndexOf(aHost) - 1;
                        while (i >= 0)
                        {
                            if (_defaultGroupHost.ItemHosts[i].Visible) return _defaultGroupHost.ItemHosts[i];
                            i--;
                        }
                    }
                }
                int gi = _groupHosts.IndexOf(aHost.GroupHost);
                // The default group host is not in _groupHosts, so IndexOf gives -1 and the scan
                // starts at the last named group.
                if (gi == -1) gi = _groupHosts.Count - 1;
                while (gi >= 0)
                {
                    if (!_groupHosts[gi].Group.IsCollapsed)
                    {
                        i = _groupHosts[gi].ItemHosts.IndexOf(aHost) - 1;
                        // An IndexOf of -1 (here -2) means aHost belongs to a later group, so this
                        // earlier group is scanned from its last host. If aHost is first in its
                        // own group, i is -1 and the loop moves straight on to the previous group.
                        if (i == -2) i = _groupHosts[gi].ItemHosts.Count - 1;
                        while (i >= 0)
                        {
                            if (_groupHosts[gi].ItemHosts[i].Visible) return _groupHosts[gi].ItemHosts[i];
                            i--;
                        }
                    }
                    gi--;
                }
            }
            else
            {
                int i = _itemHosts.IndexOf(aHost) - 1;
                while (i >= 0)
                {
                    if (_itemHosts[i].Visible) return (_itemHosts[i]);
                    i--;
                }
            }
            return null;
        }
        #endregion ItemNavRoutines

        #region Selection 
        /// <summary>
        /// Only _selectedHost changes here; unlike setSelectedHostFromProperty, the hosts' Selected
        /// flags and _selectedIndex are left to the caller. SelectedIndexChanged fires when the
        /// host reference changes, and also whenever the previous selection was null, even if host
        /// is null too. Preview is redrawn because the carousel is centred on the selected host.
        /// </summary>
        private void setSelectedHost(ListViewItemHost host)
        {
            bool executeEvent = false;
            if (_selectedHost == null) executeEvent = true;
            if (!ReferenceEquals(_selectedHost, host)) executeEvent = true;

            _selectedHost = host;
            if (executeEvent) if (SelectedIndexChanged != null) SelectedIndexChanged(this, new EventArgs());
            if (_view == View.Preview) this.drawPreviewHosts();
        }
        /// <summary>
        /// Keeps three things in step: the old host's Selected flag is cleared, the new host's flag
        /// is set, and _selectedIndex becomes the item's position in _items, or -1 when nothing is
        /// selected. The event is raised after these updates, so handlers read the new index.
        /// </summary>
        private void setSelectedHostFromProperty(ListViewItemHost host)
        {
            bool executeEvent = false;
            if (_selectedHost == null) executeEvent = true;
            if (!ReferenceEquals(_selectedHost, host)) executeEvent = true;

            if (_selectedHost != null) _selectedHost.Selected = false;
            _selectedHost = host;
            if (_selectedHost != null)
            {
                _selectedHost.Selected = true;
                _selectedIndex = _items.IndexOf(_selectedHost.Item);
            }
            else
            {
                _selectedIndex = -1;
            }
            if (executeEvent) if (SelectedIndexChanged != null) SelectedIndexChanged(this, new EventArgs());
            if ( _view == View.Preview ) this.drawPreviewHosts();
        }
        #endregion Selection

        #region Internal Use
        /// <summary>
        /// _hoverHost is stored before the event is raised, so handlers that read it see the new
        /// host. host must not be null, because its Item is passed to the handler.
        /// </summary>
        private void invokeItemHover(ListViewItemHost host)
        {
            _hoverHost = host;
            if (ItemHover != null) ItemHover(this, new ItemEventArgs(host.Item));
        }
        #endregion 

        #region Utilities
        /// <summary>
        /// Formats the text before use in Items.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private string getValueString(object value, int index)
        {
            if (index < 0) return "";
            if (index >= _columns.Count) return "";
            String val = "";
            if (value == null) return "";
            ColumnHeader c = _columns[index];
            if (c != null)
            {
                switch (c.Format)
                {
                    // Check columns produce no text.
                    case ColumnFormat.Check:
                        val = "";
                        break;
                    case ColumnFormat.None:
                        val = value.ToString();
                        break;
                    case ColumnFormat.Password:
                        val = "12345";
                        break;
                    case ColumnFormat.Bar:
                    case ColumnFormat.Custom:
                    case ColumnFormat.Currency:
                    case ColumnFormat.Exponential:
                    case ColumnFormat.FixedPoint:
                    case ColumnFormat.General:
                    case ColumnFormat.Number:
                    case ColumnFormat.Percent:
                    case ColumnFormat.RoundTrip:
                    case ColumnFormat.HexaDecimal:
                        try
                        {
                            // The value is converted to a double, so any numeric type is accepted.
                            // A value that cannot be converted throws, and the catch below leaves
                            // the text empty.
                            Double dValue = Convert.ToDouble(value, _ci);
                            switch (c.Format)
                            {
                                // Bar shares Custom's path and uses the column's CustomFormat.
                                // Example: a CustomFormat of "0.00" turns 3.14159 into "3.14".
                                case ColumnFormat.Bar:
                                case ColumnFormat.Custom:
                                    val = dValue.ToString(c.CustomFormat,_ci);
                                    break;
                                case ColumnFormat.Currency:
                                    val = dValue.ToString("C",_ci);
                                    break;
                                case ColumnFormat.Exponential:
                                    val = dValue.ToString("E",_ci);
                                    break;
                                case ColumnFormat.FixedPoint:
                                    val = dValue.ToString("F",_ci);
                                    break;
                                case ColumnFormat.General:
                                    val = dValue.ToString("G",_ci);
                                    break;
                                case ColumnFormat.HexaDecimal:
                                    // The "X" specifier is for integral types only, so the value
                                    // is truncated to a long before formatting.
                                    val = ((long)dValue).ToString("X",_ci);
                                    break;
                                case ColumnFormat.Number:
                                    val = dValue.ToString("N",_ci);
                                    break;
                                case ColumnFormat.Percent:
                                    val = dValue.ToString("P",_ci);
                                    break;
                                case ColumnFormat.RoundTrip:
                                    val = dValue.ToString("R",_ci);
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    case ColumnFormat.DecimalNumber:
                        try
                        {
                            // This is an unboxing cast, so only a boxed int gets through; a long,
                            // a short or a numeric string throws and leaves the text empty.
                            // Example: a boxed 42 gives "42".
                            int iValue = (int)value;
                            val = iValue.ToString("D",_ci);
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    default:
                        try
                        {
                            // Every format not handled above ends up here, so the value must be a
                            // boxed DateTime; any other type throws and the text stays empty. A
                            // format that the inner switch does not list also leaves the text
                            // empty.
                            DateTime dtValue = (DateTime)value;
                            switch (c.Format)
                            {
                                case ColumnFormat.CustomDateTime:
                                    val = dtValue.ToString(c.CustomFormat,_ci);
                                    break;
                                case ColumnFormat.ShortDate:
                                    val = dtValue.ToString("d",_ci);
                                    break;
                                case ColumnFormat.LongDate:
                                    val = dtValue.ToString( "D" ,_ci);
                                    break;
                                case ColumnFormat.FullDateShortTime:
                                    val = dtValue.ToString("f",_ci);
                                    break;
                                case ColumnFormat.FullDateLongTime:
                                    val = dtValue.ToString("F",_ci);
                                    break;
                                case ColumnFormat.GeneralDateShortTime:
                                    val = dtValue.ToString("g",_ci);
                                    break;
                                case ColumnFormat.GeneralDateLongTime:
                                    val = dtValue.ToString("G",_ci);
                                    break;
                                case ColumnFormat.RoundTripDateTime:
                                    val = dtValue.ToString("O",_ci);
                                    break;
                                case ColumnFormat.RFC1123:
                                    val = dtValue.ToString("R",_ci);
                                    break;
                                case ColumnFormat.SortableDateTime:
                                    val = dtValue.ToString("s",_ci);
                                    break;
                                case ColumnFormat.ShortTime:
                                    val = dtValue.ToString("t",_ci);
                                    break;
                                case ColumnFormat.LongTime:
                                    val = dtValue.ToString("T",_ci);
                                    break;
                                case ColumnFormat.UniversalSortableDateTime:
                                    val = dtValue.ToString("u",_ci);
                                    break;
                                case ColumnFormat.UniversalFullDateTime:
                                    val = dtValue.ToString("U",_ci);
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                        break;
                }
            }
            return val;
        }
        private void showTextBoxEditor(ListViewItemHost aHost)
        {
            // Editing needs a host, at least one column and a visible first column.
            // BeforeLabelEdit handlers can then veto the edit through Cancel before any editor
            // state changes.
            if (aHost == null) return;
            if (_columns.Count == 0) return;
            if (!_columns[0].Visible) return;
            ItemEventArgs ev = new ItemEventArgs(aHost.Item);
            if (BeforeLabelEdit != null) BeforeLabelEdit(this, ev);
            if (ev.Cancel) return;
            // _currentEditedHost records which host the open editor belongs to.
            _currentEditedHost = aHost;
            if (_allowMultiline)
            {
                _txtEditor.Multiline = true;
                _txtEditor.ScrollBars = ScrollBars.Both;
            }
            else
            {
                _txtEditor.Multiline = false;
                _txtEditor.ScrollBars = ScrollBars.None;
            }
            // The shared _txtEditor is placed over the host's text rectangle and filled with the
            // item text. Selecting all of it and taking focus means the first keystroke replaces
            // the whole text.
            Rectangle rect = aHost.getTextRectangle();
            _txtEditor.Location = rect.Location;
            _txtEditor.Size = rect.Size;
            _txtEditor.Text = aHost.Item.Text;
            _txtEditor.Visible = true;
            _txtEditor.SelectAll();
            _txtEditor.Focus();
        }
        /// <summary>
        /// Gets a Rectangle based on the Circle computation.
        /// </summary>
        /// <param name="cPoint"></param>
        /// <param name="initSize">Minimum size of the Width and Height of Rectangle</param>
        /// <param name="degree">Used to check sinus computation as Width and Height</param>
        /// <param name="_maxIncrementWidth">Factoring of Width</param>
        /// <param name="_maxIncrementHeight">Factoring of Height</param>
        /// <returns></returns>
        private Rectangle getRectangle(PointF cPoint, SizeF initSize, int degree, int _maxIncrementWidth, int _maxIncrementHeight)
        {
            // Grows initSize by sin(degree) times the maximum increments, each damped by sin 75°,
            // so 90° gives the largest box and 30° half of the extra. Example: initSize 80 by 60,
            // a width increment of 300 and degree 30 give a width of 80 + 0.5 × 300 × 0.966 ≈ 224.
            // The box is centred horizontally on cPoint and ends at it, so cPoint marks its bottom
            // centre.
            SizeF req = new SizeF(0, 0);
            Rectangle result = new Rectangle(0, 0, 0, 0);
            req.Width = (float)(initSize.Width + (float)((Math.Sin((degree * Math.PI) / 180)) * (_maxIncrementWidth * (Math.Sin(75 * Math.PI / 180)))));
            req.Height = (float)(initSize.Height + (float)((Math.Sin((degree) * Math.PI / 180)) * (_maxIncrementHeight * (Math.Sin(75 * Math.PI / 180)))));
            result.X = (int)(cPoint.X - (req.Width / 2));
            result.Y = (int)(cPoint.Y - req.Height);
            result.Width = (int)req.Width;
            result.Height = (int)req.Height;
            return result;
        }
        private void drawPreviewHosts()
        {
            // The previous bitmap is disposed and dropped before any early return, so with no
            // items nothing is drawn behind the preview.
            if (_slideBgImage != null) { _slideBgImage.Dispose(); _slideBgImage = null; }
            // With no items the method stops here, leaving _slideBgImage null.
            if (_itemHosts.Count == 0) return;
            // The bitmap covers the control's width and its height less the column control, and is
            // cleared to black before anything is drawn.
            _slideBgImage = new Bitmap(this.Width, this.Height - _columnControl.Height);
            Graphics g = Graphics.FromImage(_slideBgImage);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            g.Clear(Color.Black);
            // The selected host, or the first visible host when none is selected, is the centre.
            // Up to two neighbours on each side come from getNextVisibleHost and
            // getPrevVisibleHost, so they follow the group order and skip collapsed groups; a
            // neighbour that does not exist stays null and is not drawn.
            ListViewItemHost _selectedItemHost = null, _rightItemHost = null, _right2ItemHost = null, _leftItemHost = null, _left2ItemHost = null;
            // Get Current Selected Host
            if (_selectedHost != null) _selectedItemHost = _selectedHost; else _selectedItemHost = getFirstVisibleHost();
            if (_selectedItemHost == null) return;
            // Get four host based on the selected host
            _rightItemHost = getNextVisibleHost(_selectedItemHost);
            if (_rightItemHost != null) _right2ItemHost = getNextVisibleHost(_rightItemHost);
            _leftItemHost = getPrevVisibleHost(_selectedItemHost);
            if (_leftItemHost != null) _left2ItemHost = getPrevVisibleHost(_leftItemHost);
            // Always use the following coordinates for Slide preview view
            float r = this.Width / 2;
            float c = (this.Height - _columnControl.Height) * 3 / 4;
            PointF cPoint = new PointF(this.Width / 2, this.Height * 2 / 3);

            // This initial size will be factored further
            SizeF initSize = new Size(80, 60);
            Rectangle _tempRect;
            _tempRect = new Rectangle();

            // Loop in 30 degree steps
            for (int i = 30; i <= 90; i += 30)
            {
                // The angle i takes the values 30, 60 and 90: 30 draws the outer pair, 60 the
                // inner pair and 90 the selected host. Each pass paints over the one before, so
                // the centre item ends up on top.
                if (i < 90)
                {
                    PointF _rightPoint = new PointF(0, 0), _leftPoint = new PointF(0, 0);
                    ListViewItemHost _tempItemHost = null;
                    ListViewItemHost _tempItemHost1 = null;
                    if (i == 30)
                    {
                        _tempItemHost = _right2ItemHost;
                        _tempItemHost1 = _left2ItemHost;
                    }
                    else
                    {
                        _tempItemHost = _rightItemHost;
                        _tempItemHost1 = _leftItemHost;
                    }
                    if (_tempItemHost != null)
                    {
                        // Right-hand items sit on an ellipse around cPoint at angle i, with a
                        // horizontal radius of Width/3 and a vertical radius of Height/3 flattened
                        // by cos 75°. Example: a Width of 600 at 30° gives X = 300 + 0.866 × 200 ≈
                        // 473, and the left item at 150° mirrors it at about 127.
                        _rightPoint.X = (float)(cPoint.X + (Math.Cos((i) * Math.PI / 180) * (this.Width / 3)));
                        _rightPoint.Y = (float)(cPoint.Y + ((Math.Sin((i) * Math.PI / 180) * (this.Height / 3))) * (Math.Cos(75 * Math.PI / 180)));
                        // The same angle sets the box size, so items at 30° come out smaller than
                        // those at 60°.
                        _tempRect = getRectangle(_rightPoint, initSize, i, (int)r, (int)c);
                        _tempItemHost.drawPreviewImage(g, _tempRect, i);
                    }
                    if (_tempItemHost1 != null)
                    {
                        _leftPoint.X = (float)(cPoint.X + (Math.Cos((180 - i) * Math.PI / 180) * (this.Width / 3)));
                        _leftPoint.Y = (float)(cPoint.Y + ((Math.Sin((180 - i) * Math.PI / 180) * (this.Height / 3))) * (Math.Cos(75 * Math.PI / 180)));
                        _tempRect = getRectangle(_leftPoint, initSize, i, (int)r, (int)c);
                        _tempItemHost1.drawPreviewImage(g, _tempRect, i);
                    }
                }
                else
                {
                    PointF _selectedPoint = new PointF(0, 0);
                    // At 90° the cosine is 0, so the selected item is centred on cPoint's X, gets
                    // the largest box and is drawn with true as the extra argument.
                    _selectedPoint.X = (float)(cPoint.X + (Math.Cos((i) * Math.PI / 180) * (this.Width / 3)));
                    _selectedPoint.Y = (float)(cPoint.Y + ((Math.Sin((i) * Math.PI / 180) * (this.Height / 3))) * (Math.Cos(75 * Math.PI / 180)));
                    _tempRect = getRectangle(_selectedPoint, initSize, i, (int)r, (int)c);
                    _selectedItemHost.drawPreviewImage(g, _tempRect, i, true);
                }
            }
            g.Dispose();
        }
        #endregion Utilities

        #region PropertyChangeAccess

        internal void _groupTextAlignChanged(ListViewGroup group)
        {
            // Alignment is only used when drawing, so a repaint is enough, and only while groups
            // are shown.
            if (this._showGroups) this.Invalidate();
        }
        internal void _groupTextChanged(ListViewGroup group)
        {
            if (!_showGroups) return;
            // Only when _columnRef is not negative are the group hosts re-sorted with
            // groupHostComparer and restacked in their new order, using the same start offsets and
            // 5 pixel gaps as relocateAll. Only the group hosts' X or Y is assigned here; relocate
            // is not called. The repaint runs whenever groups are shown.
            if (_columnRef > -1)
            {
                _groupHosts.Sort(new Comparison<ListViewGroupHost>(groupHostComparer));
                if (_view == View.Preview)
                {
                    if (_slideLocation == SlideLocation.Bottom || _slideLocation == SlideLocation.Top)
                    {
                        int X = this._clientArea.X;
                        if (_slider.Visible) X -= (int)_slider.Value;
                        foreach (ListViewGroupHost iHr in _groupHosts)
                        {
                            ListViewGroupHost groupHost = (ListViewGroupHost)(iHr);
                            groupHost.X = X;
                            if (groupHost.IsVisible) X = groupHost.Right + 5;
                        }
                    }
                    else
                    {
                        int Y = this._clientArea.Y;
                        if (_slider.Visible) Y -= (int)_slider.Value;
                        foreach (ListViewGroupHost iHr in _groupHosts)
                        {
                            ListViewGroupHost groupHost = (ListViewGroupHost)(iHr);
                            groupHost.Y = Y;
                            if (groupHost.IsVisible) Y = groupHost.Bottom + 5;
                        }
                    }
                }
                else
                {
                    int Y = this._clientArea.Y;
                    // As in relocateAll, Y starts at the client area top less the scroll value,
                    // and below the frozen rows when they are docked at top in Details view.
                    if (this._vScroll.Visible) Y -= this._vScroll.Value;
                    if (_view == View.Details && _frozenRowsDock == RowsDock.Top) Y += _frozenArea.Height;
                    foreach (ListViewGroupHost iHr in _groupHosts)
                    {
                        ListViewGroupHost groupHost = (ListViewGroupHost)(iHr);
                        groupHost.Y = Y;
                        if (groupHost.IsVisible) Y = groupHost.Bottom + 5;
                    }
                }
            }
            this.Invalidate();
        }
        /// <summary>
        /// measureAll runs before relocateAll because relocateAll places hosts from their Bottom
        /// and Right edges. The repaint is skipped while _internalThread is set, for example during
        /// a group check update.
        /// </summary>
        [Description("Routines to change the appearance of a ListViewGroup when collapsed or expanded.")]
        internal void _groupCollapseChanged(ListViewGroup group)
        {
            if (!_showGroups) return;
            this.measureAll();
            this.relocateAll();
            if (!_internalThread) this.Invalidate();
        }
        [Description("Routines to change the check state of a ListViewGroup when Checked property of ListViewGroup has been changed.")]
        internal void _groupCheckedChanged(ListViewGroup group)
        {
            // _internalThread is held for the whole update, so a nested call returns at once; it
            // is cleared again on both exit paths. The group is looked up by reference in
            // _groupHosts, and a group not found there changes nothing.
            if (_internalThread) return;
            _internalThread = true;
            int i = -1;
            foreach (ListViewGroupHost iHr in _groupHosts)
            {
                if (ReferenceEquals(iHr.Group, group))
                {
                    i = _groupHosts.IndexOf(iHr);
                    break;
                }
            }
            if (i == -1)
            {
                _internalThread = false;
                return;
            }
            // Only items whose Checked state differs from the group are touched. Example: checking
            // a group of five items, two of them already checked, sets and adds only the other
            // three.
            foreach (ListViewItemHost ihHr in _groupHosts[i].ItemHosts)
            {
                ListViewItemHost host = (ListViewItemHost)(ihHr);
                if (host.Item.Checked != group.Checked)
                {
                    host.Item.setChecked(group.Checked);
                    if (group.Checked)
                    {
                        // Items are added to the lists when checking. When unchecking, the
                        // group's list is cleared below and _checkedItems is pruned here.
                        group.CheckedItems.Add(host.Item);
                        this._checkedItems.Add(host.Item);
                    }
                    else this._checkedItems.Remove(host.Item);
                }
            }
            if (!group.Checked) group.CheckedItems.Clear();
            // The group's check state is forced to fully checked or unchecked, and
            // changeColumnCheckState runs after the repaint request.
            group._checkState = (group.Checked) ? CheckState.Checked : CheckState.Unchecked;
            this.Invalidate();
            changeColumnCheckState();
            _internalThread = false;
        }
        internal void invokeItemBeforeCheck(ItemEventArgs e)
        {
            // Passes the caller's own args to the handlers, so whatever a handler sets on e, such
            // as Cancel, is visible to the caller afterwards.
            if (ItemBeforeCheck != null) ItemBeforeCheck(this, e);
        }
        /// <summary>
        /// Used to support item text changes.
        /// </summary>
        /// <param name="item"></param>
        internal void _itemTextChanged(ListViewItem item)
        {
            // Nothing happens without columns. An auto-sized first column is re-laid out from the
            // horizontal scroll offset, passed as a negative value, or 0 when the bar is hidden.
            if (_columns.Count == 0) return;
            if (_columns[0].SizeType == ColumnSizeType.Auto) _columnControl.relocateHosts(this._hScroll.Visible ? -this._hScroll.Value : 0);
            
            // Additional code to support filter intuitively.
            ListViewItemHost _tempHost = null;
            // The filter word list is rebuilt from the text of every host, hidden ones included,
            // keeping each distinct text once in list order. The changed item's host is found in
            // the same pass, and an item with no host returns before the filter is reloaded.
            List<Object> newFilterWords = new List<Object>();
            foreach (ListViewItemHost iHr in _itemHosts)
            {
                if (ReferenceEquals(iHr.Item , item)) _tempHost = iHr;
                if (!newFilterWords.Contains(iHr.Item.Text)) newFilterWords.Add(iHr.Item.Text); // only add unique text
            }
            if (_tempHost == null) return;
            _columnControl.reloadFilter(0, newFilterWords);
            // The host's visibility is checked again against the current filter. Sorting,
            // measuring (Details and List only) and relocation then run in that order, so
            // positions reflect both the new order and the new sizes.
            _tempHost.Visible = this.filterItem(item);
            this.sortAll();
            if  (_view == View.Details || _view == View.List) measureAll();
            relocateAll();
            this.Invalidate();
        }
        internal void _itemFontChanged(ListViewItem item)
        {
            if (_columns.Count == 0) return;
            // Same steps as a text change but without the filter: the column is re-laid out, and a
            // hosted item then triggers measuring in Details or List, relocation and a repaint.
            if (_columns[0].SizeType == ColumnSizeType.Auto) _columnControl.relocateHosts(this._hScroll.Visible ? -this._hScroll.Value : 0);
            ListViewItemHost _tempHost = null;
            foreach (ListViewItemHost iHr in _itemHosts)
            {
                if (ReferenceEquals(iHr.Item , item))
                {
                    _tempHost = iHr;
                }
            }
            if (_tempHost == null) return;
            if (_view == View.Details || _view == View.List) measureAll();
            relocateAll();
            this.Invalidate();
        }
        internal void _itemBackColorChanged(ListViewItem item)
        {
            // Only the first host matching the item is checked; a hidden host or an item with no
            // host needs no repaint.
            foreach (ListViewItemHost iHr in _itemHosts)
            {
                if (ReferenceEquals(iHr.Item , item))
                {
                    if (iHr.IsVisible) this.Invalidate();
                    return;
                }
            }
        }
        internal void _itemColorChanged(ListViewItem item)
        {
            foreach (ListViewItemHost iHr in _itemHosts)
            {
                if (ReferenceEquals(iHr.Item, item))
                {
                    if (iHr.IsVisible) this.Invalidate();
                    return;
                }
            }
        }
        internal void _itemSmallImageChanged(ListViewItem item)
        {
            // Only Details and List react to this change; the other views skip the repaint.
            if (_view == View.Details || _view == View.List)
            {
                foreach (ListViewItemHost iHr in _itemHosts)
                {
                    if (ReferenceEquals(iHr.Item , item))
                    {
                        if (iHr.IsVisible) this.Invalidate();
                        return;
                    }
                }
            }
        }
        internal void _itemTileImageChanged(ListViewItem item)
        {
            // Only Tile and Icon react to this change.
            if (_view == View.Tile || _view == View.Icon)
            {
                foreach (ListViewItemHost iHr in _itemHosts)
                {
                    if (ReferenceEquals(iHr.Item , item))
                    {
                        if (iHr.IsVisible) this.Invalidate();
                        return;
                    }
                }
            }
        }
        internal void _itemThumbnailImageChanged(ListViewItem item)
        {
            // Only Thumbnail reacts to this change.
            if (_view == View.Thumbnail )
            {
                foreach (ListViewItemHost iHr in _itemHosts)
                {
                    if (ReferenceEquals(iHr.Item , item))
                    {
                        if (iHr.IsVisible) this.Invalidate();
                        return;
                    }
                }
            }
        }
        internal void _itemPreviewImageChanged(ListViewItem item)
        {
            // Only Preview reacts, and only with a repaint; _slideBgImage is not rebuilt here.
            if (_view == View.Preview)
            {
                foreach (ListViewItemHost iHr in _itemHosts)
                {
                    if (ReferenceEquals(iHr.Item , item ))
                    {
                        if (iHr.IsVisible) this.Invalidate();
                        return;
                    }
                }
            }
        }
        #endregion
        #endregion Private Methods

    }
}
