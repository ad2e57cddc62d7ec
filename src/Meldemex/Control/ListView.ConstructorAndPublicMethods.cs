/*
 * Implements the core of a custom owner-drawn list view control: the constructor, keyboard input
 * routing, callbacks that items and subitems invoke when their state changes, public properties,
 * and the search, label-edit and filter methods. Each ListViewItem is shown through a
 * ListViewItemHost kept in _itemHosts, and each group through a ListViewGroupHost, so most methods
 * first scan the hosts for the one that wraps the given item. After a change, callers usually run
 * sortAll, then measureAll, then relocateAll, then Invalidate, so that sizes are known before
 * positions and positions are known before painting. The collections notify the control through
 * the After/Before events that are wired up once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using Meldemex.Renderer;
using ToolTip = Meldemex.Renderer.Controls.ToolTip;
using System.Drawing.Drawing2D;
using System.Threading;
using DrawingPoint = System.Drawing.Point;

namespace Meldemex.Control
{
    public partial class ListView : System.Windows.Forms.Control
    {
        #region private members
        private VScrollBar _vScroll = new VScrollBar();
        private HScrollBar _hScroll = new HScrollBar();
        private bool _checkBoxes = false;
        private bool _rowNumbers = false;
        private bool _showColumnOptions = true;
        private View _view = View.Details;
        /// <summary>
        /// Only read for the Preview view, where it decides which arrow keys IsInputKey claims for
        /// the control.
        /// </summary>
        private SlideLocation _slideLocation = SlideLocation.Bottom;
        /// <summary>
        /// Starts at the smallest allowed thumbnail size; the constructor also uses that same value
        /// as the initial width and height of the control.
        /// </summary>
        private int _thumbnailSize = _minThumbnailSize;
        private int _iconSize = 32;
        private bool _allowMultiline = false;
        /// <summary>
        /// One host per item; most item lookups in this class scan this list linearly and compare
        /// host.Item with the target item.
        /// </summary>
        private List<ListViewItemHost> _itemHosts = new List<ListViewItemHost>();
        private List<ListViewGroupHost> _groupHosts = new List<ListViewGroupHost>();
        private List<ListViewItemHost> _frozenHosts = new List<ListViewItemHost>();
        /// <summary>
        /// Culture used to format values; it falls back to Drawing.en_us_ci when the Culture
        /// property is set to null.
        /// </summary>
        private CultureInfo _ci = Drawing.en_us_ci;
        private ListViewItemHost _selectedHost = null;
        private bool _showGroups = true;
        private ListViewItemHost _hoverHost = null;

        private bool _fullRowSelect = false;
        private bool _labelEdit = false;
        private Color _previewBackColor = Color.Black;
        private bool _itemTooltip = true;
        private bool _needToolTip = false;
        private ListViewItemHost _currentEditedHost = null;
        private RowsDock _frozenRowsDock = RowsDock.Bottom;
        private bool _customDrawDragBitmap = false;
        private int _columnRef = -1;
        /// <summary>
        /// When true, _itemCheckedChanged only raises ItemAfterCheck and _itemGroupChanged returns
        /// at once, so the host and group bookkeeping is skipped.
        /// </summary>
        private bool _internalThread = false;
        private bool _mouseOnClientArea = false;
        /// <summary>
        /// Starts at -1, which lies outside every valid item index.
        /// </summary>
        private int _selectedIndex = -1;
        private Bitmap _slideBgImage = null;
        private bool _dragBegin = false;
        private DrawingPoint _startDragPoint = DrawingPoint.Empty;
        private ImageList _imglDrag = new ImageList();
        private int _dragKeyState = 0;
        private System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        private object _dragSource = null;
        private int _lastVScrollValue = 0;
        /// <summary>
        /// A 1x1 bitmap that backs the _gObj Graphics created in the constructor, so a Graphics
        /// exists before the control has a window handle.
        /// </summary>
        private Bitmap _gBmp = new Bitmap(1, 1);
        private string _currentToolTip = "";
        private string _currentToolTipTitle = "";
        private Image _currentToolTipImage = null;
        private ListViewItemHost _tooltipCaller = null;

        /// <summary>
        /// Sets up double-buffered painting, the shared drawing resources, every child collection
        /// and control, and the event wiring, then measures everything once. The order matters: the
        /// collections must exist before their events are attached, and the column control must be
        /// added before the vertical scroll bar is placed under it.
        /// </summary>
        public ListView()
        {
            // With AllPaintingInWmPaint and OptimizedDoubleBuffer the control paints off-screen in
            // one pass, which avoids flicker. ResizeRedraw repaints the whole control on every
            // resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            base.BackColor = Color.White;
            base.Padding = new Padding(1);
            _gObj = Graphics.FromImage(_gBmp);

            // A three-stop blend for line pens: fully transparent at 0 and 1 and opaque at 0.5, so
            // a line fades in toward its middle and fades out again.
            Color[] lineColors = new Color[3];
            float[] linePositions = new float[3];
            lineColors[0] = Color.FromArgb(0, 158, 187, 221);
            lineColors[1] = Color.FromArgb(158, 187, 221);
            lineColors[2] = Color.FromArgb(0, 158, 187, 221);
            linePositions[0] = 0f;
            linePositions[1] = 0.5f;
            linePositions[2] = 1f;
            _linePenBlend = new ColorBlend();
            _linePenBlend.Colors = lineColors;
            _linePenBlend.Positions = linePositions;

            // Group headers use a bold copy of the control font when the family supports bold;
            // otherwise they share the control font itself.
            if (Font.FontFamily.IsStyleAvailable(FontStyle.Bold))
                _groupFont = new Font(Font.FontFamily.Name, Font.Size, FontStyle.Bold);
            else
                _groupFont = Font;

            _columns = new ColumnHeaderCollection(this);
            _columnControl = new ColumnHeaderControl(this, Meldemex.Renderer.ToolTip.TextFont);
            _groups = new ListViewGroupCollection(this);
            _items = new ListViewItemCollection(this);
            _checkedItems = new CheckedListViewItemCollection(this);
            _selectedItems = new SelectedListViewItemCollection(this);
            _frozenItems = new FrozenListViewItemCollection(this);
            _defaultGroup = new ListViewGroup(this);
            _slider = new ItemSlider(this);
            _txtEditor = new TextBoxLabelEditor();
            _txtEditor.Visible = false;

            _columns.AfterClear += _columns_AfterClear;
            _columns.AfterInsert += _columns_AfterInsert;
            _columns.AfterRemove += _columns_AfterRemove;
            _columnControl.AfterColumnCustomFilter += _columnControl_AfterColumnCustomFilter;
            _columnControl.AfterColumnFilter += _columnControl_AfterColumnFilter;
            _columnControl.AfterColumnResize += _columnControl_AfterColumnResize;
            _columnControl.CheckedChanged += _columnControl_CheckedChanged;
            _columnControl.ColumnOrderChanged += _columnControl_ColumnOrderChanged;
            _groups.AfterClear += _groups_AfterClear;
            _groups.AfterInsert += _groups_AfterInsert;
            _groups.AfterRemove += _groups_AfterRemove;
            _items.AfterClear += _items_AfterClear;
            _items.AfterInsert += _items_AfterInsert;
            _items.AfterRemove += _items_AfterRemove;
            _checkedItems.AfterClear += _checkedItems_AfterClear;
            _checkedItems.AfterRemove += _checkedItems_AfterRemove;
            _frozenItems.AfterClear += _frozenItems_AfterClear;
            _frozenItems.AfterInsert += _frozenItems_AfterInsert;
            _frozenItems.AfterRemove += _frozenItems_AfterRemove;
            _frozenItems.Clearing += _frozenItems_Clearing;
            _frozenItems.Inserting += _frozenItems_Inserting;
            _frozenItems.Removing += _frozenItems_Removing;
            _defaultGroup.AfterCheck += _defaultGroup_AfterCheck;
            _defaultGroup.AfterCollapse += _defaultGroup_AfterCollapse;
            _defaultGroup.AfterExpand += _defaultGroup_AfterExpand;
            _defaultGroup.BeforeCheck += _defaultGroup_BeforeCheck;
            _defaultGroup.BeforeCollapse += _defaultGroup_BeforeCollapse;
            _defaultGroup.BeforeExpand += _defaultGroup_BeforeExpand;
            _slider.ValueChanged += new ItemSlider.ValueChangedEventHandler(_slider_ValueChanged);
            _txtEditor.KeyDown += _txtEditor_KeyDown;
            _txtEditor.LostFocus += _txtEditor_LostFocus;
            _selectedItems.AfterInsert += _selectedItems_AfterInsert;
            _selectedItems.AfterRemove += _selectedItems_AfterRemove;
            _selectedItems.AfterClear += _selectedItems_AfterClear;

            // The identity matrix, and a mirror matrix that scales y by -1 and so flips drawing
            // vertically.
            _normalMatrix = new Matrix(1f, 0f, 0f, 1f, 0f, 0f);
            _mirrorMatrix = new Matrix(1f, 0f, 0f, -1f, 0f, 0f);
            _gObj.SmoothingMode = SmoothingMode.AntiAlias;
            _gObj.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // Items without a group are collected in this built-in group, and _defaultGroupHost
            // draws it.
            _defaultGroup.Text = "Default";
            _defaultGroupHost = new ListViewGroupHost(this, _defaultGroup);

            _tooltip = new ToolTip(this);
            _tooltip.AnimationSpeed = 20;
            _tooltip.Draw += _tooltip_Draw;
            _tooltip.Popup += _tooltip_Popup;

            // The timer stays off until something enables it; once running it ticks every 250 ms.
            _timer.Enabled = false;
            _timer.Interval = 250;
            _timer.Tick += _timer_Tick;

            this.Controls.Add(_txtEditor);
            this.Controls.Add(_columnControl);

            // The vertical bar starts one pixel below the column header control and lies flush
            // against the right edge of the client area. The horizontal bar lies along the bottom.
            // Both stay hidden until the layout needs them.
            _vScroll.Top = _columnControl.Bottom + 1;
            _vScroll.Left = _clientArea.Right - _vScroll.Width;
            _vScroll.Visible = false;
            _hScroll.Left = 1;
            _hScroll.Top = _clientArea.Bottom - _hScroll.Height;
            _hScroll.Visible = false;
            this.Controls.Add(_vScroll);
            this.Controls.Add(_hScroll);
            _vScroll.ValueChanged += _vScroll_ValueChanged;
            _hScroll.ValueChanged += _hScroll_ValueChanged;

            this.Size = new Size(_minThumbnailSize, _minThumbnailSize);
            this.AllowDrop = true;

            this.Resize += ListView_Resize;
            this.Paint += ListView_Paint;
            this.MouseWheel += ListView_MouseWheel;
            this.MouseUp += ListView_MouseUp;
            this.MouseMove += ListView_MouseMove;
            this.MouseLeave += ListView_MouseLeave;
            this.MouseEnter += ListView_MouseEnter;
            this.MouseDown += ListView_MouseDown;
            this.LostFocus += ListView_LostFocus;
            this.KeyPress += ListView_KeyPress;
            this.KeyDown += ListView_KeyDown;
            this.GotFocus += ListView_GotFocus;
            this.FontChanged += ListView_FontChanged;
            this.EnabledChanged += ListView_EnabledChanged;
            this.Disposed += ListView_Disposed;
            this.DragEnter += ListView_DragEnter;
            this.DragLeave += ListView_DragLeave;
            this.DragOver += ListView_DragOver;
            this.DragDrop += ListView_DragDrop;

            // The first measurement runs only after all collections, hosts and scroll bars exist,
            // because measureAll depends on them.
            measureAll();
            this.ResumeLayout();
        }

        /// <summary>
        /// Returning true makes WinForms pass the key to KeyDown instead of using it for dialog
        /// navigation, such as moving focus with the arrow keys. Which keys are claimed depends on
        /// the view. Details claims Left and Right only while horizontal scrolling is possible.
        /// Preview claims only the arrow pair that runs along the slide strip. Every other view
        /// claims all navigation keys.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            if (_view == View.Details)
            {
                switch (keyData)
                {
                    case Keys.Space:
                    case Keys.PageUp:
                    case Keys.PageDown:
                    case Keys.End:
                    case Keys.Home:
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.F2:
                        return true;
                    case Keys.Left:
                    case Keys.Right:
                        return _hScroll.Visible;
                    default:
                        return base.IsInputKey(keyData);
                }
            }
            if (_view == View.Preview)
            {
                switch (keyData)
                {
                    case Keys.Space:
                    case Keys.End:
                    case Keys.Home:
                    case Keys.F2:
                        return true;
                    case Keys.Left:
                    case Keys.Right:
                        // A slide strip at the top or bottom runs horizontally, so only Left and
                        // Right move through it.
                        return _slideLocation == SlideLocation.Bottom || _slideLocation == SlideLocation.Top;
                    case Keys.Up:
                    case Keys.Down:
                        return _slideLocation == SlideLocation.Left || _slideLocation == SlideLocation.Right;
                    default:
                        return base.IsInputKey(keyData);
                }
            }
            switch (keyData)
            {
                case Keys.Space:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.F2:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Fired when checked property of ListViewItem has been changed.
        /// </summary>
        [Description("Fired when checked property of ListViewItem has been changed.")]
        internal void _itemCheckedChanged(ListViewItem item)
        {
            // In this mode only the event is raised; checked-collection and group state are left
            // untouched.
            if (_internalThread)
            {
                if (ItemAfterCheck != null)
                    this.ItemAfterCheck(this, new ItemEventArgs(item));
                return;
            }
            // Items without a group skip the group and control checked collections entirely.
            if (item.Group != null)
            {
                if (item.Checked)
                {
                    item.Group.CheckedItems.Add(item);
                    _checkedItems.Add(item);
                }
                else
                {
                    item.Group.CheckedItems.Remove(item);
                }
            }
            // Only the first host that wraps the item is handled. The group's checked state and
            // the column check state are refreshed, and the control repaints only when that host
            // is currently visible.
            foreach (ListViewItemHost host in _itemHosts)
            {
                if (!ReferenceEquals(host.Item, item)) continue;
                if (host.GroupHost != null)
                    host.GroupHost.checkCheckedState();

                changeColumnCheckState();

                if (host.IsVisible) this.Invalidate();
                if (ItemAfterCheck != null)
                    this.ItemAfterCheck(this, new ItemEventArgs(item));
                break;
            }

        }

        /// <summary>
        /// A change of this flag changes which font each subitem uses, so it is handled like an
        /// item font change.
        /// </summary>
        internal void _itemUseItemStyleForSubItemsChanged(ListViewItem item)
        {
            this._itemFontChanged(item);
        }

        /// <summary>
        /// Moves the item's host into the host of its new group, or into the default group host
        /// when Group is null, then re-sorts and redoes the whole layout. Nothing happens when no
        /// host wraps the item.
        /// </summary>
        internal void _itemGroupChanged(ListViewItem item)
        {
            if (_internalThread) return;

            ListViewItemHost host = null;
            foreach (ListViewItemHost h in _itemHosts)
            {
                if (h.Item != item) continue;
                host = h;
                break;
            }
            if (host == null) return;

            ListViewGroupHost parent = null;
            if (item.Group == null)
            {
                parent = _defaultGroupHost;
            }
            else
            {
                // The parent is the host whose Group is the same object as the item's group.
                foreach (ListViewGroupHost groupH in _groupHosts)
                {
                    if (groupH.Group != item.Group) continue;
                    parent = groupH;
                    break;
                }
            }
            // The host is taken out of its old group and the default group before it is added to
            // its new parent. Otherwise it could appear in both places.
            if (host.GroupHost != null)
                host.GroupHost.ItemHosts.Remove(host);
            _defaultGroupHost.ItemHosts.Remove(host);
            host.GroupHost = parent;
            parent.ItemHosts.Add(host);

            sortAll();

            measureAll();
            relocateAll();
            Invalidate();
        }

        /// <summary>
        /// Refreshes the host's subitem data, then re-sorts. It then realigns the column headers
        /// before measuring, because auto-sized columns can change width when subitem values
        /// change.
        /// </summary>
        internal void _itemSubItemsChanged(ListViewItem item)
        {
            ListViewItemHost host = null;
            foreach (ListViewItemHost h in _itemHosts)
            {
                if (h.Item != item) continue;
                host = h;
                break;
            }
            if (host == null) return;
            host.refreshSubItem();

            sortAll();
            // The header offset is the negative horizontal scroll value, so with hScroll.Value =
            // 80 the headers shift 80 pixels left and stay aligned with the scrolled rows.
            this._columnControl.relocateHosts(_hScroll.Visible ? -_hScroll.Value : 0);

            this.measureAll();
            this.relocateAll();
        }

        /// <summary>
        /// The offset of one lines subitem positions up with column indexes, so the first subitem
        /// addresses column 1. Changes to subitems past the last column are ignored.
        /// </summary>
        internal void _subitemValueChanged(ListViewItem.ListViewSubItem subitem)
        {
            int index = subitem.ListViewItem.SubItems.IndexOf(subitem) + 1;
            if (_columns.Count == 0 || index >= _columns.Count) return;

            if (_columns[index].SizeType == ColumnSizeType.Auto)
                _columnControl.relocateHosts(_hScroll.Visible ? -_hScroll.Value : 0);

            // One pass finds the host of the changed item and collects the distinct values of this
            // column across every item. For example, values 3, 5, 3 give the list [3, 5]. The
            // filter list of the column is rebuilt from those values.
            ListViewItemHost host = null;
            List<object> items = new List<object>();
            foreach (ListViewItemHost item in _itemHosts)
            {
                if (item.Item == subitem.ListViewItem)
                    host = item;
                if (item.Item.SubItems[index] != null)
                {
                    if (!items.Contains(item.Item.SubItems[index].Value))
                        items.Add(item.Item.SubItems[index].Value);
                }
            }
            if (host == null) return;

            _columnControl.reloadFilter(index, items);
            // Only the changed item's visibility is re-evaluated against the filters; the other
            // items keep their current visibility.
            host.Visible = filterItem(subitem.ListViewItem);

            // Sizes are remeasured only in Details view; the other views only relocate.
            if (_view == View.Details)
                this.measureAll();
            this.relocateAll();
            Invalidate();
        }

        /// <summary>
        /// Ignored when the item forces its own style onto every subitem, because the subitem font
        /// is not used then. For an auto-sized column every host is remeasured, because the column
        /// width may have changed. Otherwise only the affected host is remeasured.
        /// </summary>
        internal void _subitemFontChanged(ListViewItem.ListViewSubItem subitem)
        {
            if (subitem.ListViewItem.UseItemStyleForSubItems) return;
            bool resizeAll = false;
            int index = subitem.ListViewItem.SubItems.IndexOf(subitem) + 1;

            if (_columns.Count == 0 || index >= _columns.Count) return;

            if (_columns[index].SizeType == ColumnSizeType.Auto)
            {
                _columnControl.relocateHosts(_hScroll.Visible ? -_hScroll.Value : 0);
                resizeAll = true;
            }

            ListViewItemHost host = null;
            foreach (ListViewItemHost item in _itemHosts)
            {
                if (item.Item == subitem.ListViewItem)
                    host = item;
            }
            if (host == null) return;
            if (!resizeAll)
                host.measureSize();
            else
                foreach (ListViewItemHost item in _itemHosts) item.measureSize();

            // In Details view the rows are restacked in place instead of calling relocateAll.
            if (_view == View.Details)
            {
                int x;
                // With groups shown, only the groups after the item's group need new positions.
                // Each one starts 5 pixels below the previous visible group, and a hidden group
                // takes no space. For example, if the item's group ends at 120, the next group
                // moves to Y = 125. The default group host goes last. When the item sits in the
                // default group, nothing is restacked.
                if (host.GroupHost != null && _showGroups)
                {
                    if (host.GroupHost != _defaultGroupHost)
                    {
                        x = _groupHosts.IndexOf(host.GroupHost) + 1;
                        int y = host.GroupHost.IsVisible ? host.GroupHost.Bottom + 5 : host.GroupHost.Y;
                        for (; x < _groupHosts.Count; x++)
                        {
                            _groupHosts[x].Y = y;
                            if (_groupHosts[x].IsVisible)
                                y = _groupHosts[x].Bottom + 5;
                        }
                        _defaultGroupHost.Y = y;
                    }
                }
                else
                {
                    // Without groups, visible rows are stacked from the top of the client area
                    // minus the scroll offset, with a 1-pixel gap. For example, with _clientArea.Y
                    // = 24 and a scroll value of 40, the first row lands at Y = -16.
                    x = _vScroll.Visible ? _clientArea.Y - _vScroll.Value : _clientArea.Y;
                    foreach (ListViewItemHost item in _itemHosts)
                    {
                        if (item.Visible)
                        {
                            item.Y = x;
                            x = item.Bottom + 1;
                        }
                    }
                }
            }
            this.Invalidate();
        }

        internal void _subitemBackColorChanged(ListViewItem.ListViewSubItem subitem)
        {
            // Subitem colours matter only when the item does not force its own style, so the
            // change is then handled as an item colour change.
            if (subitem.ListViewItem.UseItemStyleForSubItems) return;
            _itemBackColorChanged(subitem.ListViewItem);
        }

        internal void _subitemColorChanged(ListViewItem.ListViewSubItem subitem)
        {
            if (subitem.ListViewItem.UseItemStyleForSubItems) return;
            _itemColorChanged(subitem.ListViewItem);
        }

        /// <summary>
        /// No style check is made here; any change of this flag is treated as an item colour
        /// change.
        /// </summary>
        internal void _subitemPrintValueOnBarChanged(ListViewItem.ListViewSubItem subitem)
        {
            _itemColorChanged(subitem.ListViewItem);
        }

        /// <summary>
        /// Gives the other classes of this assembly access to the protected DesignMode flag.
        /// </summary>
        internal bool IsDesignMode
        {
            get
            {
                return base.DesignMode;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Padding and Text are re-declared only to hide them from the property grid and from code
        /// completion; they still pass straight through to the base control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        [DefaultValue(typeof(Color), "White")]
        public override Color BackColor
        {
            get { return base.BackColor; }
            // Repaints only on a real change, and not in Preview view.
            set
            {
                if (base.BackColor != value)
                {
                    base.BackColor = value;
                    if (_view != View.Preview) Invalidate();
                }
            }
        }

        [Description("Gets the collection of ColumnHeader that are assigned to the ListView control.")]
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColumnHeaderCollection Columns
        {
            get { return _columns; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Behavior")]
        [Description("Gets the collection of ListViewGroup that are assigned to the ListView control.")]
        public ListViewGroupCollection Groups
        {
            get { return _groups; }
        }

        [Category("Behavior")]
        [Description("Gets the collection of ListViewItem that are assigned to the ListView control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ListViewItemCollection Items
        {
            get { return _items; }
        }

        [Description("Gets the collection of checked ListViewItem that are assigned to the ListView control.")]
        [Category("Behavior")]
        [Browsable(false)]
        public CheckedListViewItemCollection CheckedItems
        {
            get { return _checkedItems; }
        }

        [Category("Behavior")]
        [Description("Gets the collection of frozen ListViewItem that are assigned to the ListView control.")]
        [Browsable(false)]
        public FrozenListViewItemCollection FrozenItems
        {
            get { return _frozenItems; }
        }

        [Description("Determine whether the user can edit the labels of items in the control.")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool LabelEdit
        {
            get { return _labelEdit; }
            set { _labelEdit = value; }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Determine whether items are displayed in groups.")]
        public bool ShowGroups
        {
            get { return _showGroups; }
            // Toggling grouping changes every row position, so a full remeasure and relocation
            // follows, but only when the value actually changes.
            set
            {
                if (_showGroups != value)
                {
                    _showGroups = value;
                    measureAll();
                    relocateAll();
                    Invalidate();
                }
            }
        }

        [Description("Determine culture info used to display values.")]
        [Category("Behavior")]
        public CultureInfo Culture
        {
            get { return _ci; }
            // Compared by reference, so assigning an equal but distinct CultureInfo object still
            // triggers a relayout. Setting null restores Drawing.en_us_ci. Invalidate(true) also
            // repaints the child controls, such as the column headers, whose formatted text
            // depends on the culture.
            set
            {
                if (!ReferenceEquals(_ci, value))
                {
                    if (value == null)
                        _ci = Drawing.en_us_ci;
                    else
                        _ci = value;
                    _columnControl.relocateHosts(_hScroll.Visible ? -_hScroll.Value : 0);
                    measureAll();
                    relocateAll();
                    Invalidate(true);
                }
            }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Determine whether the tooltip is shown when the mouse pointer is hover on a ListViewItem.")]
        public bool ItemToolTip
        {
            get { return _itemTooltip; }
            set { _itemTooltip = value; }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Both methods act on the built-in default group; its own collapse and expand events drive
        /// the relayout.
        /// </summary>
        public void CollapseDefaultGroup()
        {
            _defaultGroup.collapse();
        }

        public void ExpandDefaultGroup()
        {
            _defaultGroup.expand();
        }

        /// <summary>
        /// Indexes that fall outside the item collection are silently ignored.
        /// </summary>
        public void ensureVisible(int index)
        {
            if (index < 0 || index >= _items.Count) return;

            ListViewItem item = _items[index];
            this.ensureVisible(item);
        }

        /// <summary>
        /// Scrolls by the distance the item lies outside the client area on each axis. For example,
        /// with host.Y = -30 and _clientArea.Y = 20, y is -50 and the vertical value drops by 50.
        /// Items that are filtered out, or that have no host, are left as they are.
        /// </summary>
        public void ensureVisible(ListViewItem item)
        {
            if (item == null) return;

            ListViewItemHost host = null;
            foreach (ListViewItemHost h in _itemHosts)
            {
                if (h.Item != item) continue;
                host = h;
                break;
            }
            if (host == null) return;
            if (!host.Visible) return;

            // The item's group is expanded first, so a row in a collapsed group becomes reachable.
            if (_showGroups)
                host.GroupHost.Group.expand();

            int x = 0;
            int y = 0;
            if (host.X < _clientArea.X || host.Right > _clientArea.Right)
            {
                if (host.X < _clientArea.X)
                    x = host.X - _clientArea.X;
                else
                    x = host.Right - _clientArea.Right;
            }
            if (host.Y < _clientArea.Y || host.Bottom > _clientArea.Bottom)
            {
                if (host.Y < _clientArea.Y)
                    y = host.Y - _clientArea.Y;
                else
                    y = host.Bottom - _clientArea.Bottom;
            }
            // The same delta goes to both scroll bars whenever either one is visible. In the
            // slider views, the axis of the slider decides which delta applies.
            if (_vScroll.Visible || _hScroll.Visible)
            {
                _vScroll.Value += y;
                _hScroll.Value += x;
            }
            if (_slider.Visible)
            {
                if (_slider.Orientation == Orientation.Horizontal)
                    _slider.Value += x;
                else
                    _slider.Value += y;
            }
        }

        /// <summary>
        /// Returns the first item in collection order whose Text starts with the given text,
        /// ignoring case by ordinal comparison. An empty string matches the first item, because
        /// every string starts with the empty string. The method returns null when nothing matches.
        /// </summary>
        public ListViewItem findItemWithText(string text)
        {
            foreach (ListViewItem item in _items)
            {
                if (item.Text.StartsWith(text, StringComparison.OrdinalIgnoreCase)) return item;
            }
            return null;
        }

        /// <summary>
        /// Like the single-argument overload, but it can also match subitem values after formatting
        /// them with getValueString, so the text must match the displayed form rather than the raw
        /// value.
        /// </summary>
        public ListViewItem findItemWithText(string text, bool includeSubItem)
        {
            foreach (ListViewItem item in _items)
            {
                if (item.Text.StartsWith(text, StringComparison.OrdinalIgnoreCase)) return item;

                // Subitems are read from index 1 up to Count, matching the column index passed to
                // getValueString for formatting. They are searched only when includeSubItem is
                // true.
                if (!includeSubItem) continue;
                for (int k = 1; k <= item.SubItems.Count; k++)
                {
                    string valuestring = getValueString(item.SubItems[k].Value, k);
                    if (valuestring.StartsWith(text, StringComparison.OrdinalIgnoreCase)) return item;
                }
            }
            return null;
        }

        /// <summary>
        /// The scan starts at index start. A start outside the collection, including any start on
        /// an empty list, returns null.
        /// </summary>
        public ListViewItem findItemWithText(string text, bool includeSubItem, int start)
        {
            if (start < 0 || start >= _items.Count) return null;

            for (int i = start; i < _items.Count; i++)
            {
                ListViewItem item = _items[i];
                if (item.Text.StartsWith(text, StringComparison.OrdinalIgnoreCase)) return item;

                if (!includeSubItem) continue;
                for (int k = 1; k <= item.SubItems.Count; k++)
                {
                    string valuestring = getValueString(item.SubItems[k].Value,k);
                    if (valuestring.StartsWith(text, StringComparison.OrdinalIgnoreCase)) return item;
                }
            }

            return null;
        }

        public ListViewItem findItemWithText(string text, bool includeSubItem, int start, bool ignoreCase)
        {
            if (start < 0 || start >= _items.Count) return null;

            for (int i = start; i < _items.Count; i++)
            {
                ListViewItem item = _items[i];
                // The flag picks case-insensitive or case-sensitive ordinal comparison. The same
                // comparison is used for the item text and for the formatted subitem values.
                StringComparison sc = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                if (item.Text.StartsWith(text, sc)) return item;

                if (!includeSubItem) continue;
                for (int k = 1; k <= item.SubItems.Count; k++)
                {
                    string valuestring = getValueString(item.SubItems[k].Value,k);
                    if (valuestring.StartsWith(text, sc)) return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the bounds of the host for the item at the index. An empty rectangle comes back
        /// when the index is out of range or no host wraps the item.
        /// </summary>
        public Rectangle getItemRect(int index)
        {
            if (index >= 0 && index < _items.Count)
            {
                foreach (ListViewItemHost host in _itemHosts)
                {
                    if (host.Item == _items[index])
                        return host.Bounds;
                }
            }
            return new Rectangle(0, 0, 0, 0);
        }

        /// <summary>
        /// Same lookup as the index overload, but keyed directly on the item; a null item gives an
        /// empty rectangle.
        /// </summary>
        public Rectangle getItemRect(ListViewItem item)
        {
            if (item != null)
            {
                foreach (ListViewItemHost host in _itemHosts)
                {
                    if (host.Item == item)
                        return host.Bounds;
                }
            }
            return new Rectangle(0, 0, 0, 0);
        }

        public void invokeLabelEdit(int index)
        {
            if (index < 0 || index >= _items.Count) return;

            this.invokeLabelEdit(_items[index]);
        }

        /// <summary>
        /// The item must have a visible host. It is scrolled into view before the text editor
        /// opens, so the editor appears over the row on screen.
        /// </summary>
        public void invokeLabelEdit(ListViewItem item)
        {
            if (item == null) return;

            ListViewItemHost host = null;
            foreach (ListViewItemHost h in _itemHosts)
            {
                if (h.Item != item) continue;
                host = h;
                break;
            }
            if (host == null) return;
            if (!host.Visible) return;
            this.ensureVisible(item);

            this.showTextBoxEditor(host);
        }

        /// <summary>
        /// Selects exactly the given values in the column's filter and switches the column to
        /// filtering by value. A value that has no filter entry is skipped. An empty array, or an
        /// out-of-range column, changes nothing.
        /// </summary>
        public void filterItem(int index, object[] values)
        {
            if (index < 0 || index >= _columns.Count) return;
            if (values.Length == 0) return;
            ColumnFilterHandle handle = _columnControl.FilterHandler(_columns[index]);
            if (handle == null) return;
            foreach (ColumnFilterItem item in handle.Items) item.Selected = false;
            foreach (object val in values)
            {
                ColumnFilterItem filterItem = handle.getFilterItem(val);
                if (filterItem != null) filterItem.Selected = true;
            }
            handle.FilterMode = Meldemex.Control.FilterMode.ByValue;
            List<ColumnFilterHandle> filterHandles = _columnControl.FilterHandlers;
            // Every host is re-evaluated against all column filters together, so a row stays
            // visible only when it passes every column filter. ColumnFilterChanged is raised after
            // the relayout.
            foreach (ListViewItemHost host in _itemHosts)
                host.Visible = filterItem(host.Item, filterHandles);
            measureAll();
            relocateAll();
            Invalidate();
            if (ColumnFilterChanged != null)
                this.ColumnFilterChanged(this, new ColumnEventArgs(_columns[index]));
        }

        /// <summary>
        /// Sets a numeric range filter on the column. It requires maxValue to be greater than
        /// minValue, so a max of 10 with a min of 10 is rejected. The mode must be Inside or
        /// Outside.
        /// </summary>
        public void filterItem(int index, object maxValue, object minValue, FilterRangeMode mode)
        {
            if (index < 0 || index >= _columns.Count) return;
            if ((float)maxValue <= (float)minValue) return;
            if (mode != FilterRangeMode.Inside && mode != FilterRangeMode.Outside) return;

            ColumnFilterHandle handle = _columnControl.FilterHandler(_columns[index]);
            if (handle == null) return;
            handle.MaxValueSelected = maxValue;
            handle.MinValueSelected = minValue;
            handle.FilterMode = Meldemex.Control.FilterMode.ByRange;
            handle.RangeMode = mode;
            List<ColumnFilterHandle> filterHandles = _columnControl.FilterHandlers;
            foreach (ListViewItemHost host in _itemHosts)
                host.Visible = filterItem(host.Item, filterHandles);
            measureAll();
            relocateAll();
            Invalidate();
            if (ColumnFilterChanged != null)
                this.ColumnFilterChanged(this, new ColumnEventArgs(_columns[index]));
        }

        /// <summary>
        /// Sets a text filter: the words are stored as the minimum selected value, and the filter
        /// runs by range with the given mode. The modes Inside, Outside and ContainsAny are refused
        /// here, so only other range modes take effect.
        /// </summary>
        public void filterItem(int index, string words, FilterRangeMode mode)
        {
            if (index < 0 || index >= _columns.Count) return;
            if (mode == FilterRangeMode.Inside | mode == FilterRangeMode.Outside |
                mode == FilterRangeMode.ContainsAny) return;
            ColumnFilterHandle handle = _columnControl.FilterHandler(_columns[index]);
            if (handle == null) return;
            handle.MinValueSelected = words;
            handle.FilterMode = Meldemex.Control.FilterMode.ByRange;
            handle.RangeMode = mode;
            List<ColumnFilterHandle> filterHandles = _columnControl.FilterHandlers;
            foreach (ListViewItemHost host in _itemHosts)
                host.Visible = filterItem(host.Item, filterHandles);
            measureAll();
            relocateAll();
            Invalidate();
            if (ColumnFilterChanged != null)
                this.ColumnFilterChanged(this, new ColumnEventArgs(_columns[index]));
        }

        #endregion

    }
}
