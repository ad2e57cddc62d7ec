/*
 * Paints the list view and handles drag-and-drop, auto-scrolling and notifications from its child
 * parts. ListView_Paint takes one of two paths. The Details path draws column backgrounds, then
 * unfrozen and frozen columns, groups, anchored rows, and a strip for row numbers and check boxes.
 * The other path draws a preview backdrop, each item host, and finally the selected host on top.
 * DragEnter, DragOver and DragDrop share _dragSource, _dragKeyState and _dragBegin, and DragOver
 * turns on _timer so _timer_Tick scrolls while the pointer sits near an edge. Handlers that change
 * layout update host visibility or position, then measure, relocate and invalidate, in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Security;
using System.Windows.Forms;
using Meldemex.Renderer;

namespace Meldemex.Control
{
    public partial class ListView : System.Windows.Forms.Control
    {
        #region Event handler(s)
        /// <summary>
        /// Paint order carries meaning: each later step draws over the earlier ones. Frozen columns
        /// are whitened over scrolled content, anchored rows are painted after groups, the
        /// row-number strip comes near the end, and the outer border and resize guide are drawn
        /// last.
        /// </summary>
        private void ListView_Paint(object sender, PaintEventArgs e)
        {
            // These quality settings stay on the Graphics object that is passed to every host and
            // group draw call below, so all of that drawing inherits them.
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            // The whole surface is cleared before anything else is drawn: black for Preview, white
            // for every other view.
            if (_view == View.Preview) e.Graphics.Clear(Color.Black);
            else e.Graphics.Clear(Color.White);

            if (_view == View.Details)
            {
                #region Paint MODE = DETAILS
                // A single vertical gradient spanning the client area feeds the pen for every
                // column separator, so all separators fade alike whatever their column. The brush
                // and pen are used again in the anchored-row section and are disposed only after
                // it.
                LinearGradientBrush brushLine = new LinearGradientBrush(_clientArea, Color.Black, Color.White, LinearGradientMode.Vertical);
                brushLine.InterpolationColors = _linePenBlend;
                Pen borderPen = new Pen(brushLine);
                // Each host draw call receives the count of the opposite list: drawUnFrozen gets
                // the frozen count and drawFrozen gets the unfrozen count.
                List<ColumnHeader> unfrozen = _columnControl.UnFrozenColumns;
                List<ColumnHeader> frozen = _columnControl.FrozenColumns;

                Rectangle rect = new Rectangle();
                foreach (ColumnHeader col in unfrozen)
                {
                    // The column rectangle supplies the horizontal extent, but its vertical extent
                    // is replaced with the client area's, so the background event and the
                    // separator cover the full item height rather than just the header.
                    rect = _columnControl.ColumnRectangle(col);
                    rect.Y = _clientArea.Y;
                    rect.Height = _clientArea.Height;
                    // The index passed to handlers is the column's position in _columns, not its
                    // position within the unfrozen or frozen list.
                    if (ColumnBackgroundPaint != null)
                        ColumnBackgroundPaint(this, new ColumnBackgroundPaintEventArgs(col, _columns.IndexOf(col), e.Graphics, rect));
                    // The separator sits on the column's right edge, so the leftmost column has no
                    // line at its left.
                    e.Graphics.DrawLine(borderPen, rect.Right, rect.Y, rect.Right, rect.Bottom);
                }

                // draw items
                foreach (ListViewItemHost host in _itemHosts) if(!host.Frozen) host.drawUnFrozen(e.Graphics, frozen.Count);

                // reserved frozen column(s)
                if (frozen.Count > 0)
                {
                    // The reserved frozen band is stretched to the full control height and widened
                    // leftward to x = 0. It is then filled white so unfrozen content scrolled
                    // beneath it is hidden.
                    rect = _columnControl.FrozenRectangle;
                    rect.Y = 0;
                    rect.Height = Height;
                    // Width grows by the old X before X is zeroed, so the right edge stays put.
                    // For example, X = 40 and Width = 100 become X = 0 and Width = 140.
                    rect.Width += rect.X;
                    rect.X = 0;
                    e.Graphics.FillRectangle(Brushes.White, rect);

                    foreach (ColumnHeader col in frozen)
                    {
                        // Frozen columns repeat the unfrozen pass over the white band: client-area
                        // height, a background event using the _columns index, and a right-edge
                        // separator.
                        rect = _columnControl.ColumnRectangle(col);
                        rect.Y = _clientArea.Y;
                        rect.Height = _clientArea.Height;
                        if (ColumnBackgroundPaint != null)
                            ColumnBackgroundPaint(this, new ColumnBackgroundPaintEventArgs(col, _columns.IndexOf(col), e.Graphics, rect));
                        e.Graphics.DrawLine(borderPen, rect.Right, rect.Y, rect.Right, rect.Bottom);
                    }

                    // draw items
                    foreach (ListViewItemHost host in _itemHosts) if (!host.Frozen) host.drawFrozen(e.Graphics, unfrozen.Count);
                }

                // draw group(s)
                if (_showGroups)
                {
                    // Groups are drawn after the columns and items, so group headers overlay them.
                    // When groups are shown, the default group host is drawn even if _groupHosts
                    // is empty.
                    foreach (ListViewGroupHost groupHost in _groupHosts)
                        groupHost.draw(e.Graphics, _checkBoxes);

                    _defaultGroupHost.draw(e.Graphics, _checkBoxes);
                }

                // draw anchored row(s)
                if (_frozenArea.Height > 0)
                {
                    // Everything drawn for anchored rows is clipped to _frozenArea. Columns and
                    // items are repainted inside that clip from _frozenHosts, and ResetClip
                    // restores normal drawing afterwards so the later strip and border are not cut
                    // off.
                    e.Graphics.SetClip(_frozenArea);
                    Rectangle anchored = new Rectangle(0, _frozenArea.Y, Width, _frozenArea.Height);
                    // The band background spans the full control width; the clip set above limits
                    // it to the anchored area.
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(247, 248, 250)), anchored);
                    // The divider is drawn on the edge that faces the scrolling rows: the bottom
                    // edge when the band is docked at the top, the top edge otherwise.
                    if (_frozenRowsDock == RowsDock.Top) e.Graphics.DrawLine(Pens.LightGray, 0, _frozenArea.Bottom - 1, Width, _frozenArea.Bottom - 1);
                    else e.Graphics.DrawLine(Pens.LightGray, 0, _frozenArea.Y, Width, _frozenArea.Y);

                    // Inside the anchored clip, the column backgrounds and separators are redrawn
                    // so the band shows the same column layout as the rows that scroll.
                    foreach (ColumnHeader col in unfrozen)
                    {
                        rect = _columnControl.ColumnRectangle(col);
                        rect.Y = _clientArea.Y;
                        rect.Height = _clientArea.Height;
                        if (ColumnBackgroundPaint != null)
                            ColumnBackgroundPaint(this, new ColumnBackgroundPaintEventArgs(col, _columns.IndexOf(col), e.Graphics, rect));
                        e.Graphics.DrawLine(borderPen, rect.Right, rect.Y, rect.Right, rect.Bottom);
                    }

                    // draw items
                    foreach (ListViewItemHost host in _frozenHosts) host.drawUnFrozen(e.Graphics, frozen.Count);

                    // reserved frozen column(s)
                    if (frozen.Count > 0)
                    {
                        // The reserved frozen band is whitened again. Because the clip is still
                        // active, only the part inside _frozenArea changes.
                        rect = _columnControl.FrozenRectangle;
                        rect.Y = 0;
                        rect.Height = Height;
                        rect.Width += rect.X;
                        rect.X = 0;
                        e.Graphics.FillRectangle(Brushes.White, rect);

                        foreach (ColumnHeader col in frozen)
                        {
                            rect = _columnControl.ColumnRectangle(col);
                            rect.Y = _clientArea.Y;
                            rect.Height = _clientArea.Height;
                            if (ColumnBackgroundPaint != null)
                                ColumnBackgroundPaint(this, new ColumnBackgroundPaintEventArgs(col, _columns.IndexOf(col), e.Graphics, rect));
                            e.Graphics.DrawLine(borderPen, rect.Right, rect.Y, rect.Right, rect.Bottom);
                        }

                        // draw items
                        foreach (ListViewItemHost host in _frozenHosts) host.drawFrozen(e.Graphics, unfrozen.Count);
                    }

                    e.Graphics.ResetClip();
                }

                // The pen and brush are disposed only here, after the anchored section's last use
                // of borderPen.
                borderPen.Dispose();
                brushLine.Dispose();

                // draw column number and checkbox(s)
                if (_checkBoxes || _rowNumbers)
                {
                    // The strip starts at x = 0, spans the full height and builds up its width.
                    // Check boxes add 22, and row numbers add the measured width of the item
                    // count's text plus 2. With both enabled and "150" measuring 20.4, the width
                    // is 22 + 22 = 44.
                    Rectangle colNoCheck = new Rectangle(0, 0, 0, Height);
                    if (_checkBoxes) colNoCheck.Width = 22;
                    if (_rowNumbers) colNoCheck.Width += (int)(e.Graphics.MeasureString(_items.Count.ToString(), Font).Width + 2);
                    // rw is the left offset where row-number text starts: 1 without check boxes,
                    // or 23 with them, so numbers sit to the right of the boxes.
                    int rw = 1;

                    // The strip's horizontal gradient uses Column.NormalBlend. The same brush is
                    // used again below to cover the anchored band before it is disposed.
                    LinearGradientBrush brush = new LinearGradientBrush(colNoCheck, Color.Black, Color.White, LinearGradientMode.Horizontal);
                    brush.InterpolationColors = Column.NormalBlend();
                    e.Graphics.FillRectangle(brush, colNoCheck);

                    if (_checkBoxes)
                    {
                        rw = 23;
                        // With groups shown, each group host draws the check boxes of its own
                        // items. Without groups, only hosts reporting IsVisible draw a box.
                        if (_showGroups)
                        {
                            foreach (ListViewGroupHost groupHost in _groupHosts)
                                groupHost.drawItemsCheckBox(e.Graphics);

                            _defaultGroupHost.drawItemsCheckBox(e.Graphics);
                        }
                        else
                        {
                            foreach (ListViewItemHost host in _itemHosts) if (host.IsVisible) host.drawCheckBox(e.Graphics);
                        }
                    }

                    if (_rowNumbers)
                    {
                        // rowNumberWidth is the width given to the right-aligned number: the client area's
                        // left edge minus the start offset and one pixel. With checkboxes and
                        // _clientArea.X = 60, it is 60 - 24 = 36.
                        int rowNumberWidth = _clientArea.X - (rw + 1);
                        // Row numbers are right-aligned within rowNumberWidth and centred
                        // vertically on each row.
                        StringFormat format = new StringFormat();
                        format.LineAlignment = StringAlignment.Center;
                        format.Alignment = StringAlignment.Far;
                        if (_showGroups)
                        {
                            foreach (ListViewGroupHost groupHost in _groupHosts)
                                groupHost.drawItemsRowNumber(e.Graphics, format, rw, rowNumberWidth, Enabled ? Brushes.Black : Brushes.Gray);

                            _defaultGroupHost.drawItemsRowNumber(e.Graphics, format, rw, rowNumberWidth, Enabled ? Brushes.Black : Brushes.Gray);
                        }
                        else
                        {
                            // One rectangle is reused for every row. Only its Y and Height follow
                            // each visible host, while X and width stay fixed at rw and
                            // rowNumberWidth.
                            Rectangle dummy = new Rectangle(rw, 0, rowNumberWidth, 0);
                            foreach (ListViewItemHost host in _itemHosts)
                            {
                                if (host.IsVisible)
                                {
                                    dummy.Y = host.Y;
                                    dummy.Height = host.Bounds.Height;
                                    // The text drawn is the host's RowIndex, not its position in
                                    // _itemHosts. The brush is gray when the control is disabled.
                                    e.Graphics.DrawString(host.RowIndex.ToString(), Font, Enabled ? Brushes.Black : Brushes.Gray, dummy, format);
                                }
                            }
                        }
                        format.Dispose();
                    }

                    // The strip is refilled over the anchored band's vertical extent, so row
                    // numbers and check boxes of scrolling rows do not show through it. When
                    // _frozenArea has zero height, this fill draws nothing.
                    colNoCheck.Y = _frozenArea.Y;
                    colNoCheck.Height = _frozenArea.Height;
                    e.Graphics.FillRectangle(brush, colNoCheck);

                    brush.Dispose();
                    // The strip's right border is drawn one pixel inside its width, across the
                    // full control height.
                    e.Graphics.DrawLine(Column.NormalBorderPen(), colNoCheck.Right - 1, 0, colNoCheck.Right - 1, Height);
                }
                #endregion
            }
            else
            {
                #region Paint MODE = THUMBNAIL, ICON, PREVIEW, LIST & TILE
                // draw background bitmap
                if (_view == View.Preview)
                {
                    // The optional backdrop image is drawn at x = 0, just below the column
                    // control.
                    if (_slideBgImage != null) e.Graphics.DrawImage(_slideBgImage, 0, _columnControl.Bottom);

                    Rectangle rect = new Rectangle(0, 0, 0, 0);
                    LinearGradientBrush brush = null;
                    // The slide band's gradient runs from opaque black at the control edge it
                    // touches toward a translucent colour inward. After the brush is built, the
                    // fill rectangle is nudged by one pixel, so the fill and the brush geometry
                    // differ by that pixel.
                    switch (_slideLocation)
                    {
                        case SlideLocation.Bottom:
                            rect = new Rectangle(0, Height - 95, Width, 95);
                            brush = new LinearGradientBrush(rect, Color.Black, Color.FromArgb(127, 0, 0, 0), 270f);
                            rect.Y += 1;
                            break;
                        case SlideLocation.Left:
                            rect = new Rectangle(0, 0, 95, Height);
                            brush = new LinearGradientBrush(rect, Color.Black, Color.FromArgb(127, 0, 0, 0), 0f);
                            rect.Width -= 1;
                            break;
                        case SlideLocation.Right:
                            rect = new Rectangle(Width - 95, 0, 95, Height);
                            brush = new LinearGradientBrush(rect, Color.Black, Color.FromArgb(127, 0, 0, 0), 180f);
                            rect.X += 1;
                            break;
                        case SlideLocation.Top:
                            rect = new Rectangle(0, _clientArea.Y - 1, Width, 95);
                            brush = new LinearGradientBrush(rect, Color.Black, Color.FromArgb(127, 0, 0, 0), 90f);
                            rect.Height -= 1;
                            break;
                    }

                    e.Graphics.FillRectangle(brush, rect);
                    brush.Dispose();
                }

                // draw item(s)
                if (_showGroups)
                {
                    // In these views, check boxes are passed as visible only while the pointer is
                    // over the client area and check boxes are enabled. The same flag goes to
                    // every group and host.
                    foreach (ListViewGroupHost groupHost in _groupHosts)
                        groupHost.draw(e.Graphics, _mouseOnClientArea && _checkBoxes);

                    _defaultGroupHost.draw(e.Graphics, _mouseOnClientArea && _checkBoxes);
                }
                else
                {
                    // Without groups, each host draws itself with the method for the current view.
                    // Thumbnail and Icon share one drawing routine.
                    foreach (ListViewItemHost host in _itemHosts)
                    {
                        switch (_view)
                        {
                            case View.Thumbnail:
                            case View.Icon:
                                host.drawIconThumbnail(e.Graphics, _mouseOnClientArea && _checkBoxes);
                                break;
                            case View.List:
                                host.drawList(e.Graphics, _mouseOnClientArea && _checkBoxes);
                                break;
                            case View.Preview:
                                host.drawPreview(e.Graphics, _mouseOnClientArea && _checkBoxes);
                                break;
                            case View.Tile:
                                host.drawTile(e.Graphics, _mouseOnClientArea && _checkBoxes);
                                break;
                        }
                    }
                }

                // draw hightlight or selected item
                if (_selectedHost != null)
                {
                    // The selected host is drawn a second time, after all others, so its highlight
                    // sits above any overlapping neighbour. This happens only when it is visible.
                    if (_selectedHost.IsVisible)
                    {
                        switch (_view)
                        {
                            case View.Thumbnail:
                            case View.Icon:
                                _selectedHost.drawIconThumbnail(e.Graphics, _mouseOnClientArea && _checkBoxes);
                                break;
                            case View.List:
                                _selectedHost.drawList(e.Graphics, _mouseOnClientArea && _checkBoxes);
                                break;
                            case View.Preview:
                                _selectedHost.drawPreview(e.Graphics, _mouseOnClientArea && _checkBoxes);
                                break;
                            case View.Tile:
                                _selectedHost.drawTile(e.Graphics, _mouseOnClientArea && _checkBoxes);
                                break;
                        }
                    }
                }
                #endregion
            }

            // slider
            if (_slider.Visible) _slider.draw(e.Graphics);

            // When both scroll bars show, the square where they meet is filled so item content
            // does not show in that corner.
            if (_hScroll.Visible && _vScroll.Visible)
            {
                Rectangle dummy = new Rectangle(_vScroll.Left - 1, _hScroll.Top - 1, _vScroll.Width + 1, _hScroll.Height + 1);
                e.Graphics.FillRectangle(Brushes.Gainsboro, dummy);
            }
            // Changed is cleared after each paint, so the check in DragOver only reacts to slider
            // changes made since the last paint.
            _slider.Changed = false;

            // draw bound
            e.Graphics.DrawRectangle(Pens.LightGray, 0, 0, Width - 1, Height - 1);

            // draw resizer
            if (_columnControl.OnColumnResize) e.Graphics.DrawLine(Pens.Black, _columnControl.ResizeCurrentX, 0, _columnControl.ResizeCurrentX, Height);
        }

        /// <summary>
        /// Resizing relocates the header hosts first, then measures, then shifts the columns by the
        /// horizontal scroll offset, then relocates items. For example, a scroll value of 120 moves
        /// the columns by -120. Preview also redraws its preview hosts, and Invalidate(true)
        /// repaints the child controls too.
        /// </summary>
        private void ListView_Resize(object sender, EventArgs e)
        {
            _columnControl.relocateHosts();
            measureAll();
            _columnControl.moveColumns(_hScroll.Visible ? -_hScroll.Value : 0);
            relocateAll();

            if (_view == View.Preview) drawPreviewHosts();
            Invalidate(true);
        }

        private void ListView_DragEnter(object sender, DragEventArgs e)
        {
            // The drag image position is given relative to the control's Left and Top.
            DragHelper.ImageList_DragEnter(IntPtr.Zero, e.X - Left, e.Y - Top);

            // The key state is saved because DragLeave receives no key state of its own and
            // reports this stored value.
            _dragKeyState = e.KeyState;

            // _dragBegin separates a drag started from this list, whose source is the selected
            // items, from an external drag, whose source is the incoming data object.
            if (_dragBegin) _dragSource = _selectedItems;
            else _dragSource = e.Data;

            // The start event has a source but no target. The Effects value the handler sets is
            // copied back to the drag operation.
            ItemDragDropEventArgs ev = new ItemDragDropEventArgs(_dragSource, null, null, e.KeyState);
            if (ItemDragStart != null) ItemDragStart(this, ev);

            // workaround
            e.Effect = ev.Effects;
        }

        private void ListView_DragLeave(object sender, EventArgs e)
        {
            DragHelper.ImageList_DragLeave(Handle);

            if (ItemDragLeave != null)
            {
                // The leave notification carries the same source and the key state saved at
                // DragEnter or the last drop.
                ItemDragDropEventArgs ev = new ItemDragDropEventArgs(_dragSource, null, null, _dragKeyState);
                ItemDragLeave(this, ev);
            }
        }

        private void ListView_DragOver(object sender, DragEventArgs e)
        {
            // this will continue highlighting the host item that intercepting the mouse x & y
            // position after we add a MouseMove event to trigger the host item drawing
            System.Drawing.Point mp = System.Windows.Forms.Control.MousePosition;
            // Screen coordinates move the drag image, while client coordinates drive every hit
            // test below.
            Point pt = PointToClient(mp);

            DragHelper.ImageList_DragMove(mp.X, mp.Y);

            // scrolling up and down with drag and drop mode
            if (pt.Y > this.Height - 20 || pt.Y < (_columnControl.Visible ? _columnControl.Height : 0) + 20)
            {
                // Auto-scroll turns on only while the vertical scroll bar is visible. The zones
                // are the bottom 20 pixels and the 20 pixels below the header, or below the top
                // when the header is hidden. With a 24-pixel header, they are y < 44 or y > Height
                // - 20.
                if (!_timer.Enabled) _timer.Enabled = _vScroll.Visible;
            }
            else _timer.Enabled = false;


            // check for invalidate & redraw status
            bool needRedraw = false;
            // Over the anchored rows, hover is cleared from every host and hover tracking below is
            // skipped.
            bool onFrozen = false;

            // A synthetic left-button move lets the hosts' normal mouseMove logic highlight
            // whichever item is under the drag.
            MouseEventArgs mv = new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 0, pt.X, pt.Y, 0);

            if (_frozenArea.Contains(mv.Location))
            {
                if (_showGroups)
                {
                    foreach (ListViewGroupHost groupHost in _groupHosts)
                        needRedraw |= groupHost.mouseLeave();

                    needRedraw |= _defaultGroupHost.mouseLeave();
                }
                else
                {
                    foreach (ListViewItemHost host in _itemHosts)
                        needRedraw |= host.mouseLeave();
                }

                if (needRedraw) Invalidate();
                onFrozen = true;
            }

            if (!onFrozen)
            {
                // With a vertical scroll bar, _mouseOnClientArea follows whether the pointer is
                // inside _clientArea. Without one, it is set true. A flip forces a redraw only
                // when check boxes are enabled, since painting shows them according to this flag.
                if (_vScroll.Visible)
                {
                    if (_clientArea.Contains(mv.Location))
                    {
                        if (!_mouseOnClientArea)
                        {
                            _mouseOnClientArea = true;
                            if (_checkBoxes) needRedraw = true;
                        }
                    }
                    else
                    {
                        if (_mouseOnClientArea)
                        {
                            _mouseOnClientArea = false;
                            if (_checkBoxes) needRedraw = true;
                        }
                    }
                }
                else
                {
                    if (!_mouseOnClientArea)
                    {
                        _mouseOnClientArea = true;
                        if (_checkBoxes) needRedraw = true;
                    }
                }

                // While the slider holds the mouse, hosts get no move events, so item hover does
                // not change during a slider drag.
                if (!_slider.InterceptMouseDown)
                {
                    if (_showGroups)
                    {
                        foreach (ListViewGroupHost groupHost in _groupHosts)
                            needRedraw |= groupHost.mouseMove(mv);

                        needRedraw |= _defaultGroupHost.mouseMove(mv);
                    }
                    else
                    {
                        foreach (ListViewItemHost host in _itemHosts)
                            needRedraw |= host.mouseMove(mv);
                    }
                }

                // The slider's own hover state is updated too. Its Changed flag stays set until
                // the next paint resets it.
                if (_slider.Visible)
                {
                    _slider.mouseMove(mv.Location);
                    needRedraw = needRedraw || _slider.Changed;
                }
            }

            // All redraw needs are gathered first, so each DragOver invalidates the control at
            // most once.
            if (needRedraw) Invalidate();

            // The move event names the item of _hoverHost as its target, or null when no host is
            // hovered. As in DragEnter, the handler's Effects are written back.
            if (ItemDragMove != null)
            {
                ItemDragDropEventArgs ev;
                if (_hoverHost != null) ev = new ItemDragDropEventArgs(_dragSource, null, _hoverHost.Item, e.KeyState);
                else ev = new ItemDragDropEventArgs(_dragSource, null, null, e.KeyState);
                ItemDragMove(this, ev);

                // workaround
                e.Effect = ev.Effects;
            }
        }

        private void ListView_DragDrop(object sender, DragEventArgs e)
        {
            // The drop is handled like a mouse-up at the current pointer position. It goes to
            // hosts whose Visible flag is set, and any redraw they request is applied once
            // afterwards.
            Point pt = this.PointToClient(System.Windows.Forms.Control.MousePosition);
            MouseEventArgs ev = new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 0, pt.X, pt.Y, 0);
            bool needRedraw = false;

            foreach (ListViewItemHost host in _itemHosts)
                if (host.Visible) needRedraw = needRedraw || host.mouseUp(ev);

            if (needRedraw) Invalidate();

            if (ItemDragDrop != null)
            {
                ItemDragDropEventArgs iev;
                // The hovered item fills both target arguments of the drop event. With no hovered
                // host, both are null.
                if (_hoverHost != null) iev = new ItemDragDropEventArgs(_dragSource, _hoverHost.Item, _hoverHost.Item, e.KeyState);
                else iev = new ItemDragDropEventArgs(_dragSource, null, null, e.KeyState);
                ItemDragDrop(this, iev);
            }

            // Drag state is reset and auto-scrolling stops after every drop, whether or not anyone
            // handles ItemDragDrop.
            _dragBegin = false;
            _dragKeyState = 0;
            _timer.Enabled = false;
        }
        #endregion

        #region Event handler(s) for child object(s)
        /// <summary>
        /// Each tick moves the vertical scroll by SmallChange, clamped to Minimum and Maximum. For
        /// example, Value 95, SmallChange 10 and Maximum 100 give 100, not 105. Any client-area
        /// point outside the bottom 20 pixels scrolls up, and the timer runs only while DragOver
        /// has found the pointer in an edge zone.
        /// </summary>
        private void _timer_Tick(Object sender, EventArgs e)
        {
            Point pt = PointToClient(System.Windows.Forms.Control.MousePosition);
            if (_clientArea.Contains(pt))
            {
                if (pt.Y > this.Height - 20)
                {
                    // scroll down
                    if (_vScroll.Value < _vScroll.Maximum)
                    {
                        if (_vScroll.Value + _vScroll.SmallChange < _vScroll.Maximum)
                            _vScroll.Value += _vScroll.SmallChange;
                        else
                            _vScroll.Value = _vScroll.Maximum;
                    }
                }
                else
                {
                    // scroll up
                    if (_vScroll.Value > _vScroll.Minimum)
                    {
                        if (_vScroll.Value - _vScroll.SmallChange > _vScroll.Minimum)
                            _vScroll.Value -= _vScroll.SmallChange;
                        else
                            _vScroll.Value = _vScroll.Minimum;
                    }
                }
            }
        }

        /// <summary>
        /// Clearing the checked collection unchecks every item in _items, not only the ones it
        /// held.
        /// </summary>
        private void _checkedItems_AfterClear(object sender, CollectionEventArgs e)
        {
            foreach (ListViewItem item in _items)
                item.Checked = false;
        }

        private void _checkedItems_AfterRemove(object sender, CollectionEventArgs e)
        {
            // Only the removed item is unchecked.
            ListViewItem item = (ListViewItem)e.Item;
            item.Checked = false;
        }

        /// <summary>
        /// The custom-filter event fires before any filtering. If a handler sets CancelFilter,
        /// visibility, layout and the ColumnFilterChanged event are all skipped.
        /// </summary>
        private void _columnControl_AfterColumnCustomFilter(object sender, ColumnEventArgs e)
        {
            ColumnCustomFilterEventArgs ev = new ColumnCustomFilterEventArgs(e.Column);
            if (ColumnCustomFilter != null) ColumnCustomFilter(this, ev);

            if (!ev.CancelFilter)
            {
                List<ColumnFilterHandle> lstHandle = _columnControl.FilterHandlers;
                // Each host's visibility is recomputed against every filter handle currently on
                // the column control, not just the column that changed.
                foreach (ListViewItemHost host in _itemHosts) host.Visible = filterItem(host.Item, lstHandle);

                measureAll();
                relocateAll();
                Invalidate();

                if (ColumnFilterChanged != null) ColumnFilterChanged(this, e);
            }
        }

        private void _columnControl_AfterColumnFilter(object sender, ColumnEventArgs e)
        {
            List<ColumnFilterHandle> lstHandle = _columnControl.FilterHandlers;
            foreach (ListViewItemHost host in _itemHosts) host.Visible = filterItem(host.Item, lstHandle);

            measureAll();
            relocateAll();
            Invalidate();

            if (ColumnFilterChanged != null) ColumnFilterChanged(this, e);
        }

        private void _columnControl_AfterColumnResize(object sender, ColumnEventArgs e)
        {
            // Measurement is redone only in Details. Every view still moves the columns by the
            // scroll offset and relocates.
            if (_view == View.Details) measureAll();
            _columnControl.moveColumns(_hScroll.Visible ? -_hScroll.Value : 0);
            relocateAll();
            Invalidate();

            if (ColumnSizeChanged != null) ColumnSizeChanged(this, e);
        }

        private void _columnControl_CheckedChanged(object sender, EventArgs e)
        {
            // _internalThread is true only while the header check box's state is pushed to the
            // items, and false again after the repaint is requested.
            _internalThread = true;

            foreach (ListViewItem item in _items)
            {
                // Every item takes the header's state, and anything other than Checked counts as
                // unchecked. The list's checked collection and, for grouped items, the group's
                // checked collection are kept in step with that state.
                item.setChecked(_columnControl.CheckState == System.Windows.Forms.CheckState.Checked);
                if (item.Checked) _checkedItems.Add(item);
                else _checkedItems.Remove(item);

                if (item.Group != null)
                {
                    if (item.Checked) item.Group.CheckedItems.Add(item);
                    else item.Group.CheckedItems.Remove(item);
                }
            }

            // Group hosts recompute their own check state only after all items are updated,
            // including the default group.
            foreach (ListViewGroupHost groupHost in _groupHosts)
                groupHost.checkCheckedState();

            _defaultGroupHost.checkCheckedState();

            Invalidate();
            _internalThread = false;
        }

        private void _columnControl_ColumnOrderChanged(object sender, ColumnEventArgs e)
        {
            // Column order affects layout only in Details. Other views raise the event without
            // relayout.
            if (_view == View.Details)
            {
                measureAll();
                relocateAll();
                Invalidate();
            }

            if (ColumnOrderChanged != null) ColumnOrderChanged(this, e);
        }

        private void _columns_AfterClear(object sender, CollectionEventArgs e)
        {
            // With no columns left, the horizontal scroll bar is hidden.
            _hScroll.Visible = false;
        }

        private void _columns_AfterInsert(object sender, CollectionEventArgs e)
        {
            // Adding or removing a column re-measures only in Details, but every view relocates
            // and repaints.
            if (_view == View.Details) measureAll();
            relocateAll();
            Invalidate();
        }

        private void _columns_AfterRemove(object sender, CollectionEventArgs e)
        {
            if (_view == View.Details) measureAll();
            relocateAll();
            Invalidate();
        }

        /// <summary>
        /// The slider value is a scroll offset. The first host is moved to clientArea - Value, and
        /// every other host shifts by the same amount. With nothing to move, the method returns
        /// before indexing _itemHosts[0].
        /// </summary>
        private void _slider_ValueChanged(object sender, EventArgs e)
        {
            if (_itemHosts.Count == 0) return;

            if (_slider.Orientation == System.Windows.Forms.Orientation.Horizontal)
            {
                if (_showGroups)
                {
                    // With groups, the anchor is the first group host, or the default group host
                    // when there are none. The same shift is then applied to every group host.
                    int x = _defaultGroupHost.X;
                    if (_groupHosts.Count > 0) x = _groupHosts[0].X;

                    int diff = (int)(_clientArea.X - _slider.Value - x);
                    foreach (ListViewGroupHost host in _groupHosts) host.X += diff;

                    _defaultGroupHost.X += diff;
                }
                else
                {
                    int x = _itemHosts[0].X;

                    // Example: clientArea.X = 10, Value = 50 and first host X = -20 give diff = 10
                    // - 50 + 20 = -20, so every host moves left by 20 and the first lands at -40.
                    int diff = (int)(_clientArea.X - _slider.Value - x);
                    foreach (ListViewItemHost host in _itemHosts) host.X += diff;
                }
            }
            else
            {
                if (_showGroups)
                {
                    int y = _defaultGroupHost.Y;
                    if (_groupHosts.Count > 0) y = _groupHosts[0].Y;

                    int diff = (int)(_clientArea.Y - _slider.Value - y);
                    foreach (ListViewGroupHost host in _groupHosts) host.Y += diff;

                    _defaultGroupHost.Y += diff;
                }
                else
                {
                    int y = _itemHosts[0].Y;

                    int diff = (int)(_clientArea.Y - _slider.Value - y);
                    foreach (ListViewItemHost host in _itemHosts) host.Y += diff;
                }
            }

            Invalidate();
        }

        /// <summary>
        /// The default group's check, collapse and expand notifications are passed on unchanged,
        /// with the list view as sender.
        /// </summary>
        private void _defaultGroup_AfterCheck(object sender, GroupEventArgs e)
        {
            if (DefaultGroupAfterCheck != null) DefaultGroupAfterCheck(this, e);
        }

        private void _defaultGroup_AfterCollapse(object sender, GroupEventArgs e)
        {
            if (DefaultGroupAfterCollape != null) DefaultGroupAfterCollape(this, e);
        }

        private void _defaultGroup_AfterExpand(object sender, GroupEventArgs e)
        {
            if (DefaultGroupAfterExpand != null) DefaultGroupAfterExpand(this, e);
        }

        private void _defaultGroup_BeforeCheck(object sender, GroupEventArgs e)
        {
            if (DefaultGroupBeforeCheck != null) DefaultGroupBeforeCheck(this, e);
        }

        private void _defaultGroup_BeforeCollapse(object sender, GroupEventArgs e)
        {
            if (DefaultGroupBeforeCollapse != null) DefaultGroupBeforeCollapse(this, e);
        }

        private void _defaultGroup_BeforeExpand(object sender, GroupEventArgs e)
        {
            if (DefaultGroupBeforeExpand != null) DefaultGroupBeforeExpand(this, e);
        }

        private void _tooltip_Draw(object sender, DrawEventArgs e)
        {
            // The tooltip is drawn from the _currentToolTip fields, which are then cleared. Popup,
            // which sizes the tip from those same fields, must therefore run before Draw.
            Meldemex.Renderer.ToolTip.drawToolTip(e.Graphics, new System.Drawing.Rectangle((int)e.Rectangle.X, (int)e.Rectangle.Y, (int)e.Rectangle.Width, (int)e.Rectangle.Height), _currentToolTipTitle, _currentToolTip, _currentToolTipImage);
            _currentToolTipTitle = "";
            _currentToolTip = "";
            _currentToolTipImage = null;
        }

        private void _tooltip_Popup(object sender, PopupEventArgs e)
        {
            // The popup size is measured from the same title, text and image that Draw will
            // render, so both must be set before the tooltip opens.
            e.Size = (SizeF)Meldemex.Renderer.ToolTip.measureSize(_currentToolTipTitle, _currentToolTip, _currentToolTipImage);
        }

        private void _txtEditor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape leaves the edit without saving. Enter commits a single-line editor, and
            // Ctrl+Enter commits a multi-line one, so plain Enter can insert a line break there.
            // Each path then calls Focus.
            switch (e.KeyData)
            {
                case Keys.Escape:
                    // Moving focus to the list view takes it from the editor, whose LostFocus
                    // handler hides it.
                    Focus(); // just losefocus
                    break;
                case Keys.Enter:
                    if (!_txtEditor.Multiline)
                    {
                        if (_currentEditedHost != null)
                        {
                            // AfterLabelEdit is raised only when the text actually differs.
                            if (_currentEditedHost.Item.Text != _txtEditor.Text)
                            {
                                _currentEditedHost.Item.Text = _txtEditor.Text;
                                if (AfterLabelEdit != null) AfterLabelEdit(this, new ItemEventArgs(_currentEditedHost.Item));
                            }
                        }

                        Focus();
                    }
                    break;
                case Keys.Control | Keys.Enter:
                    // A multi-line commit follows the same rule as a single-line one: the item
                    // text and AfterLabelEdit change only when the text actually differs.
                    if (_txtEditor.Multiline)
                    {
                        if (_currentEditedHost != null)
                        {
                            if (_currentEditedHost.Item.Text != _txtEditor.Text)
                            {
                                _currentEditedHost.Item.Text = _txtEditor.Text;
                                if (AfterLabelEdit != null) AfterLabelEdit(this, new ItemEventArgs(_currentEditedHost.Item));
                            }
                        }

                        Focus();
                    }
                    break;
            }
        }

        private void _txtEditor_LostFocus(object sender, System.EventArgs e)
        {
            // Hiding on focus loss is what ends every edit, whether it was committed or abandoned.
            _txtEditor.Visible = false;
        }

        private void _frozenItems_AfterClear(object sender, CollectionEventArgs e)
        {
            // Frozen-item changes alter layout only in Details. In other views, these handlers do
            // nothing.
            if (_view == View.Details)
            {
                measureAll();
                relocateAll();
                Invalidate();
            }
        }

        private void _frozenItems_AfterInsert(object sender, CollectionEventArgs e)
        {
            if (_view == View.Details)
            {
                measureAll();
                relocateAll();
                Invalidate();
            }
        }

        private void _frozenItems_AfterRemove(object sender, CollectionEventArgs e)
        {
            if (_view == View.Details)
            {
                measureAll();
                relocateAll();
                Invalidate();
            }
        }

        private void _frozenItems_Clearing(object sender, CollectionEventArgs e)
        {
            // Before the frozen collection empties, every host whose item it still holds is
            // unfrozen. _frozenHosts is then cleared to match.
            foreach (ListViewItemHost host in _itemHosts)
            {
                foreach (ListViewItem item in _frozenItems)
                {
                    if (host.Item == item)
                        host.Frozen = false;
                }
            }
            _frozenHosts.Clear();
        }

        private void _frozenItems_Inserting(object sender, CollectionEventArgs e)
        {
            // Only the first host wrapping the inserted item is marked frozen and added to
            // _frozenHosts. If no host wraps it, nothing changes.
            ListViewItem item = (ListViewItem)e.Item;

            foreach (ListViewItemHost host in _itemHosts)
            {
                if (host.Item == item)
                {
                    host.Frozen = true;
                    _frozenHosts.Add(host);
                    return;
                }
            }
        }

        private void _frozenItems_Removing(object sender, CollectionEventArgs e)
        {
            // The removed item's host is unfrozen and taken out of _frozenHosts if present. The
            // search stops at the first match.
            ListViewItem item = (ListViewItem)e.Item;
            foreach (ListViewItemHost host in _itemHosts)
            {
                if (host.Item == item)
                {
                    host.Frozen = false;
                    if (_frozenHosts.Contains(host)) _frozenHosts.Remove(host);
                    return;
                }
            }
        }
        #endregion

        #region Class(es)
        [Description("Represent a collection of ListViewItem object in a ListView.")]
        public partial class ListViewItemCollection : System.Collections.CollectionBase
        {
            /// <summary>
            /// The owning list view, kept so the collection can reach it.
            /// </summary>
            internal ListView _owner;

            public ListViewItemCollection(ListView owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// The collection's change notifications pass a CollectionEventArgs: Clearing pairs
            /// with AfterClear, Inserting with AfterInsert, and Removing marks a removal.
            /// </summary>
            public event EventHandler<CollectionEventArgs> Clearing;
            public event EventHandler<CollectionEventArgs> AfterClear;
            public event EventHandler<CollectionEventArgs> Inserting;
            public event EventHandler<CollectionEventArgs> AfterInsert;
            public event EventHandler<CollectionEventArgs> Removing;
        }
        #endregion
    }
}
