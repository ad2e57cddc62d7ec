/*
 * Draws a list view's column header strip and turns mouse input on it into hover highlights,
 * tooltips, column resizing, drag reordering, sort toggling, a check-all box and popup menus. Each
 * ColumnHost paints one column inside its own rectangle and tracks that column's hover and press
 * flags, while the header's handlers decide which host is under the pointer. With no button held,
 * MouseMove picks the resize host (VSplit cursor) or the reorder host; MouseDown then starts a
 * resize or a reorder; MouseMove with the left button tracks the drag; and MouseUp commits the new
 * width, swaps the two hosts or cycles the sort order. While a popup is open, _resumePainting is
 * false and _toolStrip_Closed turns it back on. The tooltip fields are filled by mouse moves and
 * emptied after each tooltip draw.
 */
using Meldemex.Renderer;
using System;

namespace Meldemex.Control
{
    public partial class ListView
    {
        private partial class ColumnHeaderControl:System.Windows.Forms.Control
        {
            #region 内部类

            private partial class ColumnHost
            {
                public ColumnHost(ColumnHeader column, ColumnHeaderControl owner)
                {
                    // The host keeps the column itself, not a copy, so draw and mouseMove always
                    // read the column's current Text, Image, SortOrder and flags.
                    _column = column;
                    _owner = owner;
                    // The filter handle is bound to the same column as this host.
                    _filterHandler = new ColumnFilterHandle(_column);
                }
                private ColumnHeader _column;
                /// <summary>
                /// The header that holds this host. draw reads its Enabled and Font, and mouseMove
                /// writes the header's shared tooltip fields and reads its frozen boundary and
                /// option button rectangle.
                /// </summary>
                private ColumnHeaderControl _owner;

                /// <summary>
                /// Bounds of this column in header coordinates. Painting, the 10 px filter split
                /// strip, hit testing in mouseMove and the truncation test in needToolTip are all
                /// measured from it.
                /// </summary>
                private System.Drawing.Rectangle _rect;

                /// <summary>
                /// Chooses the selected blend, but only when the header is enabled and the host is
                /// not hovered, because hover takes priority in draw.
                /// </summary>
                private bool _selected = false;


                /// <summary>
                /// _onHover covers the whole column. _onHoverSplit covers only the 10 px drop-down
                /// strip on the right and can only become true when filtering is enabled.
                /// </summary>
                private bool _onHover = false;
                private bool _onHoverSplit = false;

                /// <summary>
                /// Press flags. In draw they choose the pressed blend for the body or the split
                /// strip, and _onMouseDown also adds the pressed shadow at the end.
                /// </summary>
                private bool _onMouseDown = false;
                private bool _onMouseDownSplit = false;


                private ColumnFilterHandle _filterHandler;

                /// <summary>
                /// Paints in layers: base gradient, hover/pressed/selected overlay, filter split
                /// strip, image, text, sort arrow, then the pressed shadow. The text rectangle is
                /// narrowed by 18 px for an image, 11 for filtering and 9 for a visible sort arrow.
                /// Example: _rect X 100, width 120 with all three gives text X 118 and width 82.
                /// </summary>
                public void draw(System.Drawing.Graphics g)
                {
                    System.Drawing.Rectangle rc = _rect;
                    System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                    System.Drawing.Rectangle rcImage = _rect;
                    // Without filtering the sort arrow sits 8 px from the right edge. With
                    // filtering it moves to Right - 18 so it clears the split strip. For Right 220
                    // that is 212 or 202.
                    int triangleLeft = _rect.Right - 8;
                    if (_column.Image != null)
                    {
                        rcImage.X = rc.X;
                        rcImage.Size = Drawing.scaleImage(_column.Image, 16);
                        // The image's vertical position is found from the two heights only.
                        // Example: row height 24 and image height 16 give Y 4.
                        rcImage.Y = ((_rect.Height - rcImage.Height) / 2);
                        // 18 px are taken from the text area: 16 for the image plus a 2 px gap.
                        rc.X += 18;
                        rc.Width -= 18;
                    }
                    if (_column.EnableFiltering)
                    {
                        // 11 px are reserved for the 10 px filter strip plus its 1 px divider.
                        rc.Width -= 11;
                        triangleLeft = _rect.Right - 18;
                    }
                    // Room for the arrow is reserved only when an arrow will actually be drawn,
                    // which means sorting is enabled and the order is not None.
                    if (!(_column.SortOrder == System.Windows.Forms.SortOrder.None) && _column.EnableSorting)
                        rc.Width -= 9;
                    format.LineAlignment = System.Drawing.StringAlignment.Center;
                    switch (_column.TextAlign)
                    {
                        case System.Windows.Forms.HorizontalAlignment.Center:
                            {
                                format.Alignment = System.Drawing.StringAlignment.Center;
                                break;
                            }
                        case System.Windows.Forms.HorizontalAlignment.Left:
                            {
                                format.Alignment = System.Drawing.StringAlignment.Near;
                                break;
                            }
                        case System.Windows.Forms.HorizontalAlignment.Right:
                            {
                                format.Alignment = System.Drawing.StringAlignment.Far;
                                break;
                            }
                    }
                    // Header text stays on one line, and text that is too long ends in an ellipsis
                    // instead of wrapping.
                    format.FormatFlags |= System.Drawing.StringFormatFlags.NoWrap;
                    format.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;                    

                    // The normal gradient fills every column first, so the overlays below only
                    // need to cover the states that differ from it.
                    System.Drawing.Drawing2D.LinearGradientBrush lgb = new System.Drawing.Drawing2D.LinearGradientBrush(_rect, System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                    lgb.InterpolationColors = Meldemex.Renderer.Column.NormalBlend();
                    g.FillRectangle(lgb, _rect);
                    lgb.Dispose();
                    lgb = null;

                    if (_owner.Enabled)
                    {
                        System.Drawing.Drawing2D.LinearGradientBrush splitlgb = null;
                        // The split strip is the rightmost 10 px of the column, the same strip
                        // mouseMove uses for _onHoverSplit.
                        System.Drawing.Rectangle rcSplit = new System.Drawing.Rectangle(_rect.Right - 10, _rect.Y, 10, _rect.Height);
                        System.Drawing.Pen borderPen = Meldemex.Renderer.Column.NormalBorderPen();
                        // Hover beats selection. Under hover the body uses the pressed or
                        // highlighted blend, and with filtering the strip gets its own blend:
                        // pressed if the strip is pressed, else drop-down highlight when the
                        // pointer is on the strip, else the plain highlight.
                        if (_onHover)
                        {
                            lgb = new System.Drawing.Drawing2D.LinearGradientBrush(_rect, System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Drawing2D.LinearGradientMode.Vertical);

                            if (_column.EnableFiltering)
                            {
                                splitlgb = new System.Drawing.Drawing2D.LinearGradientBrush(rcSplit, System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                                if (_onMouseDownSplit)
                                {
                                    splitlgb.InterpolationColors = Meldemex.Renderer.Column.PressedBlend();
                                }
                                else
                                {
                                    if (_onHoverSplit)
                                        splitlgb.InterpolationColors = Meldemex.Renderer.Column.HLitedDropDownBlend();
                                    else splitlgb.InterpolationColors = Meldemex.Renderer.Column.HLitedBlend();

                                }
                            }

                            if (_onMouseDown)
                                lgb.InterpolationColors = Meldemex.Renderer.Column.PressedBlend();
                            else lgb.InterpolationColors = Meldemex.Renderer.Column.HLitedBlend();

                        }
                        else
                        {
                            if (_selected)
                            {
                                lgb = new System.Drawing.Drawing2D.LinearGradientBrush(_rect, System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Drawing2D.LinearGradientMode.Vertical);

                                lgb.InterpolationColors = Meldemex.Renderer.Column.SelectedBlend();
                            }
                        }
                        // Any overlay means the column is hovered or selected. The border pen then
                        // switches to the active pen, which is used for the filter divider below.
                        if (lgb != null)
                        {
                            borderPen = Meldemex.Renderer.Column.ActiveBorderPen();
                            g.FillRectangle(lgb, _rect);
                            lgb.Dispose();
                        }

                        if (splitlgb != null)
                        {
                            g.FillRectangle(splitlgb, rcSplit);
                            splitlgb.Dispose();
                        }
                        // Filtering adds a vertical divider at Right - 10 and a downward triangle
                        // inside the split strip.
                        if (_column.EnableFiltering)
                        {
                            g.DrawLine(borderPen, _rect.Right - 10, _rect.Y + 1, _rect.Right - 10, _rect.Bottom - 2);
                            Meldemex.Renderer.Drawing.drawTriangle(g, _rect.Right - 8, _rect.Y + (_rect.Height - 6) / 2, System.Drawing.Color.FromArgb(21, 66, 139), System.Drawing.Color.White, Drawing.TriangleDirection.Down);
                        }
                    }
                    else
                    {
                        // When the header is disabled no state overlays are drawn, and only the
                        // filter divider and triangle are shown, in gray.
                        if (_column.EnableFiltering)
                        {
                            g.DrawLine(System.Drawing.Pens.Gray, _rect.Right - 10, _rect.Y + 1, _rect.Right - 10, _rect.Bottom - 2);
                            Meldemex.Renderer.Drawing.drawTriangle(g, _rect.Right - 8, _rect.Y + (_rect.Height - 6) / 2, System.Drawing.Color.Gray, System.Drawing.Color.White, Drawing.TriangleDirection.Down);
                        }
                    }

                    if (_column.Image != null)
                    {
                        // A disabled header draws a gray-scaled copy of the image instead of the
                        // image itself.
                        if (_owner.Enabled) 
                            g.DrawImage(this._column.Image, rcImage);
                        else Drawing.grayScaledImage(_column.Image, rcImage, g);
                    }

                    // The text goes into the narrowed rc, so it never overlaps the image, the sort
                    // arrow or the filter strip.
                    g.DrawString(_column.Text, _owner.Font, _owner.Enabled ? Meldemex.Renderer.Column.TextBrush() : Drawing.DisabledTextBrush(), rc, format);

                    if (_column.EnableSorting)
                    {
                        // Ascending draws an up triangle and Descending a down triangle. None
                        // draws nothing, which matches the width that was not reserved above.
                        switch (_column.SortOrder)
                        {
                            case System.Windows.Forms.SortOrder.Ascending:
                                {
                                    Drawing.drawTriangle(g, triangleLeft, this._rect.Y + (this._rect.Height - 6) / 2, _owner.Enabled ? System.Drawing.Color.FromArgb(21, 66, 139) : System.Drawing.Color.Gray,System.Drawing.Color.White, Drawing.TriangleDirection.Up);
                                    break;
                                }
                            case System.Windows.Forms.SortOrder.Descending:
                                {
                                    Drawing.drawTriangle(g, triangleLeft, this._rect.Y + (this._rect.Height - 6) / 2, _owner.Enabled ? System.Drawing.Color.FromArgb(21, 66, 139) : System.Drawing.Color.Gray, System.Drawing.Color.White, Drawing.TriangleDirection.Down);
                                    break;
                                }
                        }
                    }

                    // The pressed shadow is drawn last so it lies over the text and icons.
                    if (_onMouseDown)
                        Meldemex.Renderer.Column.drawPressedShadow(g, _rect);
                }

                /// <summary>
                /// Draws the ghost of a column being dragged at an arbitrary rect: translucent gray
                /// text (alpha 191 of 255) and a 2 px outline. When canDrop is false it adds a red
                /// circle with a white bar. The text area is narrowed exactly as in draw, so the
                /// text lines up with the real column even though no image or icons are drawn.
                /// </summary>
                public void drawMoved(System.Drawing.Graphics g, System.Drawing.Rectangle rect, bool canDrop)
                {
                    System.Drawing.Rectangle rc = rect;
                    System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                    System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(191, 127, 127, 127));
                    System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(191, 127, 127, 127), 2);

                    if (_column.Image != null)
                    {
                        rc.X += 18;
                        rc.Width -= 18;
                    }
                    if (_column.EnableFiltering)
                        rc.Width -= 11;
                    if (!(_column.SortOrder == System.Windows.Forms.SortOrder.None) && _column.EnableSorting)
                        rc.Width -= 9;
                    format.LineAlignment = System.Drawing.StringAlignment.Center;
                    switch (_column.TextAlign)
                    {
                        case System.Windows.Forms.HorizontalAlignment.Center:
                            {
                                format.Alignment = System.Drawing.StringAlignment.Center;
                                break;
                            }
                        case System.Windows.Forms.HorizontalAlignment.Left:
                            {
                                format.Alignment = System.Drawing.StringAlignment.Near;
                                break;
                            }
                        case System.Windows.Forms.HorizontalAlignment.Right:
                            {
                                format.Alignment = System.Drawing.StringAlignment.Far;
                                break;
                            }
                    }
                    format.FormatFlags |= System.Drawing.StringFormatFlags.NoWrap;
                    format.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;                    

                    g.DrawString(_column.Text, _owner.Font, brush, rc, format);

                    g.DrawRectangle(pen, rect);
                    if (!canDrop)
                    {
                        // The "no drop" circle is a square of side rect.Height - 5, inset 2 px.
                        // Example: height 24 gives a 19 x 19 circle at (X+2, Y+2).
                        System.Drawing.Rectangle arc = new System.Drawing.Rectangle(rect.X + 2, rect.Y+2, rect.Height -5, rect.Height-5);
                        g.FillEllipse(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(191, 255, 0, 0)), arc);
                        g.DrawEllipse(new System.Drawing.Pen(System.Drawing.Color.FromArgb(191, 0, 0,0)), arc);
                        // A 3 px white horizontal bar across the circle's middle, inset 2 px on
                        // the left and 3 px on the right.
                        g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.White,3), arc.X + 2, arc.Y + arc.Height / 2, arc.Right - 3, arc.Y + arc.Height / 2);
                    }
                }
                /// <summary>
                /// Convenience overload that draws the ghost as a valid drop position.
                /// </summary>
                public void drawMoved(System.Drawing.Graphics g, System.Drawing.Rectangle rect)
                { drawMoved(g, rect, true); }

                /// <summary>
                /// Reports whether the column text would be cut off. It applies the same 18/11/9 px
                /// reductions as draw and compares the measured text width with what remains.
                /// Example: 82 px available and 95 px measured returns true.
                /// </summary>
                private bool needToolTip()
                {
                    System.Drawing.Rectangle rc = _rect;
                    if (_column.Image != null)
                    {
                        rc.X += 18;
                        rc.Width -= 18;
                    }
                    if(_column.EnableFiltering)
                        rc.Width -= 11;
                    if (!(_column.SortOrder == System.Windows.Forms.SortOrder.None) && _column.EnableSorting)
                        rc.Width -= 9;

                    return System.Windows.Forms.TextRenderer.MeasureText(_column.Text, _owner.Font).Width > rc.Width;
                }

                /// <summary>
                /// Updates this host's hover flags from a mouse position. It returns true only when
                /// a flag changed, and callers use that to decide whether to repaint and re-show
                /// the tooltip.
                /// </summary>
                public bool mouseMove(System.Windows.Forms.MouseEventArgs e)
                {
                    // The option button is drawn over the right end of the header, so a pointer
                    // over it clears any column hover.
                    if (_owner._owner._showColumnOptions)
                    {
                        if (_owner._optRect.Contains(e.Location))
                        {
                            if (_onHover || _onHoverSplit)
                            {
                                _onHover = false;
                                _onHoverSplit = false;
                                return true;
                            }
                            else
                                return false;
                        }
                    }
                    // A non-frozen column to the left of _frozenRight lies under the frozen
                    // columns, which Paint draws on top. It therefore must not react to the
                    // pointer.
                    if (e.X <= _owner._frozenRight && !_column.Frozen)
                    {
                        if (_onHover || _onHoverSplit)
                        {
                            _onHover = false;
                            _onHoverSplit = false;
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                    {
                        bool isChange = false;
                        // An empty rectangle contains no point, so when filtering is disabled
                        // _onHoverSplit is never set.
                        System.Drawing.Rectangle rcSplit = new System.Drawing.Rectangle(0,0,0,0);
                        if (_column.EnableFiltering)
                            rcSplit = new System.Drawing.Rectangle(_rect.Right - 10, _rect.Y, 10, _rect.Height);

                        if (this._rect.Contains(e.Location))
                        {
                            if (rcSplit.Contains(e.Location))
                            {
                                if (!_onHoverSplit)
                                {
                                    _onHoverSplit = true;
                                    isChange = true;
                                }
                            }
                            else
                            {
                                if (_onHoverSplit)
                                {
                                    _onHoverSplit = false;
                                    isChange = true;
                                }
                            }

                            // Tooltip data is set only on the transition into hover, not on every
                            // move. It uses the column's own tooltip if it has one; otherwise it
                            // uses the column text, but only when needToolTip finds the text
                            // truncated.
                            if (!_onHover)
                            {
                                _onHover = true;
                                _owner._currentToolTipRect = this._rect;
                                if (Meldemex.Renderer.ToolTip.containsToolTip(_column.ToolTipTitle, _column.ToolTip, _column.ToolTipImage))
                                {
                                    _owner._currentToolTip = _column.ToolTip;
                                    _owner._currentToolTipTitle = _column.ToolTipTitle;
                                    _owner._currentToolTipImage = _column.ToolTipImage;
                                }
                                else
                                {
                                    if (needToolTip())
                                        _owner._currentToolTip = _column.Text;
                                }
                                isChange = true;
                            }
                        }
                        else
                        {
                            if (_onHover || _onHoverSplit)
                            {
                                _onHover = false;
                                _onHoverSplit = false;
                                isChange = true;
                            }
                        }
                        return isChange;
                    }
                }
            }
            #endregion

            /// <summary>
            /// Exchanges the places of two hosts in _columnHosts and their X positions. It then sets
            /// each column's display index from that host's new place.
            /// </summary>
            private void swapHost(ColumnHost host1, ColumnHost host2)
            {
                ColumnHost tempHost = host1;
                int tempPosition = 0;
                int index1 = _columnHosts.IndexOf(host1);
                int index2 = _columnHosts.IndexOf(host2);
                _columnHosts[index1] = host2;
                _columnHosts[index2] = host1;
                // Reassigning the parameters only swaps the local names. The X exchange below is
                // symmetric, so each host still ends with the other's former X.
                host1 = host2;
                host2 = tempHost;
                tempPosition = host1.X;
                host1.X = host2.X;
                host2.X = tempPosition;
                // The display index is read back from the list after the swap, so it always
                // matches each host's new place in _columnHosts.
                host1.Column._displayIndex = _columnHosts.IndexOf(host1);
                host2.Column._displayIndex = _columnHosts.IndexOf(host2);
            }

            /// <summary>
            /// 显示筛选器对话框。
            /// </summary>
            private void showFilterPopup(FilterChooser chooser, System.Drawing.Rectangle dropdownRect)
            {
                System.Windows.Forms.ToolStripControlHost chost = null;
                System.Drawing.Point p = System.Drawing.Point.Empty;
                // The width is fixed at 200 because the placement maths below assumes a 200 px
                // popup.
                chooser.Width = 200;
                chost = new System.Windows.Forms.ToolStripControlHost(chooser);
                chost.Padding = new System.Windows.Forms.Padding(0);


                _toolStrip.Items.Clear();
                _toolStrip.Items.Add(chost);

                // The popup's right edge is aligned with the drop-down strip's right edge, 2 px
                // below the header. If that would start left of screen X 0, it is aligned to the
                // strip's left edge instead.
                p = PointToScreen(new System.Drawing.Point(dropdownRect.Right - 200, this.Height + 2));

                if (p.X < 0)
                    p = PointToScreen(new System.Drawing.Point(dropdownRect.X, this.Height + 2));

                // If the popup would run past the bottom of the primary screen's working area, it
                // is flipped above the header, moving up by its own height plus 5 plus the header
                // height.
                if (p.Y + chooser.Height + 5 > System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height)
                    p.Y = p.Y - (chooser.Height + 5 + this.Height);

                // Normal painting is suspended while the popup is open, and _toolStrip_Closed
                // turns it back on. This synchronous paint through CreateGraphics shows the
                // header's current state before the popup takes the input.
                _resumePainting = false;
                System.Windows.Forms.PaintEventArgs pe = null;
                pe = new System.Windows.Forms.PaintEventArgs(this.CreateGraphics(), new System.Drawing.Rectangle(0, 0, Width, Height));
                this.InvokePaint(this, pe);
                pe.Dispose();
                // Kept so that _toolStrip_Closed can read the chooser's Result and raise the
                // matching filter event.
                _shownChooser = chooser;
                _toolStrip.Show(p);
            }

            #region 控件事件
            private void ColumnHeaderControl_DoubleClick(object sender, EventArgs e)
            {
                _toolTip.hide();
                // A double click only counts on a column boundary, where MouseMove set the VSplit
                // cursor and _resizeHost. It sizes the column to its widest sub item, no smaller
                // than MinResize, and pins it to a fixed size.
                if (Cursor == System.Windows.Forms.Cursors.VSplit)
                {
                    if (_resizeHost != null)
                    {
                        int width = _owner.getSubItemMaxWidth(_resizeHost.Column);
                        if (width < _resizeHost.MinResize)
                            width = _resizeHost.MinResize;
                        _resizeHost.Column.SizeType = ColumnSizeType.Fixed;
                        _resizeHost.Column.Width = width;
                    }
                }
            }

            private void ColumnHeaderControl_EnabledChanged(object sender, EventArgs e)
            {
                // draw chooses colours, pens and gray images from Enabled, so the whole strip must
                // be repainted.
                this.Invalidate();
            }

            private void ColumnHeaderControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
            {
                // Left-button targets are checked in priority order: option button, check-all box,
                // resize boundary, draggable column, and otherwise the press is forwarded to the
                // hosts.
                _toolTip.hide();
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    if (_optHover)
                    {
                        // The option button stays drawn as pressed until the popup closes and
                        // _toolStrip_Closed clears _optOnDown.
                        _optOnDown = true;
                        this.Invalidate();
                        _resumePainting = false;
                        OptionControl oc = new OptionControl(this, Meldemex.Renderer.ToolTip.TextFont);

                        System.Windows.Forms.ToolStripControlHost cc = new System.Windows.Forms.ToolStripControlHost(oc);
                        System.Drawing.Point p = PointToScreen(new System.Drawing.Point(_optRect.X, _optRect.Bottom + 1));
                        // The popup opens under the option button and shifts left when it would
                        // pass the right edge of the working area. It flips above the header when
                        // it would pass the bottom edge.
                        if (p.X + oc.Width + 6 > System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width)
                            p.X = p.X - (oc.Width - 4);
                        if (p.Y + oc.Height + 6 > System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height)
                            p.Y = p.Y - (oc.Height + this.Height + 8);
                        _toolStrip.Items.Clear();
                        _toolStrip.Items.Add(cc);
                        _toolStrip.Show(p);
                    }
                    else if (_chkHover)
                    {
                        // Clicking cycles Unchecked or Indeterminate to Checked, and Checked to
                        // Unchecked. CheckedChanged is then raised.
                        if (_chkState == System.Windows.Forms.CheckState.Indeterminate || _chkState == System.Windows.Forms.CheckState.Unchecked)
                            _chkState = System.Windows.Forms.CheckState.Checked;
                        else _chkState = System.Windows.Forms.CheckState.Unchecked;
                        if (_resumePainting)
                            this.Invalidate();
                        if (CheckedChanged != null)
                            CheckedChanged(this, new EventArgs());
                    }
                    else if (Cursor == System.Windows.Forms.Cursors.VSplit)
                    {
                        // _resizeStartX stays fixed for the whole drag, and _resizeCurrentX
                        // follows the clamped guide line. The owner and its children are repainted
                        // so the guide line appears.
                        _onColumnResize = true;
                        _resizeStartX = e.X;
                        _resizeCurrentX = e.X;
                        if (_resumePainting)
                            _owner.Invalidate(true);
                    }
                    else if (_reorderHost != null)
                    {
                        // _reorderHost was chosen by the last button-less MouseMove. Start and
                        // current point are equal here, so MouseUp can tell a plain click, which
                        // toggles sorting, from a drag.
                        _onColumnReorder = true;
                        _reorderStart = e.Location;
                        _reorderCurrent = e.Location;
                        _reorderHost.mouseDown();
                        if (_resumePainting)
                            Invalidate();
                    }
                    else
                    {
                        bool isChange = false;
                        // Because || short-circuits, the hosts after the first one whose mouseDown
                        // returns true do not get mouseDown called.
                        foreach (ColumnHost host in _columnHosts)
                        {
                            if (host.Column.Visible)
                                isChange = isChange || host.mouseDown();

                        }
                    }
                }
            }

            /// <summary>
            /// Clears every hover state when the pointer leaves the header and repaints if any of
            /// them were set.
            /// </summary>
            private void ColumnHeaderControl_MouseLeave(object sender, EventArgs e)
            {
                bool isChange = false;
                _toolTip.hide();
                if (_optHover)
                {
                    _optHover = false;
                    isChange = true;
                }
                if (_chkHover)
                {
                    _chkHover = false;
                    isChange = true;
                }

                foreach (ColumnHost host in _columnHosts)
                {
                    if (host.Column.Visible)
                        isChange = isChange || host.mouseLeave();
                }
                // During a resize the cursor and _resizeHost are kept, so the drag can go on after
                // the pointer leaves the control.
                if (!_onColumnResize)
                {
                    Cursor = System.Windows.Forms.Cursors.Default;
                    _resizeHost = null;
                }
                if (isChange && _resumePainting)
                    Invalidate();
            }

            private void ColumnHeaderControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
            {
                bool isChange;
                // With no button held, every move starts from a clean state: default cursor and no
                // resize or reorder host. The state is then rebuilt from what lies under the
                // pointer.
                if (e.Button == System.Windows.Forms.MouseButtons.None)
                {
                    isChange = false;
                    Cursor = System.Windows.Forms.Cursors.Default;
                    _resizeHost = null;

                    _reorderHost = null;
                    if (_owner._showColumnOptions)
                    {
                        if (_optRect.Contains(e.Location))
                        {
                            if (!_optHover)
                            {
                                _optHover = true;
                                _currentToolTip = "Show column options.";
                                _currentToolTipRect = _optRect;
                                isChange = true;
                            }
                        }
                        else
                        {
                            if (_optHover)
                            {
                                _optHover = false;
                                isChange = true;
                            }
                        }
                    }

                    if (_owner._checkBoxes)
                    {
                        if (_chkRect.Contains(e.Location))
                        {
                            if (!_chkHover)
                            {
                                _chkHover = true;
                                // The check-all tooltip describes what a click would do, which
                                // follows the cycle in MouseDown.
                                if (_chkState == System.Windows.Forms.CheckState.Unchecked|| _chkState == System.Windows.Forms.CheckState.Indeterminate)
                                    _currentToolTip = "Check all items.";
                                else _currentToolTip = "Uncheck all items.";
                                _currentToolTipRect = _chkRect;
                                isChange = true;
                            }
                        }
                        else
                        {
                            if (_chkHover)
                            {
                                _chkHover = false;
                                isChange = true;
                            }
                        }
                    }

                    // Because || short-circuits, once isChange is true the remaining hosts'
                    // mouseMove is not called, so their hover flags are not refreshed on that
                    // move.
                    foreach (ColumnHost host in _columnHosts)
                    {
                        if (host.Column.Visible)
                            isChange = isChange || host.mouseMove(e);
                        // The reorder host is the last hovered non-frozen host whose split strip
                        // is not under the pointer, so a press on the filter strip never starts a
                        // drag.
                        if (host.OnHover && !host.OnHoverSplit)
                        {
                            if (!host.Column.Frozen)
                                _reorderHost = host;
                        }
                    }

                    _reorderTarget = _reorderHost;

                    // A 2 px wide strip at each visible host's Right is the resize grip. Example:
                    // Right 220 grips X 220 to 221. The first host whose grip holds the pointer
                    // wins.
                    System.Drawing.Rectangle arc = new System.Drawing.Rectangle();
                    arc.Size = new System.Drawing.Size(2, this.Height);
                    arc.Y = 0;

                    _onColumnResize = false;

                    foreach (ColumnHost host in _columnHosts)
                    {
                        if (host.Column.Visible)
                        {
                            arc.X = host.Right;
                            if (arc.Contains(e.Location))
                            {
                                Cursor = System.Windows.Forms.Cursors.VSplit;
                                _resizeHost = host;
                                break;
                            }
                        }
                    }

                    // The tooltip is shown only after a state change and only when there is
                    // tooltip content. A change with no content hides any tooltip left from
                    // before.
                    if (isChange && Meldemex.Renderer.ToolTip.containsToolTip(_currentToolTipTitle, _currentToolTip, _currentToolTipImage))
                    {
                        _toolTip.show(this, _currentToolTipRect);
                    }
                    else
                    {
                        if (isChange) _toolTip.hide();
                    }


                    if (isChange && _resumePainting)
                        Invalidate();
                }
                else if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // The resize guide is clamped so the column stays within [MinResize,
                    // MaxResize]. Example: width 100, Min 30, start X 220, dragged to X 140 gives
                    // offset -80, so the guide stops at 220 - 70 = 150.
                    if (Cursor == System.Windows.Forms.Cursors.VSplit)
                    {
                        isChange = false;
                        foreach (ColumnHost host in _columnHosts)
                        {
                            if (host.Column.Visible)
                                isChange = isChange || host.mouseMove(e);
                        }
                        int offset = e.X - _resizeStartX;
                        int tempCurrentX = _resizeCurrentX;

                        if (_resizeHost.Width + offset >= _resizeHost.MinResize && _resizeHost.Width + offset <= _resizeHost.MaxResize)
                        {
                            _resizeCurrentX = e.X;
                        }
                        else
                        {
                            if (_resizeHost.Width + offset < _resizeHost.MinResize)
                                _resizeCurrentX = _resizeStartX - (_resizeHost.Width - _resizeHost.MinResize);
                            else
                                _resizeCurrentX = _resizeStartX + (_resizeHost.MaxResize - _resizeHost.Width);
                        }

                        // Repainting happens only when the guide actually moved or a host's hover
                        // changed.
                        isChange = isChange || tempCurrentX - _resizeCurrentX != 0;

                        if (_resumePainting && isChange)
                            _owner.Invalidate(true);
                    }
                    else if (_onColumnReorder)
                    {
                        _reorderTarget = null;
                        System.Drawing.Rectangle lastRect = new System.Drawing.Rectangle();
                        // Each host's bounds are widened by 2 px to cover its divider. When
                        // several match, the last host that contains the pointer becomes the drop
                        // target.
                        foreach (ColumnHost host in _columnHosts)
                        {
                            if (host.Column.Visible)
                                host.mouseMove(e);
                            lastRect = host.Bounds;
                            lastRect.Width += 2;
                            if (lastRect.Contains(e.Location))
                                _reorderTarget = host;
                        }

                        // The pointer may be above or below the header, so the search is repeated
                        // at the same X with Y fixed at 10. At the same time the first and last
                        // non-frozen visible hosts are tracked.
                        if (_reorderTarget == null)
                        {
                            System.Drawing.Point pp = new System.Drawing.Point(e.X, 10);
                            ColumnHost firstHost = null;
                            ColumnHost lastHeader = null;
                            foreach (ColumnHost host in _columnHosts)
                            {
                                if (host.Column.Visible)
                                {
                                    if (!host.Column.Frozen)
                                    {
                                        if (firstHost == null)
                                            firstHost = host;
                                        lastHeader = host;
                                    }

                                    lastRect = host.Bounds;
                                    lastRect.Width += 2;

                                    if (lastRect.Contains(pp))
                                    {
                                        _reorderTarget = host;
                                        break;
                                    }
                                }
                            }

                            // A pointer left of every column drops onto the first movable column,
                            // and one right of every column drops onto the last.
                            if (_reorderTarget == null)
                            {
                                if (e.X < firstHost.X)
                                    _reorderTarget = firstHost;
                                if (e.X > lastHeader.Right)
                                    _reorderTarget = lastHeader;
                            }
                        }

                        _reorderCurrent = e.Location;
                        if (_resumePainting)
                            Invalidate();
                    }
                }
            }

            private void ColumnHeaderControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
            {
                // The width is committed from the guide offset. Example: bounds width 100, guide
                // at 150 and start at 220 give 30. AfterColumnResize is raised before _resizeHost
                // is cleared, because the event needs the column.
                if (_onColumnResize)
                {
                    int offset = _resizeCurrentX - _resizeStartX;
                    _resizeHost.Column.Width = _resizeHost.Bounds.Width + offset;
                    _resizeHost.Column.SizeType = ColumnSizeType.Fixed;
                    Cursor = System.Windows.Forms.Cursors.Default;
                    _onColumnResize = false;
                    if (_resumePainting)
                        _owner.Invalidate(true);

                    if (AfterColumnResize != null)
                        AfterColumnResize(this, new ColumnEventArgs(_resizeHost.Column));

                    _resizeHost = null;
                }
                else if (_onColumnReorder)
                {
                    bool isReorder = false;


                    _onColumnReorder = false;

                    // A press with no movement is a click. A press that did move swaps the
                    // columns, but only when it ended on a different, non-frozen column.
                    if (_reorderStart != _reorderCurrent)
                    {
                        if (_reorderHost != _reorderTarget)
                        {
                            if (!_reorderTarget.Column.Frozen)
                            {
                                swapHost(_reorderHost, _reorderTarget);
                                isReorder = true;
                            }
                        }
                    }
                    else 
                    {
                        if (_reorderHost.Column.EnableSorting)
                        {
                            // A click cycles None or Descending to Ascending, and Ascending to
                            // Descending. A column with sorting disabled ignores the click.
                            switch (_reorderHost.Column.SortOrder)
                            {
                                case System.Windows.Forms.SortOrder.None:
                                case System.Windows.Forms.SortOrder.Descending:
                                    {
                                        _reorderHost.Column.SortOrder = System.Windows.Forms.SortOrder.Ascending;
                                        break;
                                    }
                                case System.Windows.Forms.SortOrder.Ascending:
                                    {
                                        _reorderHost.Column.SortOrder = System.Windows.Forms.SortOrder.Descending;
                                        break;
                                    }
                            }
                        }
                    }
                    // The header is repainted even when nothing changed, so the drag ghost is
                    // removed.
                    Invalidate();
                    if (isReorder)
                        if (ColumnOrderChanged != null)
                            ColumnOrderChanged(this, new ColumnEventArgs(_reorderHost.Column));
                    _reorderHost = null;
                    _reorderTarget = null;
                }
                else
                {
                    bool isChange = false;
                    // Because || short-circuits, once one host's mouseUp returns true the later
                    // hosts are not called.
                    foreach (ColumnHost host in _columnHosts)
                        isChange = isChange || host.mouseUp();
                    if (isChange && _resumePainting)
                        Invalidate();
                }
            }

            /// <summary>
            /// Paint order sets what lies on top: background, the non-frozen columns, the frozen
            /// columns over them, the option button, the left check/row-number strip, the resize
            /// guide, the drag ghost, and finally the outer border.
            /// </summary>
            private void ColumnHeaderControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
            {
                int left = 0;
                System.Drawing.Rectangle rc = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);
                System.Drawing.Drawing2D.LinearGradientBrush lgb = new System.Drawing.Drawing2D.LinearGradientBrush(rc, System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                lgb.InterpolationColors = Column.NormalBlend();
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                
                e.Graphics.FillRectangle(lgb, rc);
                lgb.Dispose();
                foreach (ColumnHost host in _columnHosts)
                {
                    // Frozen columns are drawn in a second pass so they cover any non-frozen
                    // columns scrolled beneath them, which matches the hit test in
                    // ColumnHost.mouseMove.
                    if (host.Column.Visible && !host.Column.Frozen)
                    {
                        left = host.Right;
                        host.draw(e.Graphics);
                        e.Graphics.DrawLine(Column.NormalBorderPen(), left, 4, left, this.Height - 5);
                        e.Graphics.DrawLine(System.Drawing.Pens.White, left + 1, 4, left + 1, this.Height - 5);
                    }
                }

                foreach (ColumnHost host in _columnHosts)
                {
                    if (host.Column.Visible && host.Column.Frozen)
                    {
                        left = host.Right;
                        host.draw(e.Graphics);
                        e.Graphics.DrawLine(Column.NormalBorderPen(), left, 4, left, this.Height - 5);
                        e.Graphics.DrawLine(System.Drawing.Pens.White, left + 1, 4, left + 1, this.Height - 5);
                    }
                }

                if (_owner._showColumnOptions)
                {
                    System.Drawing.Pen p = Column.NormalBorderPen();
                    System.Drawing.Drawing2D.LinearGradientBrush lb = new System.Drawing.Drawing2D.LinearGradientBrush(_optRect,System.Drawing.Color.Black,System.Drawing.Color.White, System.Drawing.Drawing2D.LinearGradientMode.Vertical);

                    if (_optHover)
                    {
                        if (_optOnDown)
                            lb.InterpolationColors = Column.PressedBlend();
                        else lb.InterpolationColors = Column.HLitedBlend();
                          p = Column.ActiveBorderPen();
                    }
                    else
                    {
                        lb.InterpolationColors = Column.NormalBlend();
                    }
                    e.Graphics.FillRectangle(lb, _optRect);
                    lb.Dispose();

                    e.Graphics.DrawLine(p, _optRect.X, 0, _optRect.X, this.Height);
                    e.Graphics.DrawLine(System.Drawing.Pens.White, _optRect.X + 1, 0, _optRect.X + 1, this.Height);
                    Drawing.drawTriangle(e.Graphics, _optRect,Enabled? System.Drawing.Color.FromArgb(21, 66, 139) : System.Drawing.Color.Gray, System.Drawing.Color.White, Drawing.TriangleDirection.Down);
                    p.Dispose();
                }
                if (_owner._checkBoxes || (_owner._rowNumbers && _owner._view == Control.View.Details))
                {
                    // The left strip is 22 px for the checkbox plus the measured width of the item
                    // count plus 2 px for row numbers. Example: checkboxes on and a count
                    // measuring 30 px give 22 + 32 = 54.
                    int tempLeft = 0;
                    if (_owner._checkBoxes)
                        tempLeft += 22;
                    if (_owner._rowNumbers && _owner._view == Control.View.Details)
                        tempLeft += (int)e.Graphics.MeasureString(_owner._items.Count.ToString(), _owner.Font).Width + 2;
                    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, tempLeft, this.Height);
                    System.Drawing.Pen p = Column.NormalBorderPen();
                    System.Drawing.Drawing2D.LinearGradientBrush lb = new System.Drawing.Drawing2D.LinearGradientBrush(rect, System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                    lb.InterpolationColors = Column.NormalBlend();
                    e.Graphics.FillRectangle(lb, rect);
                    lb.Dispose();

                    e.Graphics.DrawLine(p, rect.Right - 1, 0, rect.Right - 1, this.Height);
                    e.Graphics.DrawLine(System.Drawing.Pens.White, rect.Right, 0, rect.Right, this.Height);
                    if (_owner._checkBoxes)
                        CheckBox.drawCheckBox(e.Graphics, _chkRect, _chkState, 14, Enabled, _chkHover);
                    p.Dispose();
                }
                // The resize guide is a black line at the clamped _resizeCurrentX set by
                // MouseMove.
                if (_onColumnResize)
                    e.Graphics.DrawLine(System.Drawing.Pens.Black, _resizeCurrentX, 0, _resizeCurrentX, this.Height);
                if (_onColumnReorder)
                {
                    // The ghost is the dragged column's bounds moved by the horizontal drag
                    // distance only. It is drawn in the "no drop" style when the current target is
                    // frozen.
                    System.Drawing.Rectangle arc = _reorderHost.Bounds;
                    arc.X += _reorderCurrent.X - _reorderStart.X;
                    _reorderHost.drawMoved(e.Graphics, arc, _reorderTarget.Column.Frozen ? false : true);
                }
                // The border is drawn at Width - 1 and Height - 1 so the right and bottom lines
                // fall inside the client area.
                e.Graphics.DrawRectangle(Column.NormalBorderPen(), 0, 0, Width - 1, Height - 1);
            }

            private void ColumnHeaderControl_Resize(object sender, EventArgs e)
            {
                // The option button is the rightmost 10 px of the header at full height. After
                // that the hosts are laid out again for the new size.
                _optRect = new System.Drawing.Rectangle(Right - 10, 0, 10, Height);
                relocateHosts();
            }

            private void _toolStrip_Closed(object sender, System.Windows.Forms.ToolStripDropDownClosedEventArgs e)
            {
                // Runs for both the option popup and the filter popup. It undoes the pressed
                // option button and the suspended painting set when the popup opened.
                _optOnDown = false;
                _resumePainting = true;
                this.Invalidate();
                if (_shownChooser != null)
                {
                    // A Cancel result raises nothing. OK raises AfterColumnFilter, and any other
                    // result raises AfterColumnCustomFilter, each with the chooser's column.
                    if (_shownChooser.Result != FilterChooserResult.Cancel)
                    {
                        if (_shownChooser.Result == FilterChooserResult.OK)
                        {
                            if(AfterColumnFilter != null)
                                AfterColumnFilter(this, new ColumnEventArgs(_shownChooser.FilterHandle.Column));
                        }
                        else
                        {
                            if(AfterColumnCustomFilter != null)
                                AfterColumnCustomFilter(this,new ColumnEventArgs(_shownChooser.FilterHandle.Column));
                        }
                    }
                    // The chooser is disposed and the field cleared, so a later close of the
                    // option popup does not raise filter events again.
                    _shownChooser.Dispose();
                    _shownChooser = null;
                }
                
            }

            private void _toolTip_Draw(object sender, DrawEventArgs e)
            {
                // The tooltip fields are emptied after drawing. Because mouseMove fills them only
                // when hover starts, a later tooltip cannot show stale text.
                Meldemex.Renderer.ToolTip.drawToolTip(e.Graphics, new System.Drawing.Rectangle((int)e.Rectangle.X, (int)e.Rectangle.Y, (int)e.Rectangle.Width, (int)e.Rectangle.Height), _currentToolTipTitle, _currentToolTip, _currentToolTipImage);
                _currentToolTipTitle = "";
                _currentToolTip = "";
                _currentToolTipImage = null;
            }

            private void _toolTip_Popup(object sender, PopupEventArgs e)
            {
                // The popup size is measured from the same three fields that Draw will use, and it
                // must run before Draw empties them.
                e.Size = Meldemex.Renderer.ToolTip.measureSize(_currentToolTipTitle, _currentToolTip, _currentToolTipImage);
            }
            #endregion
        }
    }
}
