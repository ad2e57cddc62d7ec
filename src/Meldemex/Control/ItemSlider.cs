/*
 * Keeps a scroll position between 0 and Maximum and maps it to a thumb on a track that the owning
 * ListView paints and feeds with pointer events. mouseMove must come before mouseDown, because a
 * press acts on the pointer position and thumb hover saved by the last move. A press on the thumb
 * starts a drag, which mouseUp ends. A press elsewhere on the track steps the value instead.
 * Changes to the value, the hover or the drag set Changed, which the owner reads to know the
 * slider needs repainting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Meldemex.Control
{
    /// <summary>
    /// The scroll bar of the Preview view, drawn by the ListView itself: a track with a thumb
    /// that is dragged, or a press on the track that moves a tenth of Maximum toward the pointer.
    /// The ListView passes it the mouse and paints it; Changed tells that it needs repainting.
    /// </summary>
    public class ItemSlider
    {
        public delegate void ValueChangedEventHandler(object sender, EventArgs e);

        public event ValueChangedEventHandler ValueChanged;

        /// <summary>
        /// Thumb size along the track in pixels; the rest of the slider's length is the distance
        /// the thumb can travel.
        /// </summary>
        private const int _thumbLength = 40;

        private ListView _owner;
        private Rectangle _bounds = new Rectangle(0, 0, 16, 16);
        private Orientation _orientation = Orientation.Horizontal;
        private bool _visible = false;
        private int _maximum = 100;
        private float _value = 0f;
        private bool _changed = false;
        private bool _thumbHover = false;
        private bool _dragging = false;
        private Point _mouse;
        private Point _dragStart;
        private float _dragStartValue;

        public ItemSlider(ListView owner)
        {
            _owner = owner;
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        public Orientation Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        public Point Location
        {
            get { return _bounds.Location; }
            set { _bounds.Location = value; }
        }

        public int Width
        {
            get { return _bounds.Width; }
            set { _bounds.Width = value; }
        }

        public int Height
        {
            get { return _bounds.Height; }
            set { _bounds.Height = value; }
        }

        public int Maximum
        {
            get { return _maximum; }
            set
            {
                // A negative maximum becomes 0. Lowering Maximum below the current value pulls the
                // value down through Value, so ValueChanged is raised.
                _maximum = Math.Max(0, value);
                if (_value > _maximum) Value = _maximum;
            }
        }

        /// <summary>The scroll position, kept between 0 and Maximum.</summary>
        public float Value
        {
            get { return _value; }
            set
            {
                // Clamps first and raises ValueChanged only for a real change: with Maximum 100,
                // setting 150 stores 100, and raises nothing if the value already was 100.
                float v = Math.Max(0f, Math.Min(value, _maximum));
                if (v != _value)
                {
                    _value = v;
                    _changed = true;
                    if (ValueChanged != null) ValueChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>Set when the slider's look changed; cleared by the ListView after painting.</summary>
        public bool Changed
        {
            get { return _changed; }
            set { _changed = value; }
        }

        /// <summary>True while the thumb is dragged, so the press is not passed to the items.</summary>
        public bool InterceptMouseDown
        {
            get { return _dragging; }
        }

        private int trackLength
        {
            // Travel of the thumb: a 200-pixel-wide horizontal slider gives 200 - 40 = 160. It is
            // negative when the slider is shorter than the thumb.
            get { return (_orientation == Orientation.Horizontal ? _bounds.Width : _bounds.Height) - _thumbLength; }
        }

        private Rectangle thumbRectangle
        {
            get
            {
                // Scales the value onto the travel: value 50, Maximum 100 and travel 160 give an
                // offset of 80 pixels. A zero Maximum or no travel keeps the thumb at the start
                // and avoids dividing by zero.
                int offset = _maximum > 0 && trackLength > 0 ? (int)(_value * trackLength / _maximum) : 0;
                if (_orientation == Orientation.Horizontal) return new Rectangle(_bounds.X + offset, _bounds.Y, _thumbLength, _bounds.Height);
                return new Rectangle(_bounds.X, _bounds.Y + offset, _bounds.Width, _thumbLength);
            }
        }

        public void mouseMove(Point location)
        {
            _mouse = location;
            if (_dragging)
            {
                // The drag is measured from the press point and added to the value held at the
                // press, so rounding does not build up. Moving 32 pixels on a 160-pixel travel
                // with Maximum 100 adds 20.
                int moved = _orientation == Orientation.Horizontal ? location.X - _dragStart.X : location.Y - _dragStart.Y;
                if (trackLength > 0) Value = _dragStartValue + (float)moved * _maximum / trackLength;
                // Hover is not updated while dragging; draw highlights the thumb from the drag
                // flag instead.
                return;
            }
            bool hover = thumbRectangle.Contains(location);
            if (hover != _thumbHover)
            {
                _thumbHover = hover;
                _changed = true;
            }
        }

        public void mouseDown()
        {
            if (!_visible) return;
            if (_thumbHover)
            {
                _dragging = true;
                _dragStart = _mouse;
                _dragStartValue = _value;
                _changed = true;
            }
            else if (_bounds.Contains(_mouse))
            {
                Rectangle thumb = thumbRectangle;
                // The press is compared with the thumb's leading edge. With Maximum 100 this steps
                // 10 toward the pointer, and Value clamps the result at either end.
                bool before = _orientation == Orientation.Horizontal ? _mouse.X < thumb.X : _mouse.Y < thumb.Y;
                Value += before ? -_maximum / 10f : _maximum / 10f;
            }
        }

        public void mouseUp()
        {
            // Ending a drag only clears the flag, because the value has already followed the
            // pointer in mouseMove.
            if (_dragging)
            {
                _dragging = false;
                _changed = true;
            }
        }

        public void mouseLeave()
        {
            if (_thumbHover)
            {
                _thumbHover = false;
                _changed = true;
            }
        }

        public void draw(Graphics g)
        {
            // The track is a half-transparent dark gray, so whatever lies below shows through.
            using (SolidBrush track = new SolidBrush(Color.FromArgb(127, 64, 64, 64)))
                g.FillRectangle(track, _bounds);
            // Gray when the owning ListView is disabled, white while hovered or dragged, silver
            // otherwise.
            Color thumbColor = !_owner.Enabled ? Color.Gray : (_thumbHover || _dragging ? Color.White : Color.Silver);
            using (SolidBrush thumb = new SolidBrush(thumbColor))
                g.FillRectangle(thumb, thumbRectangle);
        }
    }
}
