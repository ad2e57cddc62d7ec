/*
 * Represents an integer axis-aligned rectangle as left, top, width and height, with right and
 * bottom cached, so every setter and the constructor recompute them. Only Left, Top, Width and
 * Height are data members. JSON through ToString and FromString and the 16-byte form from ToBytes
 * and FromBytes therefore carry the same four values. Static helpers build new rectangles for
 * offsetting, growing, clipping, intersection, union and intersection-over-union, and none of them
 * changes its arguments.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using AI.Common.Tools;

namespace AI.Common
{
    [DataContract]
    public struct Rect : IEquatable<Rect>
    {
        /// <summary>
        /// All four values are zero, and default(Rect) equals this. IsEmpty compares against it, so
        /// a zero-size rectangle away from the origin is not empty.
        /// </summary>
        public static readonly Rect Empty = new Rect(0, 0, 0, 0);
        private int _left;
        private int _top;
        /// <summary>
        /// Cached as _left + _width and _top + _height. Each setter recomputes it from the current
        /// values, so setting the members in any order, as deserialization does, still ends
        /// consistent.
        /// </summary>
        private int _right;
        private int _bottom;
        private int _width;
        private int _height;

        public int Area
        {
            get { return _width * _height; }
        }

        public int Right
        {
            get => _right;
        }

        public int Bottom
        {
            get => _bottom;
        }

        [DataMember]
        public int Left
        {
            get => _left;
            set
            {
                _left = value;
                this._right = _left + _width;
            }
        }

        [DataMember]
        public int Top
        {
            get => _top;
            set
            {
                _top = value;
                this._bottom = _top + _height;
            }
        }

        [DataMember]
        public int Width
        {
            get => _width;
            set
            {
                // Zero is allowed; only a negative width throws.
                if (value < 0)
                {
                    throw new ArgumentException("width", "Width should be greater than 0.");
                }

                _width = value;
                this._right = _left + _width;
            }
        }

        [DataMember]
        public int Height
        {
            get => _height;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("height", "Height should be greater than 0");
                }

                _height = value;
                this._bottom = _top + _height;
            }
        }

        public Rect(int left, int top, int width, int height)
        {
            if (width < 0)
            {
                throw new ArgumentException("width", "Width should be greater than 0.");
            }

            if (height < 0)
            {
                throw new ArgumentException("height", "Height should be greater than 0");
            }

            _left = left;
            _top = top;
            _width = width;
            _height = height;

            _right = left + width;
            _bottom = top + height;
        }

        public bool IsEmpty()
        {
            return Equals(this, Empty);
        }

        public bool Equals(Rect rect)
        {
            return Equals(this, rect);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Rect))
                return false;
            var other = (Rect) obj;
            return Equals(this, other);
        }

        public override int GetHashCode()
        {
            return $"{_left}-{_right}-{_width}-{_height}".GetHashCode();
        }

        public override string ToString()
        {
            return SerializeDeserializeHelper.SerializeToJsonString(this);
        }

        public static Rect FromString(string str)
        {
            return SerializeDeserializeHelper.DeserializeJsonResult<Rect>(str);
        }

        /// <summary>
        /// Writes the four values as 4-byte ints in the order left, top, width, height, giving 16
        /// bytes; FromBytes reads them back in that same order.
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] data;

            using (var ms = new MemoryStream())
            {
                AIStreamWriter writer = new AIStreamWriter(ms);
                writer.WriteInt(_left);
                writer.WriteInt(_top);
                writer.WriteInt(_width);
                writer.WriteInt(_height);

                data = ms.ToArray();
            }

            return data;
        }

        public static Rect FromBytes(byte[] bytes)
        {
            Rect rect;
            using (var ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                AIStreamReader reader = new AIStreamReader(ms);
                int left = reader.ReadInt();
                int top = reader.ReadInt();
                int width = reader.ReadInt();
                int height = reader.ReadInt();

                // Because this goes through the constructor, a negative width or height in the
                // bytes throws ArgumentException.
                rect = new Rect(left, top, width, height);
            }

            return rect;
        }

        public static bool Equals(Rect one, Rect other)
        {
            // Right and Bottom are not compared because they follow from these four values.
            return one.Left == other.Left && one.Top == other.Top && one.Width == other.Width &&
                   one.Height == other.Height;
        }

        public static bool operator ==(Rect left, Rect right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Rect left, Rect right)
        {
            return !Equals(left, right);
        }

        public static Rect Offset(Rect rect, int offsetX, int offsetY)
        {
            Rect newRect = new Rect(rect.Left + offsetX, rect.Top + offsetY, rect.Width, rect.Height);
            return newRect;
        }

        /// <param name="offsetX">Offset for each side</param>
        /// <param name="offsetY">Offset for each side</param>
        public static Rect AdjustRect(Rect rect, int offsetX, int offsetY)
        {
            // Moves each side outward by the offset, so width grows by 2*offsetX. A negative
            // offset shrinks the rectangle and is capped at half the size, so width never goes
            // below zero. Example: Left 10, Width 20, offsetX -15 is capped to -10, giving Left
            // 20, Width 0. With Width 5, -5/2 truncates to -2, leaving Width 1.
            if (offsetX < -rect.Width / 2)
            {
                offsetX = -rect.Width / 2;
            }

            if (offsetY < -rect.Height / 2)
            {
                offsetY = -rect.Height / 2;
            }

            var left = rect.Left - offsetX;
            var right = rect.Right + offsetX;
            var top = rect.Top - offsetY;
            var bottom = rect.Bottom + offsetY;

            var width = right - left;
            var height = bottom - top;
            return new Rect(left, top, width, height);
        }

        public static Rect Clip(Rect rect, Rect clipBound)
        {
            // Each edge is clamped into the bound's range, so a rectangle wholly outside collapses
            // to zero width or height on the nearest bound edge. Example: (20,0,5,5) clipped to
            // left 5, right 15 gives left and right both 15, width 0.
            var left = Math.Min((Math.Max(rect.Left, clipBound.Left)), clipBound.Right);
            var right = Math.Min((Math.Max(rect.Right, clipBound.Left)), clipBound.Right);
            var top = Math.Min((Math.Max(rect.Top, clipBound.Top)), clipBound.Bottom);
            var bottom = Math.Min((Math.Max(rect.Bottom, clipBound.Top)), clipBound.Bottom);

            var width = right - left;
            var height = bottom - top;
            return new Rect(left, top, width, height);
        }

        public static Rect Intersection(Rect a, Rect b)
        {
            int left = Math.Max(a.Left, b.Left);
            int top = Math.Max(a.Top, b.Top);
            int right = Math.Min(a.Right, b.Right);
            int bottom = Math.Min(a.Bottom, b.Bottom);

            // Touching rectangles (left == right) pass this test and yield a zero-area rectangle
            // on the shared edge, not Empty. Example: (0,0,10,10) and (5,5,10,10) give (5,5,5,5).
            if (left > right || top > bottom)
                return Empty;

            int width = right - left;
            int height = bottom - top;
            return new Rect(left, top, width, height);
        }

        public static Rect Union(Rect a, Rect b)
        {
            // Gives the smallest rectangle covering both, which may include area in neither:
            // (0,0,10,10) and (5,5,10,10) give (0,0,15,15).
            int left = Math.Min(a.Left, b.Left);
            int top = Math.Min(a.Top, b.Top);
            int right = Math.Max(a.Right, b.Right);
            int bottom = Math.Max(a.Bottom, b.Bottom);

            int width = right - left;
            int height = bottom - top;
            return new Rect(left, top, width, height);
        }

        public static float CalcIOU(Rect a, Rect b)
        {
            var inter = Intersection(a, b);
            var interArea = inter.Area;
            // Uses inclusion-exclusion. For the two 10x10 squares above, 100 + 100 - 25 = 175, so
            // the result is 25/175, about 0.143.
            var unionArea = a.Area + b.Area - interArea;

            // This happens only when both rectangles have zero area; returning 0 avoids dividing
            // by zero.
            if (unionArea <= 0)
            {
                return 0;
            }

            return (interArea * 1.0f) / unionArea;
        }
    }
}
