/*
 * Keeps one ColumnHost per ColumnHeader in `_columnHosts`, and the list's order is the display
 * order, so a host's position in it becomes its column's `_displayIndex`. `relocateHosts` first
 * sizes the visible frozen columns, then the visible unfrozen ones, then shares what is left among
 * Fill columns, and finally calls `moveColumns` to assign X positions. `moveColumns` places frozen
 * columns from the left and unfrozen columns after them, shifted by the scroll offset. Both
 * methods reserve the same left-hand area for row numbers (Details view) and checkboxes, so they
 * must stay in step. The property getters and filter methods only read or route through the host
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Meldemex.Renderer;
using Meldemex.Renderer.Controls;
using ToolTip = Meldemex.Renderer.Controls.ToolTip;
using ToolStripDropDown = Meldemex.Renderer.Controls.ToolStripDropDown;

namespace Meldemex.Control
{
    public partial class ListView : System.Windows.Forms.Control
    {
        private partial class ColumnHeaderControl : System.Windows.Forms.Control
        {
            #region GDI objects
            /// <summary>
            /// Checkbox box in the header, 14 by 14 pixels at x 3. The constructor centres it
            /// vertically, for example Height 21 gives y (21-16)/2 = 2.
            /// </summary>
            private Rectangle _chkRect;
            #endregion

            private bool _chkHover = false;
            private CheckState _chkState = CheckState.Unchecked;
            private ListView _owner;
            /// <summary>
            /// List order is the display order: `addHost` appends, and both `addHost` and
            /// `removeHost` copy each host's position into its column's `_displayIndex`.
            /// </summary>
            private List<ColumnHost> _columnHosts;
            /// <summary>
            /// Cleared by `removeHost` when its column goes and by `clearHosts`, so it never points
            /// at a host that has left the list.
            /// </summary>
            private ColumnHost _selectedHost = null;
            /// <summary>
            /// Set by `moveColumns` to the x just past the last frozen column plus its gap;
            /// unfrozen columns start from here before the scroll offset is applied.
            /// </summary>
            private int _frozenRight = 0;
            private FilterChooser _shownChooser = null;
            private ToolStripDropDown _toolStrip;
            private ToolTip _toolTip;
            private string _currentToolTip = "";
            private string _currentToolTipTitle = "";
            private Image _currentToolTipImage = null;
            private Rectangle _currentToolTipRect;
            private bool _onColumnResize = false;
            private ColumnHost _resizeHost = null;
            /// <summary>
            /// Both resize positions start at -1.
            /// </summary>
            private int _resizeStartX = -1;
            private int _resizeCurrentX = -1;
            private ColumnHost _reorderHost = null;
            private ColumnHost _reorderTarget = null;
            private bool _onColumnReorder = false;
            private Point _reorderStart;
            private Point _reorderCurrent;
            private bool _optHover = false;
            private bool _optOnDown = false;
            /// <summary>
            /// Ten-pixel strip at the right edge, rebuilt on every `relocateHosts` call.
            /// </summary>
            private Rectangle _optRect;
            private bool _resumePainting = true;

            #region events
            [Description("Occurs when the column order has been changed.")]
            public event EventHandler<ColumnEventArgs> ColumnOrderChanged;

            [Description("Occurs when the column filter has been changed.")]
            public event EventHandler<ColumnEventArgs> AfterColumnFilter;

            [Description("Occurs when the column custom filter is choosen.")]
            public event EventHandler<ColumnEventArgs> AfterColumnCustomFilter;

            [Description("Occurs when the CheckBox checked status has been changed.")]
            public event EventHandler<EventArgs> CheckedChanged;

            [Description("Occurs when the ColumnHeader width has been changed.")]
            public event EventHandler<ColumnEventArgs> AfterColumnResize;
            #endregion

            /// <summary>
            /// Wires this control's own mouse, paint and resize handlers, turns on double-buffered
            /// painting, docks to the top and sizes the height from the font. It also creates the
            /// tooltip and the drop-down, which receive this control in their constructors.
            /// </summary>
            public ColumnHeaderControl(ListView owner, Font font)
            {
                this.Resize += new EventHandler(ColumnHeaderControl_Resize);
                this.Paint += new PaintEventHandler(ColumnHeaderControl_Paint);
                this.MouseUp += new MouseEventHandler(ColumnHeaderControl_MouseUp);
                this.MouseMove += new MouseEventHandler(ColumnHeaderControl_MouseMove);
                this.MouseLeave += new EventHandler(ColumnHeaderControl_MouseLeave);
                this.MouseDown += new MouseEventHandler(ColumnHeaderControl_MouseDown);
                this.EnabledChanged += new EventHandler(ColumnHeaderControl_EnabledChanged);
                this.DoubleClick += new EventHandler(ColumnHeaderControl_DoubleClick);

                _owner = owner;
                _columnHosts = new List<ColumnHost>();

                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.ResizeRedraw, true);
                this.Dock = DockStyle.Top;
                this.Font = font;
                // Four pixels of padding above and below the text, for example a font height of 13
                // gives a header 21 pixels high.
                this.Height = this.Font.Height + 8;
                _chkRect = new Rectangle(3, ((this.Height - 16) / 2), 14, 14);

                _toolTip = new ToolTip(this);
                _toolTip.AnimationSpeed = 20;
                _toolTip.Draw += new EventHandler<DrawEventArgs>(_toolTip_Draw);
                _toolTip.Popup += new EventHandler<PopupEventArgs>(_toolTip_Popup);

                _toolStrip = new ToolStripDropDown(this);
                _toolStrip.SizingGrip = ToolStripDropDown.SizingGripMode.BottomRight;
                _toolStrip.Closed += new ToolStripDropDownClosedEventHandler(_toolStrip_Closed);
            }

            /// <summary>
            /// Always appends, so a new column appears last whatever index it has in the owner's
            /// collection. It then relocates with scroll 0.
            /// </summary>
            public void addHost(ColumnHeader aColumn)
            {
                ColumnHost host = new ColumnHost(aColumn, this);
                _columnHosts.Add(host);
                                
                aColumn._displayIndex = _columnHosts.IndexOf(host);
                relocateHosts();
            }

            /// <summary>
            /// Removes every host that refers to `aColumn`, not only the first. It then renumbers
            /// the display indices of the remaining columns and relocates with scroll 0.
            /// </summary>
            public void removeHost(ColumnHeader aColumn)
            {
                int i = 0;

                if (_selectedHost != null && _selectedHost.Column == aColumn) _selectedHost = null;

                // `i` advances only when nothing is removed, because `RemoveAt` shifts the next
                // host into slot `i`.
                while (i < _columnHosts.Count)
                {
                    if (object.ReferenceEquals(_columnHosts[i].Column, aColumn))
                    {                        
                        _columnHosts.RemoveAt(i);
                    }
                    else i++;
                }

                foreach (ColumnHost host in _columnHosts) host.Column._displayIndex = _columnHosts.IndexOf(host);
                relocateHosts();
            }

            /// <summary>
            /// Does not relocate or renumber anything; with the list empty there is nothing left to
            /// place.
            /// </summary>
            public void clearHosts()
            {
                _columnHosts.Clear();               
                _selectedHost = null;
            }

            #region coding for moving and resizing of columns
            /// <summary>
            /// `startX` is the horizontal scroll offset handed to `moveColumns`. Callers pass 0 or
            /// the negated scroll value. Every visible column takes its width plus a 2-pixel gap.
            /// </summary>
            public void relocateHosts(int startX)
            {
                // Five pixels are held back from the control width before any column is sized.
                int widthAvailable = this.Width - 5;
                int x = 1;
                int frozenWidthUsed = 0;
                int xRef;
                if (_owner._view == View.Details && _owner._rowNumbers)
                {
                    // The row-number area is as wide as the item count's text plus 2, for example
                    // the width of "250" when there are 250 items.
                    xRef = (int)(_owner._gObj.MeasureString(_owner._items.Count.ToString(), _owner.Font).Width + 2);
                    x += xRef;
                    widthAvailable -= xRef;
                }

                if (_owner._checkBoxes)
                {
                    x += 22;
                    widthAvailable -= 22;
                }

                // The vertical scrollbar's width is reserved in every view except Preview.
                if (_owner._view != View.Preview) widthAvailable -= _owner._vScroll.Width;

                // When no width is left, host widths keep their earlier values, but `_optRect` and
                // `moveColumns` are still updated below.
                if (widthAvailable > 0)
                {
                    #region First step, get the width to be used by Columns which are Frozen and visible
                    // Frozen columns are sized first, so a frozen Percentage column takes its
                    // share of the width available before anything is given to other columns. No
                    // Fill case exists here, so in this pass a frozen Fill column keeps its
                    // current width.
                    foreach (ColumnHost host in _columnHosts)
                    {
                        if (host.Column.Frozen && host.Column.Visible)
                        {
                            switch (host.Column.SizeType)
                            {
                                case ColumnSizeType.Fixed:
                                    host.Width = host.Column.Width;
                                    break;

                                case ColumnSizeType.Auto:
                                    host.Width = _owner.getSubItemMaxWidth(host.Column);
                                    break;

                                case ColumnSizeType.Percentage:
                                    {
                                        // `Column.Width` is read as a percentage here, for example
                                        // 25 with 800 available gives 200.
                                        host.Width = (host.Column.Width * widthAvailable / 100);
                                        break;
                                    }
                            }

                            host.Height = this.Height;

                            frozenWidthUsed += host.Width + 2;
                        }
                    }
                    #endregion

                    widthAvailable -= frozenWidthUsed;

                    #region Second step, get the width to be used by Columns which is Unfrozen and visible
                    // Unfrozen Percentage columns use `widthAvailable` as it stands at that point,
                    // which already excludes frozen columns and the unfrozen columns listed before
                    // them.
                    int fillCount = 0;
                    foreach (ColumnHost host in _columnHosts)
                    {
                        if (host.Column.Visible && !host.Column.Frozen)
                        {
                            switch (host.Column.SizeType)
                            {
                                case ColumnSizeType.Fixed:
                                    host.Width = host.Column.Width;
                                    break;

                                case ColumnSizeType.Auto:
                                    host.Width = _owner.getSubItemMaxWidth(host.Column);
                                    break;

                                case ColumnSizeType.Fill:
                                    fillCount++;
                                    break;

                                case ColumnSizeType.Percentage:
                                    {
                                        host.Width = (host.Column.Width * widthAvailable / 100);
                                        break;
                                    }
                            }

                            host.Height = this.Height;

                            // Fill columns are skipped here, so they take neither their width nor
                            // their 2-pixel gap from what is left.
                            if (host.Column.SizeType != ColumnSizeType.Fill) widthAvailable -= host.Width + 2;
                        }
                    }
                    #endregion

                    #region Third step, distribute extra space to fill column
                    if (fillCount > 0)
                    {
                        foreach (ColumnHost host in _columnHosts)
                        {
                            // Applies to any visible Fill column, frozen or not. Example: 300 left
                            // and 2 Fill columns gives (300 + 4) / 2 = 152 each; integer division
                            // drops any remainder.
                            if (host.Column.Visible && host.Column.SizeType == ColumnSizeType.Fill) host.Width = (widthAvailable + fillCount * 2) / fillCount;
                        }
                    }
                    #endregion
                }

                // Uses `Right`, the control's right edge in its parent's coordinates, minus 10.
                _optRect = new Rectangle(Right - 10, 0, 10, Height);

                moveColumns(startX);
            }

            public void relocateHosts()
            {
                this.relocateHosts(0);
            }

            /// <summary>
            /// Assigns X positions only, using the widths set by `relocateHosts`. `xScroll` is
            /// added only to unfrozen columns, so frozen columns stay fixed while the rest scroll.
            /// Example: with checkboxes on, x starts at 23. A 50-wide frozen column then sits at 23
            /// and the next x is 75, and `xScroll` -30 puts the first unfrozen column at 45.
            /// </summary>
            public void moveColumns(int xScroll)
            {
                int x = 1;
                if (_owner._checkBoxes) x += 22;

                // Same row-number width as in `relocateHosts`; the checkbox area is added first
                // here, but the total is the same.
                if (_owner._view == View.Details && _owner._rowNumbers)
                {
                    int xRef = (int)(_owner._gObj.MeasureString(_owner._items.Count.ToString(), _owner.Font).Width + 2);
                    x += xRef;
                }

                #region Frozen columns
                foreach (ColumnHost host in _columnHosts)
                {
                    if (host.Column.Frozen && host.Column.Visible)
                    {
                        host.X = x;
                        x = host.Right + 2;                        
                    }
                }
                #endregion

                _frozenRight = x;
                x = _frozenRight;

                x += xScroll;

                #region Unfrozen columns
                foreach (ColumnHost host in _columnHosts)
                {
                    if (host.Column.Visible && !host.Column.Frozen)
                    {
                        host.X = x;                        
                        x = host.Right + 2;
                    }
                }
                #endregion
            }
            #endregion

            #region properties
            /// <summary>
            /// Only stores the state and repaints when the owner shows checkboxes; this setter does
            /// not raise `CheckedChanged`.
            /// </summary>
            public CheckState CheckState
            {
                get { return _chkState; }
                set
                {
                    if (_chkState != value)
                    {
                        _chkState = value;
                        if (_owner._checkBoxes) this.Invalidate();
                    }
                }
            }

            [Description("Gets a value indicating column resize operation is performed.")]
            public bool OnColumnResize
            {
                get { return _onColumnResize; }
            }

            [Description("Gets current column resize position.")]
            public int ResizeCurrentX
            {
                get { return _resizeCurrentX; }
            }

            [Description("Gets total width of the visible columns.")]
            public int ColumnsWidth
            {
                // Adds width plus the 2-pixel gap of each visible column, for example widths 100
                // and 50 give 154.
                get
                {
                    int i = 0;
                    foreach (ColumnHost host in _columnHosts)
                    {
                        if (host.Column.Visible) i = i + host.Width + 2;
                    }

                    return i;
                }
            }

            [Description("Gets a ColumnHeader specified by its displayed index, and Frozen property is ignored.  However, Frozen columns is displayed first than the others.")]
            public ColumnHeader ColumnAt(int index)
            {
                // Indexes the host list directly, so hidden columns count. Any index outside the
                // list gives null.
                if (index >= 0 & index < _columnHosts.Count) return _columnHosts[index].Column; else return null;
            }

            [Description("Gets the bounding rectangle of a ColumnHeader.")]
            public Rectangle ColumnRectangle(ColumnHeader column)
            {
                foreach (ColumnHost host in _columnHosts)
                {
                    if (host.Column == column) return host.Bounds;
                }

                // A column with no host gives an empty rectangle at the origin.
                return new Rectangle(0, 0, 0, 0);
            }

            [Description("Gets total width of all unfrozen and visible columns.")]
            public int UnFrozenWidth
            {
                get
                {
                    int i = 0;
                    foreach (ColumnHost host in _columnHosts)
                    {
                        if (host.Column.Visible && !host.Column.Frozen) i = i + host.Width + 2;
                    }

                    return i;
                }
            }

            [Description("Gets total width of all frozen and visible columns, and reserved area.")]
            public int FrozenWidth
            {
                get
                {
                    int i = 0;
                    foreach (ColumnHost host in _columnHosts)
                    {
                        if (host.Column.Visible && host.Column.Frozen) i = i + host.Width + 2;
                    }
                    return i;
                }
            }

            [Description("Gets all frozen and visible columns in the collection, sorted by its display index.")]
            public List<ColumnHeader> FrozenColumns
            {
                get
                {
                    List<ColumnHeader> headers = new List<ColumnHeader>();
                    foreach (ColumnHost host in _columnHosts)
                    {
                        if (host.Column.Visible & host.Column.Frozen) headers.Add(host.Column);
                    }

                    return headers;
                }
            }

            [Description("Gets all unfrozen and visible columns in the collection, sorted by its display index.")]
            public List<ColumnHeader> UnFrozenColumns
            {
                get
                {
                    List<ColumnHeader> headers = new List<ColumnHeader>();
                    foreach (ColumnHost host in _columnHosts)
                    {
                        if (host.Column.Visible & !host.Column.Frozen) headers.Add(host.Column);
                    }

                    return headers;
                }
            }

            [Description("Gets an area used in the ColumnHeaderControl to display all visible columns.")]
            public Rectangle DisplayedRectangle
            {
                // Spans from the smallest X to the largest right edge plus gap over visible hosts.
                // Example: hosts at 1..101 and 103..153 give X 1, width 154. With no visible
                // column the result is zero-wide at 0.
                get
                {
                    int min = 0;
                    int max = 0;
                    bool first = true;
                    foreach (ColumnHost host in _columnHosts)
                    {
                        if (host.Column.Visible)
                        {
                            if (first)
                            {
                                min = host.Bounds.X;
                                first = false;
                            }
                            else
                            {
                                if (min > host.Bounds.X) min = host.Bounds.X;
                            }
                            if (max < host.Bounds.Right + 2) max = host.Bounds.Right + 2;
                        }
                    }

                    return new Rectangle(min, 0, max - min, Height);
                }
            }

            [Description("Gets an area used in the ColumnHeaderControl to display all frozen and visible columns.")]
            public Rectangle FrozenRectangle
            {
                get
                {
                    // -1 marks "no frozen column seen yet". With no visible frozen column the
                    // result is X -1 and width 1.
                    int min = -1;
                    int max = 0;
                    foreach (ColumnHost host in _columnHosts)
                    {
                        if (host.Column.Visible & host.Column.Frozen)
                        {
                            if (min == -1)
                            {
                                min = host.Bounds.X;
                            }
                            else
                            {
                                if (min > host.Bounds.X) min = host.Bounds.X;
                            }
                            if (max < host.Bounds.Right + 2) max = host.Bounds.Right + 2;
                        }
                    }

                    return new Rectangle(min, 0, max - min, Height);
                }
            }

            [Description("Gets an area used in the ColumnHeaderControl to display all visible and unfrozen columns.")]
            public Rectangle UnFrozenRectangle
            {
                // Same span as `DisplayedRectangle`, limited to unfrozen columns. X can be
                // negative when the columns are scrolled left.
                get
                {
                    int min = 0;
                    int max = 0;
                    bool first = true;
                    foreach (ColumnHost host in _columnHosts)
                    {
                        if (host.Column.Visible & !host.Column.Frozen)
                        {
                            if (first)
                            {
                                min = host.Bounds.X;
                                first = false;
                            }
                            else
                            {
                                if (min > host.Bounds.X) min = host.Bounds.X;
                            }
                            if (max < host.Bounds.Right + 2) max = host.Bounds.Right + 2;
                        }
                    }

                    return new Rectangle(min, 0, max - min, Height);
                }
            }

            public List<ColumnFilterHandle> FilterHandlers
            {
                // Follows the order of the owner's `_columns`, not the display order. A column
                // with no host adds nothing, so positions can differ from column indices.
                get
                {
                    List<ColumnFilterHandle> filterHandlers = new List<ColumnFilterHandle>();
                    foreach (ColumnHeader column in _owner._columns)
                    {
                        foreach (ColumnHost host in _columnHosts)
                        {
                            if (host.Column == column)
                            {
                                filterHandlers.Add(host.FilterHandler);
                                break;
                            }
                        }
                    }

                    return filterHandlers;
                }
            }

            [Description("Gets a ColumnFilterHandle object specified by its ColumnHeader.")]
            public ColumnFilterHandle FilterHandler(ColumnHeader column)
            {
                foreach (ColumnHost host in this._columnHosts)
                {
                    if (host.Column == column) return host.FilterHandler;
                }

                // Null when no host belongs to `column`.
                return null;
            }
            #endregion

            /// <summary>
            /// `columnIndex` is a position in the owner's `Columns` collection, not a display
            /// index. Only the first matching host is reloaded.
            /// </summary>
            public void reloadFilter(int columnIndex, List<Object> objs)
            {
                foreach (ColumnHost host in _columnHosts)
                {
                    if (_owner.Columns.IndexOf(host.Column) == columnIndex)
                    {
                        host.FilterHandler.reloadFilter(objs);
                        break;
                    }
                }
            }

            /// <summary>
            /// Matches the column by its index in the owner's `Columns` collection, the same way as
            /// `reloadFilter`.
            /// </summary>
            public void addFilter(int columnIndex, Object obj)
            {
                foreach (ColumnHost host in _columnHosts)
                {
                    if (_owner.Columns.IndexOf(host.Column) == columnIndex)
                    {
                        host.FilterHandler.addFilter(obj);
                        break;
                    }
                }
            }

            /// <summary>
            /// Empties every host's filter items.
            /// </summary>
            public void clearFilters()
            {
                foreach (ColumnHost host in _columnHosts)
                    host.FilterHandler.Items.Clear();
            }

            /// <summary>
            /// Counts visible frozen columns first, then visible unfrozen ones, which matches the
            /// on-screen order. Example: hosts A (unfrozen), B (frozen), C (unfrozen) give B 0, A
            /// 1, C 2. A hidden, absent or null column gives -1.
            /// </summary>
            public int getDisplayedIndex(ColumnHeader column)
            {
                if (column == null) return -1;
                else
                {
                    int i = 0;

                    #region First step, locate Frozen columns
                    foreach (ColumnHost host in this._columnHosts)
                    {
                        if (host.Column.Visible && host.Column.Frozen)
                        {
                            if (host.Column == column) return i;

                            i++;
                        }
                    }
                    #endregion

                    #region Second afterwards, locate Unfrozen columns
                    foreach (ColumnHost host in this._columnHosts)
                    {
                        if (host.Column.Visible && !host.Column.Frozen)
                        {
                            if (host.Column == column) return i;

                            i++;
                        }
                    }
                    #endregion

                    return -1;
                }
            }
        }
    }
}
