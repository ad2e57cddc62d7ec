/*
 * Holds the settings of one list column and announces each change. Every setter that has an event
 * first compares the new value with the stored one, then stores it, then passes that setting's own
 * event to raise, so handlers already read the new value. Name, Tag and the tooltip text, title
 * and image have no event and change silently. A column made with the parameterless constructor
 * has no owner until code in the assembly sets the internal _owner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Meldemex.Control
{
    /// <summary>
    /// A column of a ListView. Each setting raises its own Changed event when its value really
    /// changes; the ListView's ColumnHeaderCollection listens to them to lay out and repaint.
    /// </summary>
    public class ColumnHeader
    {
        /// <summary>
        /// Defaults of a new column: titled "Column", left-aligned header text and cells, 75 wide
        /// at a fixed size, unformatted, unsorted, visible and not frozen.
        /// </summary>
        private string _text = "Column";
        private HorizontalAlignment _textAlign = HorizontalAlignment.Left;
        private HorizontalAlignment _columnAlign = HorizontalAlignment.Left;
        private int _width = 75;
        private ColumnSizeType _sizeType = ColumnSizeType.Fixed;
        private ColumnFormat _format = ColumnFormat.None;
        /// <summary>
        /// Kept even while Format is not Custom; changing Format leaves it untouched.
        /// </summary>
        private string _customFormat = "#";
        private SortOrder _sortOrder = SortOrder.None;
        private Image _image = null;
        private bool _visible = true;
        private bool _frozen = false;
        /// <summary>
        /// Sorting and filtering start off and must be turned on per column, while hiding and
        /// freezing start allowed.
        /// </summary>
        private bool _enableSorting = false;
        private bool _enableFiltering = false;
        private bool _enableHidden = true;
        private bool _enableFrozen = true;
        /// <summary>
        /// The 0 and 100 defaults are not checked against each other: either bound can be set past
        /// the other, and both are stored as given.
        /// </summary>
        private double _minimumValue = 0d;
        private double _maximumValue = 100d;
        private string _name = "ColumnHeader";
        private object _tag = null;
        private string _toolTip = "";
        private string _toolTipTitle = "";
        private Image _toolTipImage = null;
        /// <summary>
        /// Internal, so code elsewhere in the assembly can set it; null after the parameterless
        /// constructor.
        /// </summary>
        internal ListView _owner;
        /// <summary>
        /// Stays -1 until assembly code assigns an index; no setter in this class changes it.
        /// </summary>
        internal int _displayIndex = -1;

        /// <summary>
        /// Each event fires once per actual change, with a fresh empty EventArgs and no old value,
        /// so a listener that needs the previous value must keep it itself.
        /// </summary>
        public event EventHandler<EventArgs> TextChanged;
        public event EventHandler<EventArgs> TextAlignChanged;
        public event EventHandler<EventArgs> ColumnAlignChanged;
        public event EventHandler<EventArgs> WidthChanged;
        public event EventHandler<EventArgs> SizeTypeChanged;
        public event EventHandler<EventArgs> FormatChanged;
        public event EventHandler<EventArgs> CustomFormatChanged;
        public event EventHandler<EventArgs> SortOrderChanged;
        public event EventHandler<EventArgs> ImageChanged;
        public event EventHandler<EventArgs> VisibleChanged;
        public event EventHandler<EventArgs> FrozenChanged;
        public event EventHandler<EventArgs> EnableSortingChanged;
        public event EventHandler<EventArgs> EnableFilteringChanged;
        public event EventHandler<EventArgs> EnableHiddenChanged;
        public event EventHandler<EventArgs> EnableFrozenChanged;
        public event EventHandler<EventArgs> MinimumValueChanged;
        public event EventHandler<EventArgs> MaximumValueChanged;

        public ColumnHeader()
        {
        }

        public ColumnHeader(ListView owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// The handler is passed by value, so the null test and the call see the same delegate
        /// list; with no subscribers nothing happens.
        /// </summary>
        private void raise(EventHandler<EventArgs> handler)
        {
            if (handler != null) handler(this, new EventArgs());
        }

        public string Text
        {
            get { return _text; }
            // String inequality compares content, so assigning an equal string built elsewhere
            // raises nothing; going from "Column" to null raises once, and null again raises
            // nothing.
            set
            {
                if (_text != value)
                {
                    _text = value;
                    raise(TextChanged);
                }
            }
        }

        public HorizontalAlignment TextAlign
        {
            get { return _textAlign; }
            set
            {
                if (_textAlign != value)
                {
                    _textAlign = value;
                    raise(TextAlignChanged);
                }
            }
        }

        public HorizontalAlignment ColumnAlign
        {
            get { return _columnAlign; }
            set
            {
                if (_columnAlign != value)
                {
                    _columnAlign = value;
                    raise(ColumnAlignChanged);
                }
            }
        }

        public int Width
        {
            get { return _width; }
            // Any int is stored, negative included; the only check is for a change, so 75 to 75 is
            // silent and 75 to 80 raises WidthChanged once.
            set
            {
                if (_width != value)
                {
                    _width = value;
                    raise(WidthChanged);
                }
            }
        }

        public ColumnSizeType SizeType
        {
            get { return _sizeType; }
            set
            {
                if (_sizeType != value)
                {
                    _sizeType = value;
                    raise(SizeTypeChanged);
                }
            }
        }

        public ColumnFormat Format
        {
            get { return _format; }
            set
            {
                if (_format != value)
                {
                    _format = value;
                    raise(FormatChanged);
                }
            }
        }

        public string CustomFormat
        {
            get { return _customFormat; }
            set
            {
                if (_customFormat != value)
                {
                    _customFormat = value;
                    raise(CustomFormatChanged);
                }
            }
        }

        public SortOrder SortOrder
        {
            get { return _sortOrder; }
            set
            {
                if (_sortOrder != value)
                {
                    _sortOrder = value;
                    raise(SortOrderChanged);
                }
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                // object.Equals treats two nulls as equal and a null against an image as
                // different, so clearing an already empty image raises nothing.
                if (!object.Equals(_image, value))
                {
                    _image = value;
                    raise(ImageChanged);
                }
            }
        }

        public bool Visible
        {
            get { return _visible; }
            // Assigning the current value raises nothing: setting false twice fires VisibleChanged
            // once, while true then false fires it twice.
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    raise(VisibleChanged);
                }
            }
        }

        public bool Frozen
        {
            get { return _frozen; }
            set
            {
                if (_frozen != value)
                {
                    _frozen = value;
                    raise(FrozenChanged);
                }
            }
        }

        public bool EnableSorting
        {
            get { return _enableSorting; }
            set
            {
                if (_enableSorting != value)
                {
                    _enableSorting = value;
                    raise(EnableSortingChanged);
                }
            }
        }

        public bool EnableFiltering
        {
            get { return _enableFiltering; }
            set
            {
                if (_enableFiltering != value)
                {
                    _enableFiltering = value;
                    raise(EnableFilteringChanged);
                }
            }
        }

        public bool EnableHidden
        {
            get { return _enableHidden; }
            set
            {
                if (_enableHidden != value)
                {
                    _enableHidden = value;
                    raise(EnableHiddenChanged);
                }
            }
        }

        public bool EnableFrozen
        {
            get { return _enableFrozen; }
            set
            {
                if (_enableFrozen != value)
                {
                    _enableFrozen = value;
                    raise(EnableFrozenChanged);
                }
            }
        }

        public double MinimumValue
        {
            get { return _minimumValue; }
            // With double.NaN the != test is always true, since NaN equals nothing, so storing NaN
            // again raises MinimumValueChanged each time.
            set
            {
                if (_minimumValue != value)
                {
                    _minimumValue = value;
                    raise(MinimumValueChanged);
                }
            }
        }

        public double MaximumValue
        {
            get { return _maximumValue; }
            set
            {
                if (_maximumValue != value)
                {
                    _maximumValue = value;
                    raise(MaximumValueChanged);
                }
            }
        }

        /// <summary>
        /// The plain setters from here on raise no event, so a new name, tag or tooltip does not
        /// reach listeners of this column.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value; }
        }

        public string ToolTipTitle
        {
            get { return _toolTipTitle; }
            set { _toolTipTitle = value; }
        }

        public Image ToolTipImage
        {
            get { return _toolTipImage; }
            set { _toolTipImage = value; }
        }
    }
}
