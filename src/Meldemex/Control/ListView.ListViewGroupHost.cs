/*
 * Draws one group of the ListView and routes pointer input to it, from a header with a collapse
 * button, an optional check box and the group text, down to its item hosts. mouseMove stores which
 * header part is under the pointer and returns whether anything changed, so the owner knows to
 * repaint. mouseDown then acts on that stored hover, which makes a move the required step before a
 * press. A collapsed group neither draws its items nor passes moves, presses or releases to them.
 * The two drawItems helpers draw only the per-row check boxes and row numbers.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Meldemex.Renderer;

namespace Meldemex.Control
{
    public partial class ListView : System.Windows.Forms.Control
    {
        private partial class ListViewGroupHost
        {
            /// <summary>
            /// Draws the group header: the collapse button, the check box when the ListView shows
            /// check boxes, the text and a line. Outside Details view the items of an expanded
            /// group are drawn too; Details rows are drawn by the ListView itself.
            /// </summary>
            public void draw(Graphics g, Boolean drawCheckBox)
            {
                if (!IsVisible) return;

                Rectangle header = new Rectangle(_location, _headerSize);
                // The button turns dark blue while hovered and points up when the group is
                // collapsed.
                Drawing.drawTriangle(g, _ddRect, _ddHover ? Color.FromArgb(21, 66, 139) : Color.DimGray, Color.White,
                    _group.IsCollapsed ? Drawing.TriangleDirection.Up : Drawing.TriangleDirection.Down);
                if (_owner._checkBoxes)
                    Meldemex.Renderer.CheckBox.drawCheckBox(g, _chkRect, _group.CheckState, 14, _owner.Enabled, _chkHover);

                Rectangle textRect = header;
                // The text starts 4 pixels after the check box when check boxes are shown,
                // otherwise after the button, and runs to the header's right edge.
                textRect.X = (_owner._checkBoxes ? _chkRect.Right : _ddRect.Right) + 4;
                textRect.Width = header.Right - textRect.X;
                // Single line, centred vertically and cut with an ellipsis when too long. Center
                // and Right map to the matching StringAlignment; any other value maps to Near.
                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.FormatFlags |= StringFormatFlags.NoWrap;
                switch (_group.TextAlign)
                {
                    case HorizontalAlignment.Center: sf.Alignment = StringAlignment.Center; break;
                    case HorizontalAlignment.Right: sf.Alignment = StringAlignment.Far; break;
                    default: sf.Alignment = StringAlignment.Near; break;
                }
                g.DrawString(_group.Text, _owner._groupFont, _owner.Enabled ? Brushes.Navy : Brushes.Gray, textRect, sf);
                sf.Dispose();

                // A LinearGradientBrush throws for a rectangle with no width, so a header with no
                // width or height gets no line.
                if (header.Width > 0 && header.Height > 0)
                {
                    Rectangle line = new Rectangle(header.X, header.Bottom - 1, header.Width, 1);
                    LinearGradientBrush brush = new LinearGradientBrush(line, Color.Black, Color.White, LinearGradientMode.Horizontal);
                    // The owner's blend replaces the plain black-to-white ends and sets the
                    // colours along the line.
                    brush.InterpolationColors = _owner._linePenBlend;
                    g.FillRectangle(brush, line);
                    brush.Dispose();
                }

                // Each item host receives the drawCheckBox flag; a view not listed in the switch
                // draws no items.
                if (_group.IsCollapsed || _owner._view == View.Details) return;
                foreach (ListViewItemHost host in _itemHosts)
                {
                    switch (_owner._view)
                    {
                        case View.Thumbnail:
                        case View.Icon:
                            host.drawIconThumbnail(g, drawCheckBox);
                            break;
                        case View.List:
                            host.drawList(g, drawCheckBox);
                            break;
                        case View.Preview:
                            host.drawPreview(g, drawCheckBox);
                            break;
                        case View.Tile:
                            host.drawTile(g, drawCheckBox);
                            break;
                    }
                }
            }

            /// <summary>Draws the check boxes of the shown rows in the Details view.</summary>
            public void drawItemsCheckBox(Graphics g)
            {
                // A collapsed group draws no row check boxes; hidden and frozen hosts are skipped.
                if (_group.IsCollapsed) return;
                foreach (ListViewItemHost host in _itemHosts)
                    if (host.IsVisible && !host.Frozen) host.drawCheckBox(g);
            }

            /// <summary>Draws the numbers of the shown rows in the Details view.</summary>
            public void drawItemsRowNumber(Graphics g, StringFormat format, int x, int width, Brush brush)
            {
                if (_group.IsCollapsed) return;
                // Only X and width stay fixed. Each shown row sets Y and height from its host, so
                // the number lines up with its row.
                Rectangle rect = new Rectangle(x, 0, width, 0);
                foreach (ListViewItemHost host in _itemHosts)
                {
                    if (host.IsVisible && !host.Frozen)
                    {
                        rect.Y = host.Y;
                        rect.Height = host.Bounds.Height;
                        g.DrawString(host.RowIndex.ToString(), _owner.Font, brush, rect, format);
                    }
                }
            }

            /// <summary>
            /// A press on the header button collapses or expands the group, a press on its check
            /// box checks or unchecks it; otherwise the press goes to the items of an expanded
            /// group. Returns true when something reacted.
            /// </summary>
            public Boolean mouseDown()
            {
                if (!IsVisible) return false;
                // The hover flags come from the last mouseMove, so a press with no move before it
                // hits nothing in the header.
                if (_ddHover)
                {
                    if (_group.IsCollapsed) _group.expand();
                    else _group.collapse();
                    return true;
                }
                // The second test keeps a hover flag left over from before check boxes were turned
                // off from toggling the group.
                if (_chkHover && _owner._checkBoxes)
                {
                    _group.Checked = !_group.Checked;
                    return true;
                }
                if (_group.IsCollapsed) return false;
                Boolean result = false;
                foreach (ListViewItemHost host in _itemHosts)
                    result = result || host.mouseDown();
                return result;
            }

            public Boolean mouseMove(MouseEventArgs e)
            {
                if (!IsVisible) return false;
                Boolean changed = false;
                Boolean hover = _ddRect.Contains(e.Location);
                if (hover != _ddHover)
                {
                    _ddHover = hover;
                    changed = true;
                }
                // The check box hover is always false while check boxes are hidden.
                hover = _owner._checkBoxes && _chkRect.Contains(e.Location);
                if (hover != _chkHover)
                {
                    _chkHover = hover;
                    changed = true;
                }
                if (_group.IsCollapsed) return changed;
                foreach (ListViewItemHost host in _itemHosts)
                    changed |= host.mouseMove(e);
                return changed;
            }

            public Boolean mouseUp(MouseEventArgs e)
            {
                // This handler does not test IsVisible. As with presses, the first host that
                // returns true stops the rest.
                if (_group.IsCollapsed) return false;
                Boolean result = false;
                foreach (ListViewItemHost host in _itemHosts)
                    result = result || host.mouseUp(e);
                return result;
            }

            public Boolean mouseLeave()
            {
                // Notes whether either header flag was set before clearing both. Item hosts are
                // told even when the group is collapsed, so no item stays highlighted.
                Boolean changed = _ddHover || _chkHover;
                _ddHover = false;
                _chkHover = false;
                foreach (ListViewItemHost host in _itemHosts)
                    changed |= host.mouseLeave();
                return changed;
            }
        }
    }
}
