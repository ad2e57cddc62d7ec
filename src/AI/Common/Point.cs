/*
 * Wraps a single position as a shape whose contour is exactly that one point. Unlike the other
 * shapes, it allocates a one-slot contour once in the constructor, and OnValueChange overwrites
 * slot 0 in place, so a Contour reference taken earlier follows later moves. Equality, hashing and
 * both serialized forms depend only on the position's X and Y.
 */
using AI.Common.Tools;
using System.IO;

namespace AI.Common
{
    public partial class Point : GeometryBase
    {
        #region Obj

        private Point2D _position;

        public Point2D Position
        {
            get { return _position; }
            set
            {
                // Setting an equal position skips the contour write.
                if (_position != value)
                {
                    _position = value;
                    OnValueChange();
                }
            }
        }

        #endregion Obj

        #region Construction

        public Point(Point2D position)
        {
            _position = position;
            // The one-slot contour must exist before OnValueChange runs, because that method
            // writes into slot 0 and does not allocate.
            _contour = new ContourPoints(new Point2D[1]);
            OnValueChange();
        }

        public Point(int x, int y)
        {
            _position = new Point2D(x, y);
            // Same setup as the Point2D constructor, built from raw coordinates.
            _contour = new ContourPoints(new Point2D[1]);
            OnValueChange();
        }

        private void OnValueChange()
        {
            // Writes into the existing array, so the ContourPoints object itself is kept.
            _contour.Points[0] = _position;
        }

        #endregion Construction

        #region Methods

        public bool Equals(Point other)
        {
            return Point.Equals(this, other);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Point))
            {
                return false;
            }
            Point other = (Point)obj;
            return Point.Equals(this, other);
        }

        public static bool Equals(Point one, Point other)
        {
            if (object.ReferenceEquals(one, other))
            {
                return true;
            }
            if (object.ReferenceEquals(one, null) || object.ReferenceEquals(other, null))
            {
                return false;
            }
            // The reference checks above make two nulls equal and a single null unequal; otherwise
            // only the positions are compared.
            return one.Position == other.Position;
        }

        public static bool operator ==(Point left, Point right)
        {
            return Point.Equals(left, right);
        }

        public static bool operator !=(Point left, Point right)
        {
            return !Point.Equals(left, right);
        }

        public override int GetHashCode()
        {
            // Position (7, -3) gives the key "7--3", where the second dash is the minus sign.
            return string.Format("{0}-{1}", _position.X, _position.Y).GetHashCode();
        }

        public override string ToString()
        {
            return SerializeDeserializeHelper.SerializeToJsonString(this);
        }

        public static Point FromString(string str)
        {
            return SerializeDeserializeHelper.DeserializeJsonResult<Point>(str);
        }

        public byte[] ToBytes()
        {
            byte[] bytes = null;
            using (MemoryStream ms = new MemoryStream())
            {
                AIStreamWriter sw = new AIStreamWriter(ms);
                // The record is X then Y, and FromBytes reads them back in that order through the
                // int constructor.
                sw.WriteInt(_position.X);
                sw.WriteInt(_position.Y);
                bytes = ms.ToArray();
            }
            return bytes;
        }

        public static Point FromBytes(byte[] bytes)
        {
            Point obj = null;

            using (MemoryStream ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                AIStreamReader sr = new AIStreamReader(ms);
                int px = sr.ReadInt();
                int py = sr.ReadInt();
                obj = new Point(px, py);
            }
            return obj;
        }

        #endregion Methods
    }
}
