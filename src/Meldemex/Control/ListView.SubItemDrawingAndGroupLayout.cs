/*
 * Paints one cell of a list row (hover or selection background, check glyph, small icon, text,
 * progress bar or masked dots) and tracks whether the pointer is over that cell, returning true
 * only when the hover state flips. The group host keeps its item hosts in one ordered list and
 * turns the owner's current view into a size and then into positions. measureSize must run before
 * relocate, because relocate reads the header height that measureSize sets and the item Bounds
 * that each item's measureSize refreshes. Sorting, filtering and removal change that list or its
 * Visible flags, so a new measure and relocate is needed afterwards. The X and Y setters shift
 * every contained item by the same offset and rebuild the header's drop-down and check rectangles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Meldemex.Renderer;

namespace Meldemex.Control
{
    public partial class ListView
    {
        #region ListViewItemHost Class

        private partial class ListViewItemHost
        {
            #region ListViewSubItemHost Class

            private partial class ListViewSubItemHost
            {
                /// <summary>
                /// Maps the sub-item to its column, clips it against the owner's client area, then
                /// paints the background, then either a check glyph or the icon, bar and text.
                /// Without a background request only the foreground is painted, so the caller has
                /// to clear the cell beforehand.
                /// </summary>
                [Description("Draw ListViewSubItem object on specified graphics object, and optionally draw its background.")]
                public void draw(Graphics g, Boolean drawBackground, Boolean selected)
                {
                    String display = getSubItemString();
                    // Column 0 belongs to the item itself, so sub-items are shifted by one; a
                    // sub-item that is not in the SubItems collection gives IndexOf of -1 and so
                    // lands on column 0.
                    Int32 index = _owner._item.SubItems.IndexOf(_subItem) + 1;
                    ColumnHeader column = this._owner._owner._columns[index];

                    if (column == null)
                        return;

                    if (!column.Visible)
                        return;

                    // The horizontal extent comes from the column header, which follows column
                    // scrolling and resizing, while the vertical extent comes from this host's
                    // displayed row and the row height.
                    Rectangle rect = this._owner._owner._columnControl.ColumnRectangle(column);
                    rect.Y = _displayedRect.Y;
                    rect.Height = _owner._size.Height;

                    // A cell that starts past the right or bottom edge of the client area cannot
                    // show, so nothing is painted.
                    if (rect.X > _owner._owner._clientArea.Right ||
                        rect.Y > _owner._owner._clientArea.Bottom)
                        return;

                    // Likewise a cell that ends before the left or top edge is fully scrolled out
                    // of view.
                    if (rect.Right < _owner._owner._clientArea.X ||
                        rect.Bottom < _owner._owner._clientArea.Y)
                        return;

                    if (drawBackground)
                    {
                        // Hover and selection share one gradient rounded rectangle; the pen and
                        // blend chosen below decide which of the four looks it gets.
                        if (_onHover || selected)
                        {
                            // The highlight uses the host's displayed rectangle, not the column
                            // rectangle, so it covers the area this host was laid out to occupy.
                            Rectangle fillRect = _displayedRect;
                            fillRect.Height = _owner._size.Height;

                            LinearGradientBrush linBrush =
                                new LinearGradientBrush(fillRect, Color.Black, Color.White, LinearGradientMode.Vertical);
                            // A 2-pixel radius on all four corners.
                            GraphicsPath path = Meldemex.Renderer.Drawing.roundedRectangle(fillRect, 2, 2, 2, 2);
                            Pen borderPen = null;

                            // Order of precedence: selected and hovered, then selected with the
                            // list focused, then selected without focus, then hovered only.
                            if (selected)
                            {
                                if (_onHover)
                                {
                                    borderPen = Meldemex.Renderer.ListItem.SelectedHLiteBorderPen();
                                    linBrush.InterpolationColors = Meldemex.Renderer.ListItem.SelectedHLiteBlend();
                                }
                                else
                                {
                                    if (_owner._owner.Focused)
                                    {
                                        borderPen = Meldemex.Renderer.ListItem.SelectedBorderPen();
                                        linBrush.InterpolationColors = Meldemex.Renderer.ListItem.SelectedBlend();
                                    }
                                    else
                                    {
                                        borderPen = Meldemex.Renderer.ListItem.SelectedBlurBorderPen();
                                        linBrush.InterpolationColors = Meldemex.Renderer.ListItem.SelectedBlurBlend();
                                    }
                                }
                            }
                            else
                            {
                                borderPen = Meldemex.Renderer.ListItem.HLitedBorderPen();
                                linBrush.InterpolationColors = Meldemex.Renderer.ListItem.HLitedBlend();
                            }

                            g.FillPath(linBrush, path);
                            g.DrawPath(borderPen, path);

                            // The pen, path and brush are created for this paint only and are
                            // released right after use.
                            borderPen.Dispose();
                            path.Dispose();
                            linBrush.Dispose();
                        }
                        else
                        {
                            //if use main list items style
                            if (_owner._item.UseItemStyleForSubItems)
                                g.FillRectangle(new SolidBrush(_owner._item.BackColor), rect);
                            else
                                g.FillRectangle(new SolidBrush(_subItem.BackColor), rect);
                        }
                    }

                    // Check columns draw no text. The cast below unboxes the sub-item Value, so it
                    // throws if that Value is not a Boolean.
                    if (column.Format == ColumnFormat.Check)
                    {
                        Rectangle rec = new Rectangle(0, 0, 14, 14);
                        Rectangle fillRect = _displayedRect;
                        Boolean ch = (Boolean)this._subItem.Value;
                        fillRect.Height = _owner._size.Height;
                        // Centres the 14-pixel box vertically; for a 20-pixel row Y becomes row
                        // top plus 3.
                        rec.Y = fillRect.Y + (fillRect.Height - 14) / 2;

                        switch (column.ColumnAlign)
                        {
                            // Example: a 100-pixel cell starting at X=40 puts the box at 40 + (100
                            // - 14) / 2 = 83.
                            case HorizontalAlignment.Center: rec.X = fillRect.X + (fillRect.Width - 14) / 2; break;
                            case HorizontalAlignment.Left: rec.X = fillRect.X + 3; break;
                            case HorizontalAlignment.Right: rec.X = fillRect.Right - 4; break;
                        }

                        // Only a checked value is painted; an unchecked value leaves the cell
                        // empty apart from its background.
                        if (ch)
                        {
                            Meldemex.Renderer.CheckBox.drawCheck(g, rec, CheckState.Checked, 14, _owner._owner.Enabled);
                        }
                    }
                    else
                    {
                        // A disabled list paints every cell gray whatever the item or sub-item
                        // colour is.
                        Color color = _owner._owner.Enabled ?
                            _owner._item.UseItemStyleForSubItems ? _owner._item.Color : _subItem.Color
                            : Color.Gray;

                        Font font = _owner._item.UseItemStyleForSubItems ? _owner._item.Font : _subItem.Font;
                        StringFormat s = new StringFormat();
                        // The first column always draws as plain text, so Bar or Password formats
                        // on it are ignored.
                        ColumnFormat columnFormat = index == 0 ? ColumnFormat.None : column.Format;

                        Rectangle fillRect = _displayedRect;
                        fillRect.Height = _owner._size.Height;

                        // Only the first column carries the item's small image. It gets a 20-pixel
                        // strip with the image fitted to 16 pixels, and the text area then starts
                        // after that strip.
                        if (index == 0 && _owner._item.SmallImage != null)
                        {
                            Rectangle iconRect = new Rectangle(fillRect.Location, new Size(20, fillRect.Height));
                            iconRect = Meldemex.Renderer.Drawing.getImageRectangle(_owner._item.SmallImage, iconRect, 16);

                            if (_owner._owner.Enabled)
                                g.DrawImage(_owner._item.SmallImage, iconRect);
                            else
                                Meldemex.Renderer.Drawing.grayScaledImage(_owner._item.SmallImage, iconRect, g);

                            fillRect.X += 20;
                            fillRect.Width -= 20;
                        }

                        // Leaves 3 pixels of padding on each side. Example: a cell at X=100, width
                        // 120 with an icon becomes X=120, width 100, then X=123, width 94.
                        fillRect.X += 3;
                        fillRect.Width -= 6;


                        // Text that does not fit is cut with an ellipsis and centred vertically in
                        // the row.
                        s.Trimming = StringTrimming.EllipsisCharacter;
                        s.LineAlignment = StringAlignment.Center;

                        switch (column.ColumnAlign)
                        {
                            case HorizontalAlignment.Center: s.Alignment = StringAlignment.Center; break;
                            case HorizontalAlignment.Left: s.Alignment = StringAlignment.Near; break;
                            case HorizontalAlignment.Right: s.Alignment = StringAlignment.Far; break;
                        }

                        s.FormatFlags |= StringFormatFlags.NoWrap;

                        // LineLimit shows only whole lines, so when multiline is off a partly
                        // fitting second line is not drawn.
                        if (!_owner._owner._allowMultiline)
                            s.FormatFlags |= StringFormatFlags.LineLimit;

                        // The bar is inset 2 pixels top and bottom and painted before the text, so
                        // any value printed on it lies on top.
                        if (columnFormat == ColumnFormat.Bar)
                            this._owner.drawBar(g, new Rectangle(fillRect.X,
                                fillRect.Y + 2, fillRect.Width, fillRect.Height - 4), _subItem, column);

                        if (columnFormat == ColumnFormat.Password)
                        {
                            // Password cells get the column rectangle rather than the padded text
                            // rectangle, so the dots line up with the column edges.
                            this.drawPassword(g, rect, s);
                        }
                        else
                        {
                            // A bar column prints its value only when the sub-item asks for it
                            // through PrintValueOnBar.
                            if (columnFormat != ColumnFormat.Bar || this._subItem.PrintValueOnBar)
                                g.DrawString(display, font, new SolidBrush(color), fillRect, s);
                        }

                        s.Dispose();
                    }
                }

                /// <summary>
                /// Draws with the requested background handling as an unselected cell.
                /// </summary>
                public void draw(Graphics g, Boolean drawBackground)
                {
                    this.draw(g, drawBackground, false);
                }

                /// <summary>
                /// Draws the foreground only, unselected and without a background.
                /// </summary>
                public void draw(Graphics g)
                {
                    this.draw(g, false, false);
                }

                /// <summary>
                /// Unlike the full draw, this overload does no visibility or clipping checks and
                /// paints no background or icon; the caller supplies the rectangle and format, for
                /// instance when drawing a cell outside the normal row layout.
                /// </summary>
                [Description("Draw ListViewSubItem object on specified graphics object, bounding rectangle, and format.")]
                public void draw(Graphics g, Rectangle rect, StringFormat format)
                {
                    String display = getSubItemString();
                    Int32 index = _owner._item.SubItems.IndexOf(_subItem) + 1;
                    ColumnHeader column = this._owner._owner._columns[index];

                    if (column == null)
                        return;

                    Color color = _owner._owner.Enabled ?
                        _owner._item.UseItemStyleForSubItems ? _owner._item.Color : _subItem.Color
                        : Color.Gray;
                    Font font = _owner._item.UseItemStyleForSubItems ? _owner._item.Font : _subItem.Font;
                    ColumnFormat columnFormat = index == 0 ? ColumnFormat.None : column.Format;

                    // The bar is narrowed by 5 pixels on the right but uses the full height of the
                    // supplied rectangle.
                    if (columnFormat == ColumnFormat.Bar)
                        this._owner.drawBar(g, new Rectangle(rect.X,
                            rect.Y, rect.Width - 5, rect.Height), _subItem, column);

                    if (columnFormat == ColumnFormat.Password)
                    {
                        this.drawPassword(g, rect, format);
                    }
                    else
                    {
                        if (columnFormat != ColumnFormat.Bar || this._subItem.PrintValueOnBar)
                            g.DrawString(display, font, new SolidBrush(color), rect, format);
                    }
                }

                /// <summary>
                /// Masks a value with a row of filled black dots, never showing the real text. Each
                /// dot is half the font height wide with a 3-pixel gap, and at most 5 dots are
                /// drawn.
                /// </summary>
                private void drawPassword(Graphics g, Rectangle rect, StringFormat sf)
                {
                    Int32 iWidth = 0;
                    List<Rectangle> ellipses = new List<Rectangle>();

                    Int32 index = 0;
                    Font font = _owner._item.UseItemStyleForSubItems ? _owner._item.Font : _subItem.Font;

                    // Adds dots until their running width reaches the rectangle width or the cap
                    // of 5. Example: font height 16 gives 8-pixel dots with an 11-pixel step; a
                    // 30-pixel rectangle gets 3 dots with iWidth 33, and a wide one stops at 5
                    // dots with iWidth 55.
                    while (iWidth < rect.Width && index < 5)
                    {
                        ellipses.Add(new Rectangle(0, 0, font.Height / 2, font.Height / 2));
                        iWidth += font.Height / 2 + 3;
                        index++;
                    }

                    // Centres the dot row vertically in the rectangle.
                    Int32 drawY = rect.Y + (rect.Height - font.Height / 2) / 2;
                    Int32 drawX = rect.X + 3;

                    if (sf.Alignment == StringAlignment.Near)
                        drawX = rect.X + 1;

                    switch (sf.Alignment)
                    {
                        case StringAlignment.Near: drawX = rect.X + 1; break;
                        // iWidth includes the trailing 3-pixel gap, so right-aligned dots end 3
                        // pixels short of the right edge.
                        case StringAlignment.Far: drawX = rect.Right - iWidth; break;
                        case StringAlignment.Center: drawX = rect.X + (rect.Width - iWidth) / 2; break;
                    }

                    index = 0;
                    // Each dot is placed one step to the right of the previous one, starting at
                    // drawX.
                    while (index < ellipses.Count)
                    {
                        Rectangle rc = ellipses[index];
                        rc.X = drawX;
                        rc.Y = drawY;
                        drawX += font.Height / 2 + 3;

                        g.FillEllipse(Brushes.Black, rc);
                        index++;
                    }
                }

                /// <summary>
                /// Returns true only when the hover state changes, so the caller can repaint just
                /// on entering or leaving instead of on every mouse move.
                /// </summary>
                [Description("Test whether the mouse pointer moves over the host.")]
                public Boolean mouseMove(MouseEventArgs e)
                {
                    // A host that is not displayed never becomes hovered and keeps its current
                    // flag.
                    if (!_isDisplayed)
                        return false;

                    Rectangle rect = _displayedRect;
                    rect.Height = _owner._size.Height;

                    // The strict comparisons exclude points on the client area's left and top
                    // edges, so the pointer over the column header or the left border does not
                    // count as hovering a cell.
                    if (rect.Contains(e.Location) && e.X > _owner._owner._clientArea.X && e.Y > _owner._owner._clientArea.Y)
                    {
                        if (!_onHover)
                        {
                            _onHover = true;
                            return true;
                        }
                    }
                    else
                    {
                        if (_onHover)
                        {
                            _onHover = false;
                            return true;
                        }
                    }

                    return false;
                }

                /// <summary>
                /// Clears hover when the pointer leaves the control; true means a repaint is
                /// needed.
                /// </summary>
                public Boolean mouseLeave()
                {
                    if (_onHover)
                    {
                        _onHover = false;
                        return true;
                    }
                    else
                        return false;
                }
            }
            #endregion
        }
        #endregion

        #region ListViewGroupHost Class

        [Description("Class to host a ListViewGroup object and handles all of its operations.")]
        private partial class ListViewGroupHost
        {
            /// <summary>
            /// The group model this host lays out; its IsCollapsed flag and check state are read
            /// and written here.
            /// </summary>
            private ListViewGroup _group;
            private ListView _owner;
            /// <summary>
            /// Item hosts in display order; sortItems reorders this list, and both layout passes
            /// walk it in that order.
            /// </summary>
            private List<ListView.ListViewItemHost> _itemHosts = new List<ListView.ListViewItemHost>();

            /// <summary>
            /// Top-left of the group header in control coordinates.
            /// </summary>
            private Point _location;
            /// <summary>
            /// _headerSize is the header band alone; _groupSize is header plus items. When the
            /// group is collapsed only the header is reported.
            /// </summary>
            private Size _headerSize, _groupSize;
            private Boolean _chkHover = false, _ddHover = false;
            /// <summary>
            /// Rectangles in control coordinates for the header's 10-pixel drop-down glyph and its
            /// 22-pixel check box, rebuilt whenever the group moves or is measured.
            /// </summary>
            private Rectangle _chkRect, _ddRect;

            public ListViewGroupHost(ListView owner, ListViewGroup group)
            {
                this._owner = owner;
                this._group = group;
            }

            /// <summary>
            /// Places each item host from the group's current location, using the sizes computed by
            /// measureSize. An empty group is left untouched.
            /// </summary>
            [Description("Measure size used by the group, and relocate all contained items, using current location.")]
            public void relocate()
            {
                if (_itemHosts.Count == 0)
                    return;

                // w is the usable row width: the control width minus the vertical scroll bar and 2
                // pixels of border.
                Int32 y = this._location.Y, x = this._location.X, w = this._owner.Width - (this._owner._vScroll.Width + 2);
                ListView.ListViewItemHost itemHost;

                switch (_owner._view)
                {
                    case View.Details:
                        #region Detail
                        // Details stacks rows under the header with a 1-pixel gap. The group's X
                        // follows the first item, and its width tracks the visible column area.
                        y = this._location.Y + this._headerSize.Height + 1;
                        this._location.X = this._itemHosts[0].X;
                        this._groupSize.Width = this._owner._columnControl.DisplayedRectangle.Width;

                        foreach (ListView.ListViewItemHost mhost in this._itemHosts)
                        {
                            itemHost = mhost;
                            // Sub-items are relocated for every item, hidden or frozen ones
                            // included, so their cell rectangles follow the current column
                            // positions.
                            itemHost.relocateSubItems();

                            // Hidden and frozen rows take up no space here; frozen rows keep the
                            // positions set for them elsewhere.
                            if (itemHost.Visible & !itemHost.Frozen)
                            {
                                itemHost.Y = y;
                                y += itemHost.Bounds.Height + 1;
                            }
                        }
                        break;
                    #endregion
                    case View.Thumbnail:
                    case View.Icon:
                    case View.List:
                    case View.Tile:
                        #region Thumbnail, Icon, List, Tile


                        // Icon, Thumbnail, List and Tile views flow items into fixed-width cells
                        // from left to right, wrapping into rows below the header.
                        y = this._location.Y + this._headerSize.Height + 1;
                        Int32 wd = 0, hg = 0;

                        // Cell sizes: Icon and Thumbnail add 30 pixels of width and 50 of height
                        // to the image size, Tile uses 69-pixel rows, and List measures each row
                        // by its tallest item.
                        switch (_owner._view)
                        {
                            case View.Icon:
                                wd = _owner._iconSize + 30;
                                hg = _owner._iconSize + 50;
                                break;
                            case View.List:
                                wd = _listColumnWidth;
                                break;
                            case View.Thumbnail:
                                wd = _owner._thumbnailSize + 30;
                                hg = _owner._thumbnailSize + 50;
                                break;
                            case View.Tile:
                                wd = _tileColumnWidth;
                                hg = 69;
                                break;
                        }

                        foreach (ListView.ListViewItemHost mhost in this._itemHosts)
                        {
                            itemHost = mhost;

                            if (itemHost.Visible)
                            {
                                itemHost.X = x;
                                itemHost.Y = y;
                                // Example: width 500, location.X 0 and icon size 32 give 62 by 82
                                // cells. After the 8th item x is 496, and 496 + 62 > 500, so the
                                // next item starts a new row.
                                x += wd;

                                // In List view the row height grows to the tallest visible item in
                                // that row.
                                if (_owner._view == View.List)
                                {
                                    if (hg < itemHost.Bounds.Height)
                                        hg = itemHost.Bounds.Height;
                                }

                                // Wraps when the next cell would overflow the usable width. The
                                // width reached is kept as the group width, and List rows get a
                                // 1-pixel gap and a fresh height count.
                                if (x + wd > w)
                                {
                                    if (_owner._view == View.List)
                                        hg += 1;

                                    y += hg;
                                    this._groupSize.Width = x;
                                    x = this._location.X;

                                    if (_owner._view == View.List)
                                        hg = 0;
                                }
                            }
                        }
                        break;
                    #endregion
                    case View.Preview:
                        #region Preview

                        // Preview places the group as an 80-pixel strip along the chosen edge. For
                        // Bottom and Top the header is a band one font-height wide at the start of
                        // the strip; for Left and Right it is 80 pixels wide and one font-height
                        // tall.
                        switch (_owner._slideLocation)
                        {
                            case SlideLocation.Bottom:
                                this._location.Y = _owner.Height - 81;
                                this._headerSize = new Size(_owner._groupFont.Height, 80);
                                break;
                            case SlideLocation.Left:
                                this._location.X = 1;
                                this._headerSize = new Size(80, _owner._groupFont.Height);
                                break;
                            case SlideLocation.Right:
                                this._location.X = _owner.Width - 81;
                                this._headerSize = new Size(80, _owner._groupFont.Height);
                                break;
                            case SlideLocation.Top:
                                this._location.Y = _owner._columnControl.Bottom + 1;
                                this._headerSize = new Size(_owner._groupFont.Height, 80);
                                break;
                        }

                        // A horizontal strip lays items left to right after the header with a
                        // 5-pixel gap.
                        if (_owner._slideLocation == SlideLocation.Top | _owner._slideLocation == SlideLocation.Bottom)
                        {
                            x = this._location.X + this._headerSize.Width + 1;

                            foreach (ListView.ListViewItemHost mhost in this._itemHosts)
                            {
                                itemHost = mhost;
                                itemHost.X = x;
                                itemHost.Y = y;

                                // Hidden items are still moved to the current slot but do not
                                // advance it, so they share the position of the next visible item.
                                if (itemHost.Visible)
                                    x += itemHost.Bounds.Width + 5;
                            }
                        }
                        else
                        {
                            // A vertical strip stacks items below the header with a 5-pixel gap;
                            // hidden items again do not advance the position.
                            y = this._location.Y + this._headerSize.Height + 1;

                            foreach (ListView.ListViewItemHost mhost in this._itemHosts)
                            {
                                itemHost = mhost;
                                itemHost.Y = y;
                                itemHost.X = x;

                                if (itemHost.Visible)
                                    y += itemHost.Bounds.Height + 5;
                            }
                        }
                        #endregion
                        break;
                }
            }

            /// <summary>
            /// Refreshes every item's size first, then works out the group and header size for the
            /// current view without moving any item. It must run before relocate, which depends on
            /// these sizes.
            /// </summary>
            public void measureSize()
            {
                ListView.ListViewItemHost itemHost;

                foreach (ListView.ListViewItemHost mhost in this._itemHosts)
                {
                    itemHost = mhost;
                    itemHost.measureSize();
                }

                // An empty group measures zero by zero, which makes IsVisible false and Bottom
                // equal to the top.
                if (this._itemHosts.Count == 0)
                {
                    this._groupSize.Width = 0;
                    this._groupSize.Height = 0;
                    return;
                }

                Int32 y = 0, x = 0,
                    w = this._owner.Width - (this._owner._vScroll.Width + 2);
                Rectangle r;

                switch (_owner._view)
                {
                    case View.Details:
                        #region Detail
                        // The group starts at the visible column area, or at the frozen columns
                        // when there are any; an X of -1 in FrozenRectangle stands for none.
                        this._location.X = this._owner._columnControl.DisplayedRectangle.X;
                        r = this._owner._columnControl.FrozenRectangle;

                        if (r.X > -1)
                            this._location.X = r.X;

                        this._groupSize.Width = this._owner._columnControl.DisplayedRectangle.Width;
                        this._ddRect = new Rectangle(this._location.X + 2,
                            this._location.Y + (this._headerSize.Height - 10) / 2, 10, 10);
                        this._chkRect = new Rectangle(this._ddRect.Right + 5,
                            this._location.Y + (this._headerSize.Height - 22) / 2, 22, 22);

                        // Height is the sum of visible, non-frozen row heights plus a 1-pixel gap
                        // after each, matching the stacking done in relocate.
                        foreach (ListView.ListViewItemHost mhost in this._itemHosts)
                        {
                            itemHost = mhost;

                            if (itemHost.Visible & !itemHost.Frozen)
                                y += itemHost.Bounds.Height + 1;
                        }

                        this._headerSize.Width = this._groupSize.Width;
                        this._groupSize.Height = y;

                        // A header is added only when there is at least one row. Its height is the
                        // group font height, but never less than 22 pixels so the 22-pixel check
                        // box fits.
                        if (this._groupSize.Height > 0)
                        {
                            this._headerSize.Height = _owner._groupFont.Height;

                            if (this._headerSize.Height < 22)
                                this._headerSize.Height = 22;

                            this._groupSize.Height += this._headerSize.Height;
                        }
                        break;
                    #endregion
                    case View.Thumbnail:
                    case View.Icon:
                    case View.List:
                    case View.Tile:
                        #region Thumbnail, Icon, List, Tile
                        // Uses the same cell sizes and wrapping rule as relocate, but from x = 0,
                        // so the width found matches the row width relocate will produce.
                        Int32 wd = 0, hg = 0;

                        switch (_owner._view)
                        {
                            case View.Icon:
                                wd = _owner._iconSize + 30;
                                hg = _owner._iconSize + 50;
                                break;
                            case View.List:
                                wd = _listColumnWidth;
                                break;
                            case View.Thumbnail:
                                wd = _owner._thumbnailSize + 30;
                                hg = _owner._thumbnailSize + 50;
                                break;
                            case View.Tile:
                                wd = _tileColumnWidth;
                                hg = 69;
                                break;
                        }

                        foreach (ListView.ListViewItemHost mhost in this._itemHosts)
                        {
                            itemHost = mhost;

                            if (itemHost.Visible)
                            {
                                x += wd;

                                if (_owner._view == View.List)
                                {
                                    if (hg < itemHost.Bounds.Height)
                                        hg = itemHost.Bounds.Height;
                                }

                                if (x + wd > w)
                                {
                                    if (_owner._view == View.List)
                                        hg += 1;

                                    y += hg;
                                    this._groupSize.Width = x;
                                    x = 0;

                                    if (_owner._view == View.List)
                                        hg = 0;
                                }
                            }
                        }

                        // Closes a partly filled last row. Example: 10 icons with 8 per row give
                        // one full row plus 2 items, so the height is 2 × 82 plus the header.
                        if (x > 0)
                            y += hg;

                        // A group is never narrower than the usable row width, so a group with a
                        // single short row still spans the list.
                        if (this._groupSize.Width < w)
                            this._groupSize.Width = w;

                        // When nothing is visible y stays 0, so the group measures zero high and
                        // gets no header.
                        this._groupSize.Height = y;

                        this._headerSize.Width = this._groupSize.Width;

                        if (this._groupSize.Height > 0)
                        {
                            this._headerSize.Height = _owner._groupFont.Height;

                            if (this._headerSize.Height < 22)
                                this._headerSize.Height = 22;

                            this._groupSize.Height += this._headerSize.Height;
                        }
                        break;
                    #endregion
                    case View.Preview:
                        #region Preview

                        // Preview measurement also fixes the strip edge and header band, so
                        // relocate and measure agree on both.
                        switch (_owner._slideLocation)
                        {
                            case SlideLocation.Bottom:
                                this._location.Y = _owner.Height - 81;
                                this._headerSize = new Size(_owner._groupFont.Height, 80);
                                break;
                            case SlideLocation.Left:
                                this._location.X = 1;
                                this._headerSize = new Size(80, _owner._groupFont.Height);
                                break;
                            case SlideLocation.Right:
                                this._location.X = _owner.Width - 81;
                                this._headerSize = new Size(80, _owner._groupFont.Height);
                                break;
                            case SlideLocation.Top:
                                this._location.Y = _owner._columnControl.Bottom + 1;
                                this._headerSize = new Size(_owner._groupFont.Height, 80);
                                break;
                        }

                        // On a horizontal strip the drop-down glyph and the check box stack down
                        // the centre of the narrow header band; otherwise they sit side by side on
                        // the left of the header.
                        if (_owner._slideLocation == SlideLocation.Bottom
                            || _owner._slideLocation == SlideLocation.Top)
                        {
                            this._ddRect = new Rectangle(this._location.X + (this._headerSize.Width - 10) / 2,
                                this._location.Y + 2, 10, 10);
                            this._chkRect = new Rectangle(this._location.X + (this._headerSize.Width - 22) / 2,
                                this._ddRect.Bottom + 2, 22, 22);
                        }
                        else
                        {
                            this._ddRect = new Rectangle(this._location.X + 2,
                                this._location.Y + (this._headerSize.Height - 10) / 2, 10, 10);
                            this._chkRect = new Rectangle(this._ddRect.Right + 5,
                                this._location.Y + (this._headerSize.Height - 22) / 2, 22, 22);
                        }

                        // A horizontal strip takes the total width of visible items plus 5 pixels
                        // each, plus the header width, and the header's 80-pixel height. A
                        // vertical strip is the mirror image of this.
                        if (_owner._slideLocation == SlideLocation.Bottom ||
                            _owner._slideLocation == SlideLocation.Top)
                        {
                            foreach (ListView.ListViewItemHost mhost in this._itemHosts)
                            {
                                itemHost = mhost;

                                if (itemHost.Visible)
                                    x += itemHost.Bounds.Width + 5;
                            }

                            // When no item is visible the group size is left as it was.
                            if (x > 0)
                            {
                                this._groupSize.Height = this._headerSize.Height;
                                this._groupSize.Width = x + this._headerSize.Width;
                            }
                        }
                        else
                        {
                            foreach (ListView.ListViewItemHost mhost in this._itemHosts)
                            {
                                itemHost = mhost;

                                if (itemHost.Visible)
                                    y += itemHost.Bounds.Height + 5;
                            }

                            if (y > 0)
                            {
                                this._groupSize.Width = this._headerSize.Width;
                                this._groupSize.Height = y + this._headerSize.Height;
                            }
                        }
                        #endregion
                        break;

                }
            }

            /// <summary>
            /// Reorders the item hosts with the owner's comparer; the new order only shows after
            /// the next relocate.
            /// </summary>
            [Description("Sort all ListViewItem contained within ListViewGroup.")]
            public void sortItems()
            {
                _itemHosts.Sort(_owner.itemHostComparer);
            }

            [Description("Filter all ListViewItem contained within ListViewGroup.")]
            public void filterItems()
            {
                List<ColumnFilterHandle> filters = _owner._columnControl.FilterHandlers;

                foreach (ListViewItemHost item in _itemHosts)
                    item.Visible = _owner.filterItem(item.Item, filters);
            }

            [Description("Remove a ListViewItemHost specified by its ListViewItem object.")]
            public void removeHost(ListViewItem item)
            {
                Int32 index = -1;

                foreach (ListViewItemHost host in _itemHosts)
                {
                    if (ReferenceEquals(host.Item, item))
                    {
                        index = _itemHosts.IndexOf(host);
                        break;
                    }
                }

                if (index > -1)
                    _itemHosts.RemoveAt(index);
            }

            /// <summary>
            /// Derives the group's three-state check from its items: all checked is Checked, none
            /// is Unchecked, a mix is Indeterminate. Example: 1 of 3 checked gives Indeterminate.
            /// </summary>
            [Description("Change CheckState of ListViewGroup based on Checked property of ListViewItem contained in this ListViewGroup.")]
            public void checkCheckedState()
            {
                Int32 checkedCount = 0;

                foreach (ListViewItemHost host in _itemHosts)
                {
                    if (host.Item.Checked)
                        checkedCount++;
                }

                // An empty group has a count of 0 equal to the item count, so it comes out
                // Checked.
                if (checkedCount == _itemHosts.Count)
                {
                    // Writes the group's backing field directly rather than a property.
                    _group._checkState = CheckState.Checked;
                }
                else
                {
                    if (checkedCount == 0)
                        _group._checkState = CheckState.Unchecked;
                    else
                        _group._checkState = CheckState.Indeterminate;
                }
            }

            /// <summary>
            /// Setting X moves the whole group: each item host is shifted by the same offset,
            /// hidden and frozen ones included, and the header glyph rectangles are rebuilt.
            /// Setting the current value does nothing.
            /// </summary>
            [Description("Determine X location of the host.")]
            public Int32 X
            {
                get { return _location.X; }
                set
                {
                    Int32 xoff = value - _location.X;

                    if (xoff != 0)
                    {
                        foreach (ListViewItemHost host in _itemHosts)
                        {
                            host.X = host.X + xoff;
                            host.relocateSubItems();
                        }

                        this._location.X = value;

                        // The glyph placement matches measureSize: stacked in the centre for a
                        // horizontal Preview strip, side by side on the left otherwise.
                        if (_owner._view == View.Preview
                            && (_owner._slideLocation == SlideLocation.Bottom
                            || _owner._slideLocation == SlideLocation.Top))
                        {
                            this._ddRect = new Rectangle(this._location.X + (this._headerSize.Width - 10) / 2,
                                this._location.Y + 2, 10, 10);
                            this._chkRect = new Rectangle(this._location.X + (this._headerSize.Width - 22) / 2,
                                this._ddRect.Bottom + 2, 22, 22);
                        }
                        else
                        {
                            this._ddRect = new Rectangle(this._location.X + 2,
                                this._location.Y + (this._headerSize.Height - 10) / 2, 10, 10);
                            this._chkRect = new Rectangle(this._ddRect.Right + 5,
                                this._location.Y + (this._headerSize.Height - 22) / 2, 22, 22);
                        }
                    }

                }
            }

            /// <summary>
            /// Setting Y shifts all items by the offset, except that frozen rows in Details view
            /// stay put. The header glyph rectangles are then rebuilt, and setting the current
            /// value does nothing.
            /// </summary>
            [Description("Determine Y location of the host.")]
            public Int32 Y
            {
                get { return this._location.Y; }
                set
                {
                    Int32 yoff = value - _location.Y;

                    if (yoff != 0)
                    {
                        foreach (ListViewItemHost host in _itemHosts)
                        {
                            if (_owner._view == View.Details)
                            {
                                if (!host.Frozen)
                                {
                                    host.Y += yoff;
                                    host.relocateSubItems();
                                }
                            }
                            else
                            {
                                host.Y += yoff;
                                host.relocateSubItems();
                            }
                        }

                        this._location.Y = value;

                        if (_owner._view == View.Preview
                            && (_owner._slideLocation == SlideLocation.Bottom
                            || _owner._slideLocation == SlideLocation.Top))
                        {
                            this._ddRect = new Rectangle(this._location.X + (this._headerSize.Width - 10) / 2,
                                this._location.Y + 2, 10, 10);
                            this._chkRect = new Rectangle(this._location.X + (this._headerSize.Width - 22) / 2,
                                this._ddRect.Bottom + 2, 22, 22);
                        }
                        else
                        {
                            this._ddRect = new Rectangle(this._location.X + 2,
                                this._location.Y + (this._headerSize.Height - 10) / 2, 10, 10);
                            this._chkRect = new Rectangle(this._ddRect.Right + 5,
                                this._location.Y + (this._headerSize.Height - 22) / 2, 22, 22);
                        }
                    }
                }
            }

            /// <summary>
            /// A collapsed group reports only its header, so groups laid out below it move up.
            /// </summary>
            public Size GroupSize
            {
                get
                {
                    if (_group.IsCollapsed)
                        return _headerSize;
                    else
                        return _groupSize;
                }
            }

            /// <summary>
            /// Builds a new list on every call holding the items that are visible and not frozen,
            /// in display order.
            /// </summary>
            public List<ListView.ListViewItemHost> VisibleItemHosts
            {
                get
                {
                    List<ListView.ListViewItemHost> hosts = new List<ListView.ListViewItemHost>();

                    foreach (ListView.ListViewItemHost host in _itemHosts)
                    {
                        if (host.Visible && !host.Frozen)
                            hosts.Add(host);
                    }

                    return hosts;
                }
            }

            /// <summary>
            /// A group counts as visible only if it has items and its last measurement gave a
            /// non-zero width and height.
            /// </summary>
            [Description("Gets a value indicating ListViewGroupHost is visible.")]
            public Boolean IsVisible
            {
                get { return this._itemHosts.Count > 0 && _groupSize.Width > 0 && _groupSize.Height > 0; }
            }

            [Description("Determine the ListViewItemHost contained within ListViewGroupHost.")]
            public List<ListView.ListViewItemHost> ItemHosts
            {
                get { return _itemHosts; }
            }

            [Description("Gets ListViewGroup object contained within ListViewGroupHost.")]
            public ListViewGroup Group
            {
                get { return _group; }
            }

            /// <summary>
            /// An unmeasured or empty group returns its raw size even when collapsed; otherwise the
            /// header alone stands for a collapsed group.
            /// </summary>
            [Description("Gets bounding rectangle of ListViewGroupHost.")]
            public Rectangle Bounds
            {
                get
                {
                    if (_groupSize.Width == 0 || _groupSize.Height == 0)
                    {
                        return new Rectangle(_location, _groupSize);
                    }
                    else
                    {
                        if (_group.IsCollapsed)
                            return new Rectangle(_location, _headerSize);
                        else
                            return new Rectangle(_location, _groupSize);
                    }
                }
            }

            /// <summary>
            /// Same rule as Bounds, applied to width only.
            /// </summary>
            [Description("Gets the right position of ListViewGroupHost.")]
            public Int32 Right
            {
                get
                {
                    if (_groupSize.Width == 0)
                    {
                        return _location.X;
                    }
                    else
                    {
                        if (_group.IsCollapsed)
                            return _location.X + _headerSize.Width;
                        else
                            return _location.X + _groupSize.Width;
                    }
                }
            }

            /// <summary>
            /// Same rule as Bounds, applied to height only; subsequent groups can be placed from
            /// this value.
            /// </summary>
            public Int32 Bottom
            {
                get
                {
                    if (_groupSize.Height == 0)
                    {
                        return _location.Y;
                    }
                    else
                    {
                        if (_group.IsCollapsed)
                            return _location.Y + _headerSize.Height;
                        else
                            return _location.Y + _groupSize.Height;
                    }
                }
            }

            /// <summary>
            /// Reports the Visible flag of the item with the same reference, even if that item is
            /// frozen; an item not in this group gives false.
            /// </summary>
            public Boolean ItemIsVisible(ListViewItem item)
            {
                foreach (ListViewItemHost host in this._itemHosts)
                {
                    if (ReferenceEquals(host.Item, item))
                        return host.Visible;
                }

                return false;
            }

            /// <summary>
            /// Counts the same hosts VisibleItemHosts would return, without building a list.
            /// </summary>
            public int VisibleItemsCount
            {
                get
                {
                    Int32 count = 0;

                    foreach (ListViewItemHost host in this._itemHosts)
                    {
                        if (host.Visible && !host.Frozen)
                            count++;
                    }

                    return count;
                }
            }

            /// <summary>
            /// Draws the group without the optional second option that the two-argument overload
            /// accepts.
            /// </summary>
            public void draw(Graphics g)
            {
                this.draw(g, false);
            }
        }
        #endregion
    }
}
