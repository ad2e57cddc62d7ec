/*
 * Paints one list item of the owning ListView for each view mode: details (split into frozen and
 * unfrozen column halves), list, tile, icon or thumbnail, and preview, plus a preview card with a
 * reflection. Each draw method first returns early when the host is hidden, lies outside the
 * owner's visible area or, in the details methods, belongs to a collapsed group. It then fills a
 * highlight, draws the image, text and check box. The highlight's gradient and border come from
 * the ListItem renderer, picked from the pressed, selected, hover and focus flags. The methods
 * read the host's and owner's state and change only the Graphics object, whose Transform
 * drawPreviewImage switches and then restores.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using Meldemex.Renderer;

namespace Meldemex.Control
{
    public partial class ListView : System.Windows.Forms.Control
    {
        private partial class ListViewItemHost
        {
            #region public methods
            #region drawing methods
            [Description("Draw ListViewSubItems that associated with all unfrozen columns.")]
            public void drawUnFrozen(Graphics g, int frozenCount)
            {
                // Cheap culling comes first, so nothing is allocated for items that cannot show:
                // hidden hosts, hosts starting past the owner's width or height, and hosts whose
                // Bottom or Right is negative.
                if (!_visible)
                    return;
                if (_location.X > _owner.Width || _location.Y > _owner.Height)
                    return;
                if (Bottom < 0 || Right < 0)
                    return;
                // In grouped mode the whole row is skipped while its group is collapsed, even
                // though the host itself may still be flagged visible.
                if (_owner._showGroups)
                    if (_groupHost.Group.IsCollapsed)
                        return;
                // Full-row highlighting paints one gradient band across the unfrozen column area
                // instead of letting each sub item paint its own background.
                if (_owner._fullRowSelect)
                    if (_selected | _onHover)
                    {
                        // The band takes its horizontal extent from the column control's unfrozen
                        // rectangle and its vertical extent from this row. For example, an
                        // unfrozen rectangle at X=120 and Width=400 with the row at Y=60 and
                        // Height=22 gives a band of (120, 60, 400, 22).
                        Rectangle rect = _owner._columnControl.UnFrozenRectangle;
                        rect.Y = _location.Y;
                        rect.Height = _size.Height;
                        GraphicsPath gp=null;
                        // When frozen columns are also drawn, two of the radii passed are 0
                        // instead of 2. This changes the corner rounding so the unfrozen band
                        // meets the frozen band drawn by drawFrozen.
                        if (frozenCount > 0)
                            gp = Drawing.roundedRectangle(rect, 0, 2, 0, 2);
                        else
                            gp = Drawing.roundedRectangle(rect, 2, 2, 2, 2);
                        // The Black-to-White end colors are only placeholders for the constructor.
                        // InterpolationColors below replaces them with the blend for the current
                        // state.
                        LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Black, Color.White, LinearGradientMode.Vertical);
                        Pen pen = null;
                        // State priority: pressed wins over everything. Then, if selected, hover
                        // gives the selected-highlight look, a focused owner gives the selected
                        // look, and an unfocused owner gives the blurred-selection look. The
                        // remaining case, hover without selection, gives the hot-tracked look.
                        // Every branch assigns pen, so the DrawPath and Dispose calls below always
                        // get a pen.
                        if (_onMouseDown)
                        {
                            brush.InterpolationColors = ListItem.PressedBlend();
                            pen = ListItem.PressedBorderPen();
                        }
                        else
                            if (_selected)
                            if (_onHover)
                            {
                                brush.InterpolationColors = ListItem.SelectedHLiteBlend();
                                pen = ListItem.SelectedHLiteBorderPen();
                            }
                            else
                                if (_owner.Focused)
                                {
                                    brush.InterpolationColors = ListItem.SelectedBlend();
                                    pen = ListItem.SelectedBorderPen();
                                }
                                else
                                {
                                    brush.InterpolationColors = ListItem.SelectedBlurBlend();
                                    pen = ListItem.SelectedBlurBorderPen();
                                }
                        else
                        {
                            brush.InterpolationColors = ListItem.HLitedBlend();
                            pen = ListItem.HLitedBorderPen();
                        }
                        // Fill then stroke, so the border stays on top of the gradient. Both the
                        // brush and the pen are created per call and disposed right after use.
                        g.FillPath(brush, gp);
                        g.DrawPath(pen, gp);
                        brush.Dispose();
                        pen.Dispose();
                    }
                // isFirst marks the first sub item actually drawn on this side. When frozen
                // columns exist, the unfrozen half never contains the row's leading cell, so it
                // starts false.
                bool isFirst = (frozenCount == 0);
                int index;
                foreach (ColumnHeader ch in _owner._columnControl.UnFrozenColumns)
                {
                    // Sub item hosts are indexed by the column's position in the owner's column
                    // collection, not by display order. A column whose index is -1 or at least the
                    // number of sub item hosts is silently skipped and does not clear isFirst.
                    index = _owner._columns.IndexOf(ch);
                    if (index >= 0 && index < _subItemHosts.Count)
                    {
                        // The first argument passed is whether full-row select is off. The second
                        // is true only for the first drawn cell of a selected row.
                        _subItemHosts[index].draw(g, !_owner._fullRowSelect, isFirst && _selected);
                        isFirst = false;
                    }
                }
            }

            [Description("Draw ListViewSubItems that associated with all frozen columns.")]
            public void drawFrozen(Graphics g, int unfrozenCount)
            {
                if (!_visible)
                    return;
                // Unlike drawUnFrozen, this culls against the owner's client area rectangle rather
                // than the control's Width and Height.
                if (_location.X > _owner._clientArea.Right || _location.Y > _owner._clientArea.Bottom)
                    return;
                if (Bottom < 0 || Right < 0)
                    return;
                if (_owner._showGroups)
                    if (_groupHost.Group.IsCollapsed)
                        return;
                if (_owner._fullRowSelect)
                    if (_selected | _onHover)
                    {
                        // Same band construction as the unfrozen half, but taken from the frozen
                        // rectangle. One pixel is trimmed from its width.
                        Rectangle rect = _owner._columnControl.FrozenRectangle;
                        rect.Y = _location.Y;
                        rect.Height = _size.Height;
                        rect.Width -= 1;
                        GraphicsPath gp = null;
                        // The mirror image of drawUnFrozen: when unfrozen columns follow, the
                        // other pair of radii is set to 0, so the two bands meet.
                        if (unfrozenCount > 0)
                            gp = Drawing.roundedRectangle(rect, 2, 0, 2, 0);
                        else
                            gp = Drawing.roundedRectangle(rect, 2, 2, 2, 2);
                        LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Black, Color.White, LinearGradientMode.Vertical);
                        Pen pen = null;
                        // Same state priority as drawUnFrozen: pressed, then selected with hover,
                        // focus or blur, then hover alone.
                        if (_onMouseDown)
                        {
                            brush.InterpolationColors = ListItem.PressedBlend();
                            pen = ListItem.PressedBorderPen();
                        }
                        else
                            if (_selected)
                            if (_onHover)
                            {
                                brush.InterpolationColors = ListItem.SelectedHLiteBlend();
                                pen = ListItem.SelectedHLiteBorderPen();
                            }
                            else
                                if (_owner.Focused)
                                {
                                    brush.InterpolationColors = ListItem.SelectedBlend();
                                    pen = ListItem.SelectedBorderPen();
                                }
                                else
                                {
                                    brush.InterpolationColors = ListItem.SelectedBlurBlend();
                                    pen = ListItem.SelectedBlurBorderPen();
                                }
                        else
                        {
                            brush.InterpolationColors = ListItem.HLitedBlend();
                            pen = ListItem.HLitedBorderPen();
                        }
                        g.FillPath(brush, gp);
                        g.DrawPath(pen, gp);
                        brush.Dispose();
                        pen.Dispose();
                    }
                // The frozen side always holds the row's leading cell, so isFirst starts true. The
                // non-short-circuit & gives the same result as && here.
                bool isFirst = true;
                int index;
                foreach (ColumnHeader ch in _owner._columnControl.FrozenColumns)
                {
                    index = _owner._columns.IndexOf(ch);
                    if (index >= 0 && index < _subItemHosts.Count)
                    {
                        _subItemHosts[index].draw(g, !_owner._fullRowSelect, isFirst & _selected);
                        isFirst = false;
                    }
                }
            }
            /// <summary>
            /// List mode lays the row out left to right: an optional 22-pixel check box slot, a
            /// 20-pixel small-image slot, and then the text in whatever width remains.
            /// </summary>
            [Description("Draw ListViewItem on List view mode.")]
            public void drawList(Graphics g, bool drawCheckBox)
            {
                if (!_visible)
                    return;
                if (_location.X > _owner._clientArea.Right || _location.Y > _owner._clientArea.Bottom)
                    return;
                // Unlike the details methods, this uses the host's own location and size for
                // culling and the highlight, and rejects rectangles ending left of or above the
                // client area.
                Rectangle rect = new Rectangle(_location, _size);
                if (rect.Right < _owner._clientArea.X || rect.Bottom < _owner._clientArea.Y)
                    return;
                Rectangle r1 = rect;
                Rectangle r2 = new Rectangle(0, 0, 0, 0);
                // The text is vertically centered, left-aligned, single line, and trimmed with an
                // ellipsis. LineLimit is added only when the owner disallows multiline text, which
                // suppresses partially visible lines.
                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Near;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.FormatFlags |= StringFormatFlags.NoWrap;
                if (!_owner._allowMultiline)
                    sf.FormatFlags |= StringFormatFlags.LineLimit;
                // Example: a row at X=10 and Width=200 with check boxes on gives a check box slot
                // from X=10. The text then starts at X=52 (10 + 22 + 20) with Width 158 (200 - 22
                // - 20).
                if (_owner._checkBoxes)
                {
                    r1.X += 22;
                    r1.Width -= 22;
                }
                r2 = r1;
                r2.Width = 20;
                // The image slot is 20 pixels wide. getImageRectangle fits the small image into it
                // using a size of 16.
                r2 = Drawing.getImageRectangle(_item.SmallImage, r2, 16);
                r1.X += 20;
                r1.Width -= 20;
                // Selected or hovered rows get a gradient highlight with rounded corners. Any
                // other row is filled flat with the item's own BackColor.
                if (_selected || _onHover)
                {
                    GraphicsPath path = Drawing.roundedRectangle(rect, 2, 2, 2, 2);
                    LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Black, Color.White, LinearGradientMode.Vertical);
                    Pen pen = null;
                    if (_onMouseDown)
                    {
                        brush.InterpolationColors = ListItem.PressedBlend();
                        pen = ListItem.PressedBorderPen();
                    }
                    else
                        if (_selected)
                        if (_onHover)
                        {
                            brush.InterpolationColors = ListItem.SelectedHLiteBlend();
                            pen = ListItem.SelectedHLiteBorderPen();
                        }
                        else
                            if (_owner.Focused)
                            {
                                brush.InterpolationColors = ListItem.SelectedBlend();
                                pen = ListItem.SelectedBorderPen();
                            }
                            else
                            {
                                brush.InterpolationColors = ListItem.SelectedBlurBlend();
                                pen = ListItem.SelectedBlurBorderPen();
                            }
                    else
                    {
                        brush.InterpolationColors = ListItem.HLitedBlend();
                        pen = ListItem.HLitedBorderPen();
                    }
                    g.FillPath(brush, path);
                    g.DrawPath(pen, path);
                    brush.Dispose();
                    pen.Dispose();
                }
                else
                    g.FillRectangle(new SolidBrush(_item.BackColor), rect);
				// The check box is shown only while hovering, selected or checked, so unchecked
				// boxes stay hidden on idle rows. Its state and hover look come from the item and
				// _onHoverCheck.
				if ((_onHover || _selected || _item.Checked) && _owner._checkBoxes)
					Meldemex.Renderer.CheckBox.drawCheckBox(g, _checkRect, _item.Checked ? CheckState.Checked : CheckState.Unchecked
                        ,14, _owner.Enabled,_onHoverCheck);
                // When the owner is disabled, images are drawn through grayScaledImage instead of
                // DrawImage, and text is drawn in gray.
                if (_item.SmallImage != null)
                    if (_owner.Enabled)
                        g.DrawImage(_item.SmallImage, r2);
                    else
                        Drawing.grayScaledImage(_item.SmallImage, r2, g);
				g.DrawString(_item.Text, _item.Font, _owner.Enabled ? new SolidBrush(_item.Color) : Brushes.Gray, r1, sf);
				sf.Dispose();
            }

            /// <summary>
            /// Forwards with false. The flag does not affect what the full overload draws.
            /// </summary>
            public void drawList(Graphics g)
            {
                drawList(g, false);
            }
            /// <summary>
            /// Tile mode puts a square image slot, _tileHeight wide, at the left. It stacks up to a
            /// few lines of text beside it, vertically centered within the tile.
            /// </summary>
            [Description("Draw ListViewItem on Tile view mode.")]
            public void drawTile(Graphics g, bool drawCheckBox)
            {
                if (!_visible)
                    return;
                if (_location.X > _owner._clientArea.Right || _location.Y > _owner._clientArea.Bottom)
                    return;
                Rectangle rect = new Rectangle(_location, _size);
                if (rect.Right < _owner._clientArea.X || rect.Bottom < _owner._clientArea.Y)
                    return;
                Rectangle r1 = rect;
                Rectangle r2 = new Rectangle(0, 0, 0, 0);
                r2 = r1;
                r2.Width = _tileHeight;
                // The tile image is fitted into the slot using a size of 48. The text column
                // starts right after the slot and is _tileHeight narrower than the tile.
                r2 = Drawing.getImageRectangle(_item.TileImage, r2, 48);
                r1.X += _tileHeight;
                r1.Width -= _tileHeight;
                // Same highlight rules and state priority as the other modes. Unhighlighted tiles
                // use a flat BackColor fill.
                if (_selected || _onHover)
                {
                    GraphicsPath path = Drawing.roundedRectangle(rect, 2, 2, 2, 2);
                    LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Black, Color.White, LinearGradientMode.Vertical);
                    Pen pen = null;
                    if (_onMouseDown)
                    {
                        brush.InterpolationColors = ListItem.PressedBlend();
                        pen = ListItem.PressedBorderPen();
                    }
                    else
                        if (_selected)
                        if (_onHover)
                        {
                            brush.InterpolationColors = ListItem.SelectedHLiteBlend();
                            pen = ListItem.SelectedHLiteBorderPen();
                        }
                        else
                            if (_owner.Focused)
                            {
                                brush.InterpolationColors = ListItem.SelectedBlend();
                                pen = ListItem.SelectedBorderPen();
                            }
                            else
                            {
                                brush.InterpolationColors = ListItem.SelectedBlurBlend();
                                pen = ListItem.SelectedBlurBorderPen();
                            }
                    else
                    {
                        brush.InterpolationColors = ListItem.HLitedBlend();
                        pen = ListItem.HLitedBorderPen();
                    }
                    g.FillPath(brush, path);
                    g.DrawPath(pen, path);
                    brush.Dispose();
                    pen.Dispose();
                }
                else
                    g.FillRectangle(new SolidBrush(_item.BackColor), rect);
                if (_item.TileImage != null)
                    if (_owner.Enabled)
                        g.DrawImage(_item.TileImage, r2);
                    else
                        Drawing.grayScaledImage(_item.TileImage, r2, g);
                // The first pass only measures. It finds how many texts, starting with the item
                // text at index 0, fit in the tile height. It also sums their height into yOffset,
                // which the second pass needs to center the block.
                int i = 0;
                int yOffset = 0;
                StringFormat sf = new StringFormat();
                Font font = null;
                SizeF textSize = new SizeF();
                string text = "";
                int lineCount = 0;
                int l;
                int w;
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Near;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                if (!_owner._allowMultiline)
                    sf.FormatFlags |= StringFormatFlags.LineLimit;
                // Measuring stops at the first of: no more sub item hosts or columns, the
                // accumulated height reaching the tile height, or three or more lines counted.
                while (i < _subItemHosts.Count && i < _owner._columns.Count && yOffset < _size.Height && lineCount < 3)
                {
                    if (_item.UseItemStyleForSubItems)
                        font = _item.Font;
                    else
                        font = _item.SubItems[i].Font;
                    // Index 0 is the item's own Text. Later indexes use the owner's getValueString
                    // on the sub item's Value for that column. With UseItemStyleForSubItems every
                    // line uses the item font.
                    if (i == 0)
                        text = _item.Text;
                    else
                        text = _owner.getValueString(_item.SubItems[i].Value, i);
                    if (!string.IsNullOrEmpty(text))
                    {
                        // The item text may take up to two font heights, while the others get one.
                        // The lines-filled out value feeds the three-line cap, and the
                        // characters-fitted value is ignored.
                        textSize = _owner._gObj.MeasureString(text, font, new SizeF(r1.Width, font.Height * (i == 0 ? 2 : 1)), sf, out w, out l);
                        // A text that would overflow the tile stops measuring without being
                        // counted. Empty texts add no height but still advance the index.
                        if (yOffset + textSize.Height > _size.Height)
                        {
                            break;
                        }
                        yOffset += (int)textSize.Height;
                        lineCount += l;
                    }
                    i++;
                    // The condition is always true after the increment, so every text after the
                    // first is measured with NoWrap. Only the item text can wrap onto a second
                    // line.
                    if (i > 0)
                        sf.FormatFlags |= StringFormatFlags.NoWrap;
                }
                // After the loop, i points one past the last text that was counted. Stepping back
                // gives the last index to draw. For example, measuring indexes 0 and 1 and then
                // overflowing on 2 leaves i at 2, so i becomes 1. If overflow happens on index 0,
                // the clamp keeps i at 0, so the item text is still drawn in the second pass.
                i--;
                if (i < 0)
                    i = 0;
                sf.Dispose();
                // A fresh StringFormat is needed because the first pass left NoWrap set. The
                // second pass must start over with wrapping allowed for index 0.
                sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Near;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                if (!_owner._allowMultiline)
                    sf.FormatFlags |= StringFormatFlags.LineLimit;
                int j = 0;
                // Centering: with a tile height of 60 and measured texts totalling 40, drawing
                // starts 10 pixels below the tile's top.
                int acY = _location.Y + (_size.Height - yOffset) / 2;
                while (j <= i)
                {
                    if (_item.UseItemStyleForSubItems)
                        font = _item.Font;
                    else
                        font = _item.SubItems[j].Font;
                    if (j == 0)
                        text = _item.Text;
                    else
                        text = _owner.getValueString(_item.SubItems[j].Value, j);
                    if (!string.IsNullOrEmpty(text))
                    {
                        // Each text is measured again with the same limits, and the sub item host
                        // draws it in a rectangle exactly that tall. acY then moves down by that
                        // height, matching the first pass's layout.
                        textSize = _owner._gObj.MeasureString(text, font, new SizeF(r1.Width, font.Height * (j == 0 ? 2 : 1)), sf);
                        _subItemHosts[j].draw(g, new Rectangle(r1.X, acY, r1.Width, (int)textSize.Height), sf);
                        acY += (int)textSize.Height;
                    }
                    j++;
                    if (j > 0)
                        sf.FormatFlags |= StringFormatFlags.NoWrap;
                }
                sf.Dispose();
                // The check box is painted last, on top of the tile's image and text.
                if ((_onHover || _selected || _item.Checked) && _owner._checkBoxes)
                    Meldemex.Renderer.CheckBox.drawCheckBox(g, _checkRect, _item.Checked ? CheckState.Checked : CheckState.Unchecked
                        , 14, _owner.Enabled, _onHoverCheck);

            }

            public void drawTile(Graphics g)
            {
                drawTile(g, false);
            }

            /// <summary>
            /// Icon and thumbnail modes stack a centered image over centered text. They differ only
            /// in image size and in which image property is used.
            /// </summary>
            [Description("Draw ListViewItem on Icon or Thumbnail view mode.")]
            public void drawIconThumbnail(Graphics g, bool drawCheckBox)
            {
                if (!_visible)
                    return;
                if (_location.X > _owner._clientArea.Right || _location.Y > _owner._clientArea.Bottom)
                    return;
                Rectangle rect =
                new Rectangle(_location, _size);
                // The image edge comes from the owner's icon size in Icon view and from the
                // thumbnail size otherwise.
                int imageSize =
                _owner._view == View.Icon ? _owner._iconSize : _owner._thumbnailSize;
                SizeF s;
                // A selected item grows downward so its full text fits. Example: imageSize 48, a
                // measured text height of 30 and a host height of 80 give a needed height of 48 +
                // 10 + 3 + 30 = 91, so the drawn rectangle becomes 91 tall. Unselected items keep
                // their size, and the text is trimmed.
                if (_selected)
                {
                    s = getTextSize(_size.Width - 6, _maxTextHeight);
                    if (imageSize + 10 + 3 + s.Height > _size.Height)
                        rect.Height =
                        (int)(imageSize + 10 + 3 + s.Height);
                }
                if (rect.Right < _owner._clientArea.X || rect.Bottom < _owner._clientArea.Y)
                    return;
                // The text area starts 10 pixels below the image size, has 3 pixels of side
                // margin, and ends 3 pixels above the bottom. The image slot sits 10 pixels in
                // from the left and 5 pixels down.
                Rectangle r1 =
                new Rectangle(rect.X + 3, _location.Y + imageSize + 10, rect.Width - 6, rect.Height - (imageSize + 10 + 3));
                Rectangle r2 =
                new Rectangle(rect.X + 10, rect.Y + 5, imageSize, imageSize);
                Image i =
                null;
                StringFormat sf =
                new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                if (!_owner._allowMultiline)
                    sf.FormatFlags |= StringFormatFlags.LineLimit;
                // Icon view draws TileImage, and every other view reaching this method draws
                // ThumbnailImage. A null image leaves the slot empty.
                if (_owner._view == View.Icon)
                    i = _item.TileImage;
                else
                    i =
                    _item.ThumbnailImage;
                if (i != null)
                    r2 = Drawing.getImageRectangle(i, r2, imageSize);
                // Highlight with the same state priority as the other modes. It uses the possibly
                // enlarged rect, so a selected item's highlight covers its full text.
                if (_selected | _onHover)
                {
                    GraphicsPath path = Drawing.roundedRectangle(rect, 2, 2, 2, 2);
                    LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Black, Color.White, LinearGradientMode.Vertical);
                    Pen pen = null;
                    if (_onMouseDown)
                    {
                        brush.InterpolationColors = ListItem.PressedBlend();
                        pen = ListItem.PressedBorderPen();
                    }
                    else
                        if (_selected)
                        if (_onHover)
                        {
                            brush.InterpolationColors = ListItem.SelectedHLiteBlend();
                            pen = ListItem.SelectedHLiteBorderPen();
                        }
                        else
                            if (_owner.Focused)
                            {
                                brush.InterpolationColors = ListItem.SelectedBlend();
                                pen = ListItem.SelectedBorderPen();
                            }
                            else
                            {
                                brush.InterpolationColors = ListItem.SelectedBlurBlend();
                                pen = ListItem.SelectedBlurBorderPen();
                            }
                    else
                    {
                        brush.InterpolationColors = ListItem.HLitedBlend();
                        pen = ListItem.HLitedBorderPen();
                    }
                    g.FillPath(brush, path);
                    g.DrawPath(pen, path);
                    brush.Dispose();
                    pen.Dispose();
                }
                else
                    g.FillRectangle(new SolidBrush(_item.BackColor), rect);
                if (i != null)
                    if (_owner.Enabled)
                        g.DrawImage(i, r2);
                    else
                        Drawing.grayScaledImage(i, r2, g);
                g.DrawString(_item.Text, _item.Font, _owner.Enabled ? new SolidBrush(_item.Color) : Brushes.Gray, r1, sf);
                if ((_onHover || _selected || _item.Checked) && _owner._checkBoxes)
                    Meldemex.Renderer.CheckBox.drawCheckBox(g, _checkRect, _item.Checked ? CheckState.Checked : CheckState.Unchecked
                        , 14, _owner.Enabled, _onHoverCheck);
            }

            public void drawIconThumbnail(Graphics g)
            {
                drawIconThumbnail(g, false);
            }

            /// <summary>
            /// Preview mode uses a fixed 48-pixel image 16 pixels in from the left, with centered
            /// text below it. The highlight comes from the Button renderer instead of a ListItem
            /// gradient.
            /// </summary>
            [Description("Draw ListViewItem on Preview view mode.")]
            public void drawPreview(Graphics g, bool drawCheckBox)
            {
                if (!_visible)
                    return;
                if (_location.X > _owner._clientArea.Right || _location.Y > _owner._clientArea.Bottom)
                    return;
                Rectangle rect =
                new Rectangle(_location, _size);
                int imageSize =
                48;
                if (rect.Right < _owner._clientArea.X || rect.Bottom < _owner._clientArea.Y)
                    return;
                // The text area starts 7 pixels below the 48-pixel image (4 + 3) and keeps a
                // 3-pixel side margin.
                Rectangle r1 =
                new Rectangle(rect.X + 3, _location.Y + imageSize + 4 + 3, rect.Width - 6, rect.Height - (imageSize + 4 + 3));
                Rectangle r2 =
                new Rectangle(rect.X + 16, rect.Y + 2, imageSize, imageSize);
                Image i = _item.PreviewImage;
                StringFormat sf =
                new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                if (!_owner._allowMultiline)
                    sf.FormatFlags |= StringFormatFlags.LineLimit;
                if (i != null)
                    r2 = Drawing.getImageRectangle(i, r2, imageSize);
                // Items that are not highlighted get no background fill in this mode, so whatever
                // was painted behind them shows through.
                if (_selected | _onHover)
                    Meldemex.Renderer.Button.draw(g, rect,
                Drawing.ColorTheme.Blue, 2, _owner.Enabled, false, _selected, _onHover, false);
                if (i != null)
                    if (_owner.Enabled)
                        g.DrawImage(i, r2);
                    else
                        Drawing.grayScaledImage(i, r2, g);
                // Text is gray when the owner is disabled, uses Column's text brush when
                // highlighted, and is white otherwise.
                g.DrawString(_item.Text, _item.Font, _owner.Enabled ? (_selected | _onHover) ? Column.TextBrush() : Brushes.White : Brushes.Gray, r1, sf);
                if ((_onHover || _selected || _item.Checked) && _owner._checkBoxes)
                    Meldemex.Renderer.CheckBox.drawCheckBox(g, _checkRect, _item.Checked ? CheckState.Checked : CheckState.Unchecked
                        , 14, _owner.Enabled, _onHoverCheck);
            }
            public void drawPreview(Graphics g)
            {
                drawPreview(g, false);
            }

            /// <summary>
            /// Draws only the check box, regardless of hover, selection or checked state.
            /// </summary>
            public void drawCheckBox(Graphics g)
            {
                Meldemex.Renderer.CheckBox.drawCheckBox(g, _checkRect, _item.Checked ? CheckState.Checked : CheckState.Unchecked
                        , 14, _owner.Enabled, _onHoverCheck);
            }

            /// <summary>
            /// Draws the item's preview as a card in rect, then its reflection, then an optional
            /// caption. degree controls the look through its sine: corner radius, shadow width,
            /// image inset and darkening all change with it.
            /// </summary>
            public void drawPreviewImage(System.Drawing.Graphics g, Rectangle rect, int degree, bool drawText)
            {
                // r1 is laid out for _owner._mirrorMatrix, which is set before r1 is used. Its Y
                // is placed at the negative of the card's bottom edge plus one more card height,
                // plus 2.
                Rectangle r1 = new Rectangle(rect.X, -(rect.Y + rect.Height * 2) + 2, rect.Width, rect.Height);
                GraphicsPath p = null;
                Rectangle r2;
                r2 = default(Rectangle);
                Image _pi = _item.PreviewImage;
                StringFormat sf = new StringFormat();
                // The corner radius is five times the sine, truncated. For example, degree 90
                // gives 5, and degree 30 gives 2 (2.5 truncated).
                int deg = (int)(5 * Math.Sin(degree * Math.PI / 180));
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Center;
                // The shadow is drawn first so the card's fill covers its inner half. The shadow's
                // rectangle is 5 pixels shorter than the card.
                drawRectangleShadow(new Rectangle(rect.X, rect.Y, rect.Width,
                rect.Height - 5), Color.Black, g, (int)(5 * Math.Sin(degree * Math.PI / 180)));
                p = Drawing.roundedRectangle(rect, (uint)deg, (uint)deg, (uint)deg, (uint)deg);
                g.FillPath(Brushes.LightGray, p);
                g.DrawPath(Pens.White, p);
                if (_pi != null)
                {
                    // The image is fitted into a box shrunk by ten times the sine of degree in
                    // each direction. At 90 degrees that is 10 pixels smaller than the card, and
                    // at 0 degrees it is the full card size.
                    r2 = Drawing.getImageRectangle(_pi, rect, (int)(rect.Width - 10 * Math.Sin(degree * Math.PI / 180)), (int)(rect.Height - 10 * Math.Sin(degree * Math.PI / 180)));
                    if (_owner.Enabled)
                        g.DrawImage(_pi, r2);
                    else
                        Drawing.grayScaledImage(_pi, r2, g);
                }
                else
                    if (_owner.Enabled)
                    g.DrawString("No Preview Available", _item.Font,
                    Brushes.Black, rect, sf);
                else
                    g.DrawString("No Preview Available", _item.Font,
                    Brushes.Gray, rect, sf);
                // A black overlay darkens the card as the sine drops. Its alpha is 255 - (128 +
                // 127 * sine): 0 at 90 degrees, 127 at 0 degrees, and 63 at 30 degrees.
                g.FillPath(new SolidBrush(
                Color.FromArgb((int)(255 - (128 + 127 * Math.Sin(degree * Math.PI / 180))), 0, 0, 0)), p);
                g.DrawPath(new Pen(Color.FromArgb((int)(255 - (128 + 127 * Math.Sin(degree * Math.PI / 180))), 0, 0, 0)), p);
                p.Dispose();
                // Everything up to the restore below is drawn with the owner's mirror matrix. This
                // is why r1 uses the negative Y computed at the top.
                g.Transform = _owner._mirrorMatrix;
                // The reflection fade runs from opaque black at the top, through black at 40
                // percent, to black with alpha 31 at the bottom. It is painted over the reflected
                // card so that card fades out.
                LinearGradientBrush lgb = new LinearGradientBrush(r1, Color.White, Color.Black, LinearGradientMode.Vertical);
                ColorBlend cb = new ColorBlend();
                Color[] c = new Color[3];
                float[] f = new float[3];
                c[0] = Color.Black;
                c[1] = Color.Black;
                c[2] = Color.FromArgb(31, 0, 0, 0);
                f[0] = 0.0f;
                f[1] = 0.4f;
                f[2] = 1.0f;
                cb.Colors = c;
                cb.Positions = f;
                lgb.InterpolationColors = cb;
                drawRectangleShadow(new Rectangle(r1.X, r1.Y, r1.Width,
                r1.Height - 5), Color.Black, g, (int)(5 * Math.Sin(degree * Math.PI / 180))); p = Drawing.roundedRectangle(r1,
                (uint)deg, (uint)deg, (uint)deg, (uint)deg);
                // The reflected card uses a gray base instead of the front card's light gray, and
                // otherwise repeats the front card's image, message and darkening steps.
                g.FillPath(Brushes.Gray, p);
                g.DrawPath(Pens.White, p);
                if (_pi != null)
                {
                    r2 = Drawing.getImageRectangle(_pi, r1, (int)(rect.Width - 10 * Math.Sin(degree * Math.PI / 180)), (int)(rect.Height - 10 * Math.Sin(degree * Math.PI / 180)));
                    if (_owner.Enabled)
                        g.DrawImage(_pi, r2);
                    else
                        Drawing.grayScaledImage(_pi, r2, g);
                }
                else
                    if (_owner.Enabled)
                    g.DrawString("No Preview Available", _item.Font,
                    Brushes.Black, r1, sf);
                else
                    g.DrawString("No Preview Available", _item.Font,
                    Brushes.Gray, r1, sf);
                g.FillPath(new SolidBrush(Color.FromArgb((int)
                (255 - (128 + 127 * Math.Sin(degree * Math.PI / 180))), 0, 0, 0)), p);
                g.DrawPath(new Pen(Color.FromArgb((int)(255 - (128 + 127 * Math.Sin(degree * Math.PI / 180))), 0, 0, 0)), p);
                g.FillPath(lgb, p);
                g.DrawPath(new Pen(lgb, 2), p);
                p.Dispose();
                lgb.Dispose();
                // The normal matrix must be restored before the caption and before the caller
                // draws anything else. Otherwise later drawing would land in mirrored coordinates.
                g.Transform = _owner._normalMatrix;
                if (drawText)
                {
                    if (!_owner._allowMultiline)
                        sf.FormatFlags |= StringFormatFlags.LineLimit;
                    // The caption is measured within two font lines, padded by 4 pixels each way,
                    // and centered horizontally under the card. Its bottom sits 5 pixels below the
                    // card's bottom. For example, a 60-wide text on a card at X=100 and Width=120
                    // gives a 64-wide box at X=128.
                    Rectangle tr = new Rectangle(rect.X, rect.Bottom - 8, rect.Width, _item.Font.Height * 2);
                    SizeF ss = g.MeasureString(_item.Text, _item.Font, tr.Size, sf);
                    tr.Height = (int)ss.Height + 4;
                    tr.Width = (int)ss.Width + 4;
                    tr.X = rect.X + (rect.Width - tr.Width) / 2;
                    tr.Y = rect.Bottom + 5 - tr.Height;
                    // The caption gets a softer white glow with a maxStep of 10, under a
                    // half-transparent gray plate with a half-transparent white border.
                    drawRectangleShadow(tr, Color.White, g, 2, 10);
                    GraphicsPath rgp = Drawing.roundedRectangle(tr, 2, 2, 2, 2);
                    g.FillPath(new SolidBrush(Color.FromArgb(127, 127, 127, 127)), rgp);
                    g.DrawPath(new Pen(Color.FromArgb(127, 255, 255, 255)), rgp);
                    g.DrawString(_item.Text, _item.Font, Brushes.White, tr, sf);
                    rgp.Dispose();
                }
                sf.Dispose();
            }

            public void drawPreviewImage(System.Drawing.Graphics g, Rectangle rect, int degree)
            {
                drawPreviewImage(g, rect, degree, false);
            }

            /// <summary>
            /// Builds a soft edge by stroking the same rounded path with ever wider, ever fainter
            /// pens. Strokes overlap near the path, so the edge is densest at the outline and fades
            /// outward. A maxStep of 2 or less draws nothing.
            /// </summary>
            private void drawRectangleShadow(Rectangle rect, Color color, Graphics g, int rounded, int maxStep)
            {
                if (maxStep <= 2)
                    return;
                int i = 0;
                GraphicsPath p = null;
                p = Drawing.roundedRectangle(rect, (uint)rounded,
                (uint)rounded, (uint)rounded, (uint)rounded);
                // Pen widths run from 2 to maxStep - 1, with alpha maxStep + 2 - width. With the
                // default maxStep of 20, that gives widths 2 to 19 at alphas 20 down to 3.
                for (i = 2; i < maxStep; i++)
                {
                    Color c = Color.FromArgb(maxStep + 2 - i, color.R, color.G, color.B);
                    Pen pen = new Pen(c, (float)i);
                    g.DrawPath(pen, p);
                    pen.Dispose();
                }
                p.Dispose();
            }
            /// <summary>
            /// Default shadow: corner radius 3 and maxStep 20.
            /// </summary>
            private void drawRectangleShadow(Rectangle rect, Color color, Graphics g)
            {
                drawRectangleShadow(rect, color, g, 3, 20);
            }

            /// <summary>
            /// Caller-chosen radius with the default maxStep of 20. drawPreviewImage passes its
            /// sine-scaled radius here.
            /// </summary>
            private void drawRectangleShadow(Rectangle rect, Color color, Graphics g, int rounded)
            {
                drawRectangleShadow(rect, color, g, rounded, 20);
            }
            #endregion
            #endregion
        }
    }
}
