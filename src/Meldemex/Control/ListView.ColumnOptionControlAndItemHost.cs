/*
 * Handles mouse state and resize limits for a column header's host, a popup that lets the user
 * tick which columns are visible and which are frozen, and part of the row host that builds
 * sub-item hosts and draws value bars. In ColumnHost, the mouse handlers update hover and press
 * flags and return true when the header needs repainting. Its split area opens a filter chooser
 * instead. OptionControl builds one ItemHost per eligible column in each of two lists and lays
 * them all out in its constructor. It then routes mouse events only to the rows on screen, and
 * writes the ticks back to the columns only when OK is clicked, after which it closes the owner's
 * tool strip. ListViewItemHost registers a checked item with the list and its group when it is
 * created.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

using Meldemex.Renderer;

#endregion

namespace Meldemex.Control
{
#region Public Class ListView

public partial class ListView : System.Windows.Forms.Control
{
    #region private class group header control

    /// <summary>
    /// Class that provides the mechanism to hold all column header information in one control.
    /// </summary>
    private partial class ColumnHeaderControl : System.Windows.Forms.Control
    {
        #region Constants

        /// <summary>space for both side of the text to be displayed in column headers.</summary>
        private const int Spacing = 5;

        /// <summary>option window's width</summary>
        private const int OptionWidth = 110;

        /// <summary>Number of rows that can be viewed at a time.</summary>
        private const int ViewableRowCount = 10;

        #endregion

        #region Current state of the column

        private partial class ColumnHost
        {
            // handle mouse down event.
            public bool mouseDown()
            {
                if (_onHover || _onHoverSplit)
                {
                    // A press over the body or the split part first clears the flag of whatever
                    // host the owner had selected, so that _owner._selectedHost and the _selected
                    // flags agree on a single selected column.
                    if (_owner._selectedHost != null)
                        _owner._selectedHost._selected = false;
                    _selected = true;
                    _owner._selectedHost = this;

                    // A press on the split part opens the filter chooser and marks only the split
                    // as pressed. This path goes on to the final return false, so the caller gets
                    // no repaint request from this call.
                    if (_onHoverSplit)
                    {
                        _onMouseDownSplit = true;
                        _onMouseDown = false;

                        Rectangle rectDropDown = new Rectangle(0, 0, 0, 0);
                        // The dropdown anchor is the 10-pixel strip at the header's right edge, at
                        // full height. For example, a header at X 100 and width 80 gives (170, Y,
                        // 10, Height).
                        rectDropDown = new Rectangle(_rect.Right - 10, _rect.Y, 10, _rect.Height);
                        // The chooser receives this column's filter handler, the owner's tool
                        // strip, the tooltip font and the list's _ci value. That same value is the
                        // format provider used when drawBar converts values.
                        _owner.showFilterPopup(new FilterChooser(_filterHandler, _owner._toolStrip,
                            Meldemex.Renderer.ToolTip.TextFont, _owner._owner._ci), rectDropDown);
                    }
                    else
                    {
                        // A press on the body records the press and returns true so that the
                        // pressed look is painted.
                        _onMouseDown = true;
                        _onMouseDownSplit = false;

                        return true;
                    }
                }
                else
                {
                    // A press away from the header still releases any leftover press state and
                    // reports the change, so a stale pressed look is cleared.
                    if (_onMouseDown || _onMouseDownSplit)
                    {
                        _onMouseDown = false;
                        _onMouseDownSplit = false;

                        return true;
                    }
                }

                // False tells the caller that nothing visible changed and no repaint is needed.
                return false;
            }

            // handle mouse up event.
            public bool mouseUp()
            {
                // Both press flags are cleared, and true is returned only if one of them was set.
                // The hover flags are left alone, so the header stays highlighted while the
                // pointer is still over it.
                if (_onMouseDown || _onMouseDownSplit)
                {
                    _onMouseDown = false;
                    _onMouseDownSplit = false;

                    return true;
                }
                else
                    return false;
            }

            // handle mouseleave event.
            public bool mouseLeave()
            {
                // Clears all four hover and press flags. The selection flag is kept, so the column
                // stays selected after the pointer leaves.
                if (_onHover || _onHoverSplit || _onMouseDown || _onMouseDownSplit)
                {
                    _onHover = false;
                    _onHoverSplit = false;
                    _onMouseDown = false;
                    _onMouseDownSplit = false;

                    return true;
                }
                else
                    return false;
            }

            /// <summary>
            /// Runs only for columns with filtering enabled. The column's position in the owning
            /// list's column collection is used as the index into the item's SubItems, and that
            /// sub-item's Value is added to this column's filter handler.
            /// </summary>
            public void addItemToFilter(ListViewItem item)
            {
                if(_column.EnableFiltering)
                {
                    int index = _owner._owner._columns.IndexOf(_column) ;

                    if(item.SubItems[index] != null)
                        _filterHandler.addFilter(item.SubItems[index].Value) ;
                }
            }

            /// <summary>
            /// Empties the handler's item collection, so filter values collected through
            /// addItemToFilter must be added again afterwards.
            /// </summary>
            public void clearFilter() { _filterHandler.Items.Clear(); }

            // get and set selected.
            public bool Selected { get { return _selected; } set { _selected = value; } }

            // get and set bounds.
            public Rectangle Bounds
            {
                set { _rect = value; }
                get { return _rect; }
            }

            // get and set width.
            public int Width
            {
                // Only a changed width is applied, and it is raised to MinResize when smaller. For
                // example, setting 12 on a column with an image but no filtering gives 28.
                // MaxResize is not applied here.
                set
                {
                    if (_rect.Width != value)
                    {
                        if (value >= MinResize)
                            _rect.Width = value;
                        else
                            _rect.Width = MinResize;
                    }
                }
                get { return _rect.Width; }
            }

            // get and set height.
            public int Height { set { _rect.Height = value; } get { return _rect.Height; } }

            // get and set x.
            public int X { set { _rect.X = value; } get { return _rect.X; } }

            // get right.
            public int Right { get { return _rect.Right; } }

            // get left.
            public int Left { get { return _rect.Left; } }

            // get onmousedown.
            public bool OnMouseDown { get { return _onMouseDown; } }

            // get onmousedownsplit.
            public bool OnMouseDownSplit { get { return _onMouseDownSplit; } }

            // get onhover.
            public bool OnHover { get { return _onHover; } }

            // get onhoversplit.
            public bool OnHoverSplit { get { return _onHoverSplit; } }

            // return the column that is associated with this host.
            public ColumnHeader Column { get { return _column; } }

            // get minimum resize value.
            public int MinResize
            {
                get
                {
                    // Starts at 10, adds 18 for an image, and adds 10 for filtering plus another
                    // 10 when the filtered column is also sorted. The result is never below 25.
                    // For example, a plain column gives 10, raised to 25. A column with an image
                    // that is filtered and sorted gives 48.
                    int width = 10;

                    if (_column.Image != null)
                        width += 18;

                    if (_column.EnableFiltering && _column.SortOrder != System.Windows.Forms.SortOrder.None)
                        width += 10;

                    if (_column.EnableFiltering)
                        width += 10;

                    if (width < 25)
                        width = 25;

                    return width;
                }
            }

            // get maximum resize value.
            public int MaxResize
            {
                get
                {
                    // Room from this column's left edge to the owner's right edge, less 5 pixels.
                    // It also subtracts the vertical scrollbar width when that bar is shown,
                    // otherwise 10 pixels when column options are shown. For example, owner width
                    // 500, left 300 and bar width 17 give 178. No lower bound is applied, so a
                    // column starting near the right edge gets a negative value.
                    int maxResize = _owner.Width - (_rect.Left + 5);

                    if (_owner._owner._vScroll.Visible)
                    {
                        maxResize -= _owner._owner._vScroll.Width;
                    }
                    else
                    {
                        if (_owner._owner._showColumnOptions)
                            maxResize -= 10;
                    }

                    return maxResize;
                }
            }

            /// <summary>
            /// Exposes the filter handler that addItemToFilter and clearFilter fill and empty.
            /// </summary>
            public ColumnFilterHandle FilterHandler { get { return _filterHandler; } }
        } // end class

        #endregion

        #region private column header selector

        #region private control to view and edit column visibility, freeze state, and frozen column index.
        
        /// <summary>Control to edit the visibility and frozen state of the columns.</summary>
        private class OptionControl : System.Windows.Forms.Control
        {
            #region item host

            /// <summary>Encapsulate the column. It is delegated to provide visibility and frozen state editing control.</summary>
            private class ItemHost
            {
                /// <summary>
                /// displayFor 0 means the host belongs to the visibility list, and any other value
                /// means the freeze list. The check starts as a copy of column.Visible or
                /// column.Frozen, and edits stay in check until OK writes them back.
                /// </summary>
                public ItemHost(ColumnHeader column, int displayFor, OptionControl owner)
                {
                    this.column = column;
                    displayingFor = displayFor;
                    this.owner = owner;

                    if (displayingFor == 0)
                        check = column.Visible;
                    else
                        check = column.Frozen;
                }

                // left of the item host bounds.
                public int X
                {
                    set { bounds.X = value; }
                    get { return bounds.X; }
                }

                // top of the item host bounds.
                public int Y
                {
                    set { bounds.Y = value; }
                    get { return bounds.Y; }
                }

                // size of the item host bounds.
                public Size Size
                {
                    set { bounds.Size = value; }
                    get { return bounds.Size; }
                }

                // actual bounds of the host.
                public Rectangle Bounds
                {
                    set { bounds = value; }
                    get { return bounds; }
                }

                // get and set state of check.
                public bool Checked
                {
                    set { check = value; }
                    get { return check; }
                }

                // column associated with this host.
                public ColumnHeader Column { get { return column; } }

                // returns the left of the bounds (same as X).
                public int Left { get { return bounds.X; } }

                // returns the right edge of the bounds.
                public int Right { get { return bounds.Right; } }

                // return the bottom edge of the bounds.
                public int Bottom { get { return bounds.Bottom; } }

                // returns the top of the bounds (same as Y)
                public int Top { get { return bounds.Y; } }

                // for which display this host is used.
                public int DisplayFor { get { return displayingFor; } }

                // processes mouse move event
                public bool mouseMove(MouseEventArgs e)
                {
                    // Returns true only when the hover state changes, so moving within one row
                    // causes no repaint. It also keeps the owner's hoverHost pointing at the
                    // hovered row, which the wheel handler relies on.
                    if (bounds.Contains(e.Location))
                    {
                        if (!hover)
                        {
                            hover = true;
                            owner.hoverHost = this;

                            return true;
                        }
                    }
                    else
                    {
                        if (hover)
                        {
                            owner.hoverHost = null;
                            hover = false;

                            return true;
                        }
                    }

                    return false;
                }

                // processes mouse down event
                public bool mouseDown()
                {
                    // A click toggles only the row under the pointer. The column itself is
                    // unchanged until OK is pressed.
                    if (hover)
                    {
                        check = !check;

                        return true;
                    }

                    return false;
                }

                // processes mouseleave event
                public bool mouseLeave()
                {
                    // Clears hover and the owner's hoverHost, and reports whether anything
                    // changed.
                    if (hover)
                    {
                        hover = false;
                        owner.hoverHost = null;

                        return true;
                    }

                    return false;
                }

                // draw the item in the host.
                public void draw(Graphics g)
                {
                    Rectangle rectCheck, rectText;

                    rectCheck = new Rectangle();
                    rectText = new Rectangle();

                    // The left 22 pixels hold the check mark and the rest holds the caption. For
                    // example, bounds (2, 23, 110, 20) give a check of (2, 23, 22, 20) and text of
                    // (24, 23, 88, 20).
                    rectCheck = new Rectangle(bounds.X, bounds.Y, 22, bounds.Height);
                    rectText = new Rectangle(bounds.X + 22, bounds.Y, bounds.Width - 22, bounds.Height);

                    // The hover highlight is painted first so that the check mark and caption are
                    // drawn over it.
                    if (hover)
                        Meldemex.Renderer.Button.draw(g, bounds, Meldemex.Renderer.Drawing.ColorTheme.Blue, 2, true, false, false, true);

                    if (check)
                        Meldemex.Renderer.CheckBox.drawCheck(g, rectCheck, System.Windows.Forms.CheckState.Checked);

                    // Uses the owner's txtFormat, which the constructor sets to near horizontal
                    // and centered vertical alignment.
                    g.DrawString(column.Text, owner.Font, Meldemex.Renderer.Drawing.NormalTextBrush(), rectText, owner.txtFormat);
                }

                /// <summary>
                /// Set by the OptionControl constructor layout and moved again by the scroll
                /// handler. Rows outside the first ten are not positioned until the list is
                /// scrolled.
                /// </summary>
                private Rectangle bounds;
                private ColumnHeader column;
                private OptionControl owner;
                private bool check = false;
                /// <summary>
                /// 0 for the visibility list and 1 for the freeze list, as passed in by the
                /// OptionControl constructor.
                /// </summary>
                private int displayingFor = 0;
                private bool hover = false;
            } // end class ItemHost

            #endregion

            #region Private data

            /// <summary>
            /// Tri-state summaries of the ticks in each list, drawn in the section headers and
            /// recomputed by checkCheckedState.
            /// </summary>
            private System.Windows.Forms.CheckState chkVisibilityState;
            private System.Windows.Forms.CheckState chkFreezeState;

            private StringFormat txtFormat = new StringFormat();
            /// <summary>
            /// Header-row check box and label rectangles for the visibility section. They stay
            /// zero-sized when that section has no rows, so they never report hover.
            /// </summary>
            private Rectangle txtVisibilityRect = new Rectangle(0, 0, 0, 0);
            private Rectangle chkVisibilityRect = new Rectangle(0, 0, 0, 0);
            private bool chkVisibilityHover = false;
            /// <summary>
            /// One host for each column whose EnableHidden is set, in column order.
            /// </summary>
            private List<ItemHost> itemsVisibility = new List<ItemHost>();
            // Maximum is the last top row, so a large change of one lets the thumb reach it.
            private VScrollBar vscVisibility = new VScrollBar { LargeChange = 1 };

            private Rectangle txtFreezeRect = new Rectangle(0, 0, 0, 0);
            private Rectangle chkFreezeRect = new Rectangle(0, 0, 0, 0);
            private bool chkFreezeHover = false;
            /// <summary>
            /// One host for each column whose EnableFrozen is set. A column can appear in both
            /// lists.
            /// </summary>
            private List<ItemHost> itemsFreeze = new List<ItemHost>();
            private VScrollBar vscFreeze = new VScrollBar { LargeChange = 1 };

            /// <summary>
            /// Bounds of the OK button, placed below the last section by the constructor.
            /// </summary>
            private Rectangle btnRect;
            private bool btnHover = false;

            private ColumnHeaderControl owner;
            /// <summary>
            /// Row currently under the pointer, or null. The wheel handler uses its DisplayFor
            /// value to choose which scrollbar to move.
            /// </summary>
            private ItemHost hoverHost = null;

            #endregion

            #region Constructor

            /// <summary>
            /// Constructor to initailize the private variables.
            /// </summary>        
            public OptionControl(ColumnHeaderControl owner, Font font)
            {
                // All mouse and paint handlers are attached before layout, but Invalidate at the
                // end of the constructor requests the first paint.
                Paint += new PaintEventHandler(OptionControl_Paint);
                MouseWheel += new MouseEventHandler(OptionControl_MouseWheel);
                MouseMove += new MouseEventHandler(OptionControl_MouseMove);
                MouseLeave += new EventHandler(OptionControl_MouseLeave);
                MouseDown += new MouseEventHandler(OptionControl_MouseDown);

                this.owner = owner;

                // Double buffering with painting done entirely in WM_PAINT avoids flicker, since
                // every hover change repaints the whole popup.
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.ResizeRedraw, true);

                Font = font;

                // determine the required width of the host.
                int width = 0;
                int textWidth = 0;
                ItemHost itemHost = null;
                // The width grows to the widest caption, plus Spacing, among columns that appear
                // in either list. A column in both lists is measured twice with the same text, so
                // the result does not change.
                foreach (ColumnHost dhs in owner._columnHosts)
                {
                    textWidth = 0;
                    if (dhs.Column.EnableHidden)
                    {
                        itemHost = new ItemHost(dhs.Column, 0, this);
                        itemsVisibility.Add(itemHost);

                        textWidth = TextRenderer.MeasureText(dhs.Column.Text, Font).Width + Spacing;
                    }

                    if (dhs.Column.EnableFrozen)
                    {
                        itemHost = new ItemHost(dhs.Column, 1, this);
                        itemsFreeze.Add(itemHost);

                        textWidth = TextRenderer.MeasureText(dhs.Column.Text, Font).Width + Spacing;
                    }

                    if (width < textWidth)
                        width = textWidth;
                } // end foreach

                // Adds 22 pixels for the check strip. For example, a widest caption of 60 becomes
                // 65 with Spacing and then 87.
                width += 4 + 18;   // add space for checkbox at the beginning

                vscVisibility.Visible = false;
                vscFreeze.Visible = false;

                // determine if vscroll should be visible or not.
                if (itemsVisibility.Count + itemsFreeze.Count > 20)
                {
                    vscVisibility.Visible = itemsVisibility.Count > ViewableRowCount;
                    if (vscVisibility.Visible)
                        vscVisibility.Maximum = itemsVisibility.Count - ViewableRowCount;

                    vscFreeze.Visible = itemsFreeze.Count > ViewableRowCount;
                    if (vscFreeze.Visible)
                        vscFreeze.Maximum = itemsFreeze.Count - ViewableRowCount;
                }

                // determine if width need adjusting because of vscroll visibility
                if (vscVisibility.Visible || vscFreeze.Visible)
                {
                    // With a bar shown, the row width is widened until row, gap and bar reach
                    // OptionWidth. For example, 87 plus a 17-pixel bar plus 4 is 108, so the width
                    // becomes 89. Without bars the row width is simply at least 110.
                    if (width + vscVisibility.Width + 4 < OptionWidth)
                        width = OptionWidth - (vscVisibility.Width + 4);
                }
                else
                {
                    if (width < OptionWidth)
                        width = OptionWidth;
                }

                // adjust host width and vscroll position
                vscVisibility.Left = width + 4;
                // The freeze bar sits in the same column as the visibility bar, 4 pixels to the
                // right of the rows.
                vscFreeze.Left = width + 4;

                ItemHost currItemHost;
                // Every row is 20 pixels high and starts 2 pixels from the left, with the width
                // settled above.
                foreach (ItemHost ih in itemsVisibility)
                {
                    currItemHost = ih;
                    currItemHost.Size = new System.Drawing.Size(width, 20);
                    currItemHost.X = 2;
                }

                foreach (ItemHost ih in itemsFreeze)
                {
                    currItemHost = ih;
                    currItemHost.Size = new System.Drawing.Size(width, 20);
                    currItemHost.X = 2;
                }

                // compute bounds of each host and control's bounds and rectangles.
                int top = 0;
                // The visibility section starts with a 22-pixel header band at the top, and its
                // rows are stacked from Y 23. Only the first j rows are positioned here.
                if (itemsVisibility.Count > 0)
                {
                    int i = 0;
                    int j = 0;

                    chkVisibilityRect = new Rectangle(0, 0, 22, 22);
                    txtVisibilityRect = new Rectangle(22, 0, TextRenderer.MeasureText("Visible", Font).Width + Spacing, 22);

                    top = 23;
                    vscVisibility.Top = top;
                    i = 0;
                    // With a bar, only ViewableRowCount rows are placed, and the bar's height
                    // covers exactly those rows.
                    j = vscVisibility.Visible ? ViewableRowCount : itemsVisibility.Count;
                    for (; i < j; i++)
                    {
                        itemsVisibility[i].Y = top;
                        top = itemsVisibility[i].Bottom;
                    }

                    vscVisibility.Height = j * 20;
                    // One extra pixel separates this section from the next.
                    top++;
                }

                // The freeze header starts where the visibility section ended. For example, three
                // visibility rows at 23, 43 and 63 end at 83, then top becomes 84, and the freeze
                // rows begin at 107.
                if (itemsFreeze.Count > 0)
                {
                    int i = 0;
                    int j = 0;

                    chkFreezeRect = new Rectangle(0, top, 22, 22);
                    txtFreezeRect = new Rectangle(22, top, TextRenderer.MeasureText("Freeze", Font).Width + Spacing, 22);

                    top += 23;
                    vscFreeze.Top = top;
                    i = 0;
                    j = vscFreeze.Visible ? ViewableRowCount : itemsFreeze.Count;
                    for (; i < j; i++)
                    {
                        itemsFreeze[i].Y = top;
                        top = itemsFreeze[i].Bottom;
                    }

                    vscFreeze.Height = j * 20;
                    top++;
                }

                // With any bar shown the popup ends at the bar's right edge. Otherwise it is the
                // row width plus 4.
                if (vscVisibility.Visible || vscFreeze.Visible)
                    Width = vscVisibility.Right;
                else
                    Width = width + 4;

                // Leaves a 28-pixel strip below the sections for the OK button. The button is 75
                // by 21, placed 3 pixels below the sections and 5 pixels in from the right edge.
                Height = top + 28;

                Controls.Add(vscVisibility);
                Controls.Add(vscFreeze);

                btnRect = new Rectangle(Width - 80, top + 3, 75, 21);

                // Sets the header tri-states from the initial ticks before the first paint.
                checkCheckedState();

                // The scroll handler re-stacks the rows whenever a bar's value changes, whether by
                // the bar itself or by the wheel handler.
                vscVisibility.ValueChanged += new EventHandler(vScroll_ValueChanged);
                vscFreeze.ValueChanged += new EventHandler(vScroll_ValueChanged);

                // Shared by the row captions and the section labels.
                txtFormat.Alignment = StringAlignment.Near;
                txtFormat.LineAlignment = StringAlignment.Center;

                Invalidate();
            }

            #endregion

            #region private method

            // to handle onvaluechange.
            private void vScroll_ValueChanged(object sender, EventArgs e)
            {
                // Re-stacks the ViewableRowCount rows that start at index Value, going down from
                // the bar's Top. For example, Value 3 places items 3 to 12 at Top, Top+20 and so
                // on. A bar exists only when its list has more than 10 rows, and Value is at most
                // the count minus 10, so i + Value stays inside the list.
                VScrollBar vsc = (VScrollBar)sender;

                int top = vsc.Top;
                int i = 0;
                if (sender == vscVisibility)
                {
                    while (i < ViewableRowCount)
                    {
                        itemsVisibility[i + vsc.Value].Y = top;
                        top = itemsVisibility[i + vsc.Value].Bottom;
                        i++;
                    }
                }
                else
                {
                    while (i < ViewableRowCount)
                    {
                        itemsFreeze[i + vsc.Value].Y = top;
                        top = itemsFreeze[i + vsc.Value].Bottom;
                        i++;
                    }
                }

                Invalidate();
            }

            // determine the check states of visible and frozen check boxes.
            private void checkCheckedState()
            {
                // Counts ticked rows in each list. Zero gives Unchecked, all gives Checked, and
                // anything else gives Indeterminate. An empty list counts 0 and therefore becomes
                // Unchecked.
                int checkCount = 0;
                ItemHost itemHost;

                // determine visibility state
                foreach (ItemHost ih in itemsVisibility)
                {
                    itemHost = ih;
                    if (itemHost.Checked)
                        checkCount++;
                }

                if (checkCount == 0)
                    chkVisibilityState = System.Windows.Forms.CheckState.Unchecked;
                else if (checkCount == itemsVisibility.Count)
                    chkVisibilityState = System.Windows.Forms.CheckState.Checked;
                else
                    chkVisibilityState = System.Windows.Forms.CheckState.Indeterminate;

                // determine freeze
                checkCount = 0;
                foreach (ItemHost ih in itemsFreeze)
                {
                    itemHost = ih;
                    if (itemHost.Checked)
                        checkCount++;
                }

                if (checkCount == 0)
                    chkFreezeState = System.Windows.Forms.CheckState.Unchecked;
                else if (checkCount == itemsFreeze.Count)
                    chkFreezeState = System.Windows.Forms.CheckState.Checked;
                else
                    chkFreezeState = System.Windows.Forms.CheckState.Indeterminate;
            }

            // handle mouse down event.
            private void OptionControl_MouseDown(object sender, MouseEventArgs e)
            {
                // Left clicks are tried in a fixed order: visibility header, visibility rows,
                // freeze header, freeze rows, then OK. Each stage runs only if no earlier stage
                // acted, so one click does at most one thing.
                if (e.Button == MouseButtons.Left)
                {
                    bool redraw = false;

                    int i = 0;
                    ItemHost item;
                    if (chkVisibilityHover)
                    {
                        // An Indeterminate or Unchecked header ticks every row in the list, and a
                        // Checked header clears them all.
                        if (chkVisibilityState == System.Windows.Forms.CheckState.Indeterminate ||
                            chkVisibilityState == System.Windows.Forms.CheckState.Unchecked)
                        {
                            chkVisibilityState = System.Windows.Forms.CheckState.Checked;
                            foreach (ItemHost ih in itemsVisibility)
                            {
                                item = ih;
                                item.Checked = true;
                            }
                        }
                        else
                        {
                            chkVisibilityState = System.Windows.Forms.CheckState.Unchecked;
                            foreach (ItemHost ih in itemsVisibility)
                            {
                                item = ih;
                                item.Checked = false;
                            }
                        }

                        redraw = true;
                    }

                    if (!redraw)
                    {
                        // With a bar, only the rows on screen are asked. Because of the
                        // short-circuit, once one row toggles the remaining rows are not called.
                        if (vscVisibility.Visible)
                        {
                            i = 0;
                            for (; i < ViewableRowCount; i++)
                            {
                                redraw = redraw || itemsVisibility[i + vscVisibility.Value].mouseDown();
                            }
                        }
                        else
                        {
                            foreach (ItemHost ih in itemsVisibility)
                            {
                                item = ih;
                                redraw = redraw || item.mouseDown();
                            }
                        }
                    }

                    if (!redraw)
                    {
                        if (chkFreezeHover)
                        {
                            if (chkFreezeState == System.Windows.Forms.CheckState.Indeterminate ||
                                chkFreezeState == System.Windows.Forms.CheckState.Unchecked)
                            {
                                chkFreezeState = System.Windows.Forms.CheckState.Checked;
                                foreach (ItemHost ih in itemsFreeze)
                                {
                                    item = ih;
                                    item.Checked = true;
                                }
                            }
                            else
                            {
                                chkFreezeState = System.Windows.Forms.CheckState.Unchecked;
                                foreach (ItemHost ih in itemsFreeze)
                                {
                                    item = ih;
                                    item.Checked = false;
                                }
                            }

                            redraw = true;
                        }
                    }

                    if (!redraw)
                    {
                        if (vscFreeze.Visible)
                        {
                            i = 0;
                            for (; i < ViewableRowCount; i++)
                            {
                                redraw = redraw || itemsFreeze[i + vscFreeze.Value].mouseDown();
                            }
                        }
                        else
                        {
                            foreach (ItemHost ih in itemsFreeze)
                            {
                                item = ih;
                                redraw = redraw || item.mouseDown();
                            }
                        }
                    }

                    // Recomputes the header tri-states after any row toggle, so the header box
                    // matches the rows.
                    checkCheckedState();

                    if (!redraw)
                    {
                        // OK copies each visibility tick to Column.Visible and each freeze tick to
                        // Column.Frozen, then closes the owner's tool strip. The early return
                        // skips Invalidate since the popup is closing.
                        if (btnHover)
                        {
                            foreach (ItemHost ih in itemsVisibility)
                            {
                                item = ih;
                                item.Column.Visible = item.Checked;
                            }

                            foreach (ItemHost ih in itemsFreeze)
                            {
                                item = ih;
                                item.Column.Frozen = item.Checked;
                            }

                            owner._toolStrip.Close();

                            return;
                        }
                    }

                    if (redraw)
                        Invalidate();
                }
            }

            // handle mouse leave event.
            private void OptionControl_MouseLeave(object sender, EventArgs e)
            {
                // Clears hover on both headers, the button and every row in both lists, including
                // rows scrolled out of view, and repaints only if something was set.
                bool redraw = false;
                if (chkVisibilityHover)
                {
                    chkVisibilityHover = false;
                    redraw = true;
                }

                if (chkFreezeHover)
                {
                    chkFreezeHover = false;
                    redraw = true;
                }

                if (btnHover)
                {
                    btnHover = false;
                    redraw = true;
                }

                ItemHost item;
                foreach (ItemHost ih in itemsVisibility)
                {
                    item = ih;
                    redraw = redraw || item.mouseLeave();
                }

                foreach (ItemHost ih in itemsFreeze)
                {
                    item = ih;
                    redraw = redraw || item.mouseLeave();
                }

                if (redraw)
                    Invalidate();
            }

            // handle mouse move event.
            private void OptionControl_MouseMove(object sender, MouseEventArgs e)
            {
                bool redraw = false;
                int i = 0;

                // Unlike the rows, a header or the button requests a repaint on every move inside
                // its rectangle, not just on entering it.
                if (chkVisibilityRect.Contains(e.Location))
                {
                    chkVisibilityHover = true;
                    redraw = true;
                }
                else
                {
                    if (chkVisibilityHover)
                    {
                        chkVisibilityHover = false;
                        redraw = true;
                    }
                }

                if (chkFreezeRect.Contains(e.Location))
                {
                    chkFreezeHover = true;
                    redraw = true;
                }
                else
                {
                    if (chkFreezeHover)
                    {
                        chkFreezeHover = false;
                        redraw = true;
                    }
                }

                if (btnRect.Contains(e.Location))
                {
                    btnHover = true;
                    redraw = true;
                }
                else
                {
                    if (btnHover)
                    {
                        btnHover = false;
                        redraw = true;
                    }
                }

                ItemHost item;
                // With a bar, only the rows on screen are hit-tested, so hidden rows never gain
                // hover.
                if (vscVisibility.Visible)
                {
                    i = 0;
                    for (; i < ViewableRowCount; i++)
                    {
                        redraw |= itemsVisibility[i + vscVisibility.Value].mouseMove(e);
                    }
                }
                else
                {
                    foreach (ItemHost ih in itemsVisibility)
                    {
                        item = ih;
                        redraw |= item.mouseMove(e);
                    }
                }

                if (vscFreeze.Visible)
                {
                    i = 0;
                    for (; i < ViewableRowCount; i++)
                    {
                        redraw |= itemsFreeze[i + vscFreeze.Value].mouseMove(e);
                    }
                }
                else
                {
                    foreach (ItemHost ih in itemsFreeze)
                    {
                        item = ih;
                        redraw |= item.mouseMove(e);
                    }
                }

                if (redraw)
                    Invalidate();
            }

            // handle mouse wheel event.
            private void OptionControl_MouseWheel(object sender, MouseEventArgs e)
            {
                // The wheel scrolls only while the pointer is over a row, and that row's list
                // decides which bar moves. A positive delta scrolls up one row and a negative
                // delta scrolls down, kept within 0 to Maximum. Setting Value fires the scroll
                // handler, which re-stacks the rows.
                if (hoverHost == null)
                    return;

                if (hoverHost.DisplayFor == 0)
                {
                    if (vscVisibility.Visible)
                    {
                        if (e.Delta > 0)
                        {
                            if (vscVisibility.Value > 0)
                                vscVisibility.Value -= 1;
                        }
                        else
                        {
                            if (vscVisibility.Value < vscVisibility.Maximum)
                                vscVisibility.Value += 1;
                        }
                    }
                }
                else
                {
                    if (vscFreeze.Visible)
                    {
                        if (e.Delta > 0)
                        {
                            if (vscFreeze.Value > 0)
                                vscFreeze.Value -= 1;
                        }
                        else
                        {
                            if (vscFreeze.Value < vscFreeze.Maximum)
                                vscFreeze.Value += 1;
                        }
                    }
                }
            }

            // handle paint event.
            private void OptionControl_Paint(object sender, PaintEventArgs e)
            {
                // A centered format for the OK caption, created per paint and disposed at the end.
                StringFormat txtFormatCenter = new StringFormat();
                txtFormatCenter.Alignment = StringAlignment.Center;
                txtFormatCenter.LineAlignment = StringAlignment.Center;

                int i = 0;

                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                // Fills the background, the 22-pixel check strip down the left side, and the line
                // that separates it from the captions.
                e.Graphics.Clear(Meldemex.Renderer.Popup.BackgroundBrush().Color);
                e.Graphics.FillRectangle(Meldemex.Renderer.Popup.PlacementBrush(), new Rectangle(0, 0, 22, Height));
                e.Graphics.DrawLine(Meldemex.Renderer.Popup.SeparatorPen(), 22, 0, 22, Height);

                ItemHost item;
                if (itemsVisibility.Count > 0)
                {
                    // Each section header gets a band across the full width, a bottom line, its
                    // tri-state box and its label.
                    e.Graphics.FillRectangle(Meldemex.Renderer.Popup.SeparatorBrush(), new Rectangle(0, chkVisibilityRect.Y, Width, chkVisibilityRect.Height));
                    e.Graphics.DrawLine(Meldemex.Renderer.Popup.SeparatorPen(), 0, chkVisibilityRect.Bottom, Width, chkVisibilityRect.Bottom);
                    Meldemex.Renderer.CheckBox.drawCheckBox(e.Graphics, chkVisibilityRect, chkVisibilityState, 14, true, chkVisibilityHover);
                    e.Graphics.DrawString("Visible", Font, Drawing.NormalTextBrush(), txtVisibilityRect, txtFormat);

                    if (vscVisibility.Visible)
                    {
                        // i still starts at 0 here. The freeze section resets it before its own
                        // loop.
                        for (; i < ViewableRowCount; i++)
                        {
                            itemsVisibility[i + vscVisibility.Value].draw(e.Graphics);
                        }
                    }
                    else
                    {
                        foreach (ItemHost ih in itemsVisibility)
                        {
                            item = ih;
                            item.draw(e.Graphics);
                        }
                    }
                }

                if (itemsFreeze.Count > 0)
                {
                    e.Graphics.FillRectangle(Meldemex.Renderer.Popup.SeparatorBrush(), new Rectangle(0, chkFreezeRect.Y, Width, chkFreezeRect.Height));
                    e.Graphics.DrawLine(Meldemex.Renderer.Popup.SeparatorPen(), 0, chkFreezeRect.Bottom, Width, chkFreezeRect.Bottom);
                    Meldemex.Renderer.CheckBox.drawCheckBox(e.Graphics, chkFreezeRect, chkFreezeState, 14, true, chkFreezeHover);
                    e.Graphics.DrawString("Freeze", Font, Drawing.NormalTextBrush(), txtFreezeRect, txtFormat);

                    if (vscFreeze.Visible)
                    {
                        i = 0;
                        for (; i < ViewableRowCount; i++)
                        {
                            itemsFreeze[i + vscFreeze.Value].draw(e.Graphics);
                        }
                    }
                    else
                    {
                        foreach (ItemHost ih in itemsFreeze)
                        {
                            item = ih;
                            item.draw(e.Graphics);
                        }
                    }
                }

                // The button strip is refilled from 2 pixels above the button to the bottom before
                // the button and its centered OK caption are drawn.
                e.Graphics.FillRectangle(Meldemex.Renderer.Popup.BackgroundBrush(), new Rectangle(0, btnRect.Y - 2, Width, Height - (btnRect.Y - 2)));
                e.Graphics.DrawLine(Meldemex.Renderer.Popup.SeparatorPen(), 0, btnRect.Y - 2, Width, btnRect.Y - 2);
                Meldemex.Renderer.Button.draw(e.Graphics, btnRect, Meldemex.Renderer.Drawing.ColorTheme.Blue, 3, true, false, false, btnHover);
                e.Graphics.DrawString("OK", Font, Drawing.NormalTextBrush(), btnRect, txtFormatCenter);

                txtFormatCenter.Dispose();
            }

            #endregion
        }

        #endregion

        #endregion
    } // end class

    #endregion

    #region private class list view item host

    [Description("Class to host a ListViewItem object and handles all of its operations.")]
    private partial class ListViewItemHost
    {
        private ListView _owner;
        private ListViewItem _item;
        private Point _location;
        private Size _size;
        private Rectangle _checkRect;
        private bool _onMouseDown = false;
        private bool _selected = false;
        private bool _onHover = false;
        private bool _visible = true;
        private bool _frozen = false;
        private bool _onHoverCheck = false;
        private List<ListViewSubItemHost> _subItemHosts = new List<ListViewSubItemHost>();
        private ListViewGroupHost _groupHost = null;

        // constructor.
        public ListViewItemHost(ListViewItem item, ListView owner)
        {
            // An item that is already checked is added to the list's _checkedItems, and also to
            // its group's list when it has a group, at the moment its host is built.
            _owner = owner;
            _item = item;

            if (_item.Checked)
            {
                _owner._checkedItems.Add(_item);

                if (_item.Group != null)
                    _item.Group._checkedItems.Add(_item);
            }

            refreshSubItem();
        }

        // rebuild the subitem hosts from the subitems of the item.
        [Description("Refresh ListViewSubItemHost contained in this host.")]
        public void refreshSubItem()
        {
            // Discards the old hosts and builds a new one for each sub-item in index order. Each
            // host measures itself as soon as it is created.
            _subItemHosts.Clear();

            int index = 0;
            while (index <= _item.SubItems.Count)
            {
                ListViewSubItemHost subItemHost = new ListViewSubItemHost(this, _item.SubItems[index]);
                subItemHost.measureOriginal();
                _subItemHosts.Add(subItemHost);
                index++;
            }
        }

        // move each subitem host to its column position.
        public void relocateSubItems()
        {
            // Calls moveX on every sub-item host, in sub-item order.
            foreach (ListViewSubItemHost subItemHost in _subItemHosts)
                subItemHost.moveX();
        }

        // draw the value of a subitem as a bar within the range of the column.
        [Description("Draw bar chart of a ListViewSubItem with associated column header.")]
        private void drawBar(Graphics g, Rectangle rect, ListViewItem.ListViewSubItem subItem, ColumnHeader column)
        {
            // Nothing is drawn unless MaximumValue is above MinimumValue, which also keeps the
            // division by the range from being zero.
            if (column.MaximumValue > column.MinimumValue)
            {
                Rectangle barRect = rect;
                GraphicsPath path = null;

                // The bar is inset 1 pixel at the top and 2 at the bottom, with rounded corners of
                // radius 2.
                barRect.Y = barRect.Y + 1;
                barRect.Height = barRect.Height - 3;
                path = Meldemex.Renderer.Drawing.roundedRectangle(barRect, 2, 2, 2, 2);

                try
                {
                    // Value is converted to a double, so any numeric type is accepted; a value that
                    // cannot be converted throws, the catch below swallows it, and only the outline
                    // is drawn.
                    double value = Convert.ToDouble(subItem.Value, _owner._ci);
                    double range = column.MaximumValue - column.MinimumValue;
                    Rectangle valueRect = barRect;
                    double offset = value - column.MinimumValue;

                    // Values outside the column's range get only the outline. For example, with a
                    // range of 0 to 200 and a bar 100 pixels wide, a value of 50 fills Ceiling(50
                    // * 100 / 200) = 25 pixels.
                    if (offset >= 0d && offset <= range)
                    {
                        valueRect.Width = (int)Math.Ceiling(offset * barRect.Width / range);

                        // Clipping the filled rectangle to the rounded path keeps the left corners
                        // rounded.
                        Region region = new Region(path);
                        region.Intersect(valueRect);

                        LinearGradientBrush glowBrush = new LinearGradientBrush(valueRect, Color.Black, Color.White, LinearGradientMode.Vertical);
                        glowBrush.InterpolationColors = Meldemex.Renderer.Drawing.BarGlow;

                        // Uses the sub-item's colour when the list is enabled and gray when it is
                        // disabled, then lays the glow gradient over it.
                        if (_owner.Enabled)
                            g.FillRegion(new SolidBrush(subItem.Color), region);
                        else
                            g.FillRegion(Brushes.Gray, region);

                        g.FillRegion(glowBrush, region);

                        region.Dispose();
                        glowBrush.Dispose();
                    }
                }
                catch (Exception)
                {
                }

                // The outline is drawn after the fill, even when the value is out of range or
                // could not be converted.
                g.DrawPath(Pens.Black, path);
                path.Dispose();
            }
        }
    } // end class

    #endregion
}

#endregion
}
