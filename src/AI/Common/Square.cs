/*
 * Models an axis-aligned square by an integer center and a side length, keeps four corner points
 * derived from them, and traces the outline through those corners. Setting Center or SideLength
 * first refreshes the corners in UpdateCorners and then rebuilds the contour in OnValueChange. The
 * constructor does the same corner math inline before its own OnValueChange call. Equality,
 * hashing and both serialized forms use only the center and the side length.
 */
using AI.Common.Tools;
using System.IO;

namespace AI.Common
{
    public partial class Square : GeometryBase
    {
        #region Obj

        private Point2D _center;
        private float _sideLength;
        private Point2D _leftUp;
        private Point2D _rightUp;
        private Point2D _leftDown;
        private Point2D _rightDown;

        public Point2D Center
        {
            get { return _center; }
            set
            {
                if (_center != value)
                {
                    _center = value;
                    // The corners must be refreshed before OnValueChange, which reads them; in the
                    // reverse order, the contour would trace the old square.
                    UpdateCorners();
                    OnValueChange();
                }
            }
        }

        public float SideLength
        {
            get { return _sideLength; }
            set
            {
                // A side length within 1e-06 of the current one is ignored and not stored.
                if (!MathHelper.AlmostEqual(_sideLength, value, 1e-06))
                {
                    _sideLength = value;
                    UpdateCorners();
                    OnValueChange();
                }
            }
        }

        private void UpdateCorners()
        {
            // Half the side is truncated to an int, so odd sides shrink: side 5 at (10, 10) gives
            // corners at 8 and 12, a square 4 wide. A negative side flips the corners to the
            // opposite sides of the center.
            int halfside = (int)(0.5 * _sideLength);
            _leftUp = new Point2D(_center.X - halfside, _center.Y - halfside);
            _rightUp = new Point2D(_center.X + halfside, _center.Y - halfside);
            _leftDown = new Point2D(_center.X - halfside, _center.Y + halfside);
            _rightDown = new Point2D(_center.X + halfside, _center.Y + halfside);
        }

        public Point2D LeftUp
        {
            get { return _leftUp; }
        }

        public Point2D RightUp
        {
            get { return _rightUp; }
        }

        public Point2D LeftDown
        {
            get { return _leftDown; }
        }

        public Point2D RightDown
        {
            get { return _rightDown; }
        }

        #endregion

        #region Construction

        public Square(Point2D center, float sideLength)
        {
            _center = center;
            _sideLength = sideLength;
            // Same corner math as UpdateCorners, run before OnValueChange so that the outline uses
            // these corners.
            int halfside = (int)(0.5 * _sideLength);
            _leftUp = new Point2D(_center.X - halfside, _center.Y - halfside);
            _rightUp = new Point2D(_center.X + halfside, _center.Y - halfside);
            _leftDown = new Point2D(_center.X - halfside, _center.Y + halfside);
            _rightDown = new Point2D(_center.X + halfside, _center.Y + halfside);
            OnValueChange();
        }

        private void OnValueChange()
        {
            // The outline runs top, right, bottom, left, with each edge starting where the
            // previous one ended.
            Point2D[] topsegment = ContourHelper.PointsOnTheLine(_leftUp, _rightUp, EnumLineType.EightNeighborhood);
            Point2D[] rightsegment = ContourHelper.PointsOnTheLine(_rightUp, _rightDown, EnumLineType.EightNeighborhood);
            Point2D[] bottomsegment = ContourHelper.PointsOnTheLine(_rightDown, _leftDown, EnumLineType.EightNeighborhood);
            Point2D[] leftsegment = ContourHelper.PointsOnTheLine(_leftDown, _leftUp, EnumLineType.EightNeighborhood);

            // Dropping each edge's first point accounts for the minus 4. When segments include
            // both ends, that point repeats the previous edge's last point, so side 4 at (10, 10),
            // with 5 points per edge, yields 16 contour points and each corner once.
            Point2D[] contours = new Point2D[topsegment.Length + rightsegment.Length + bottomsegment.Length + leftsegment.Length - 4];

            int index = 0;

            // Starting at 1 skips each edge's first point; the top-left corner is added last, as
            // the final point of the left edge.
            for (int i = 1; i < topsegment.Length; ++i)
            {
                contours[index] = topsegment[i];
                index++;
            }

            for (int i = 1; i < rightsegment.Length; ++i)
            {
                contours[index] = rightsegment[i];
                index++;
            }

            for (int i = 1; i < bottomsegment.Length; ++i)
            {
                contours[index] = bottomsegment[i];
                index++;
            }

            for (int i = 1; i < leftsegment.Length; ++i)
            {
                contours[index] = leftsegment[i];
                index++;
            }

            // A new ContourPoints replaces the old one, so earlier Contour references keep the
            // previous outline.
            _contour = new ContourPoints(contours);
        }

        #endregion

        #region Methods

        public bool Equals(Square other)
        {
            return Square.Equals(this, other);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Square))
            {
                return false;
            }
            Square other = (Square)obj;
            return Square.Equals(this, other);
        }

        public static bool Equals(Square one, Square other)
        {
            if (object.ReferenceEquals(one, other))
            {
                return true;
            }
            if (object.ReferenceEquals(one, null) || object.ReferenceEquals(other, null))
            {
                return false;
            }
            // The corners are not compared, since they follow from the center and the side.
            return one.Center == other.Center && MathHelper.AlmostEqual(one.SideLength, other.SideLength, 1e-06);
        }

        public static bool operator ==(Square left, Square right)
        {
            return Square.Equals(left, right);
        }

        public static bool operator !=(Square left, Square right)
        {
            return !Square.Equals(left, right);
        }

        public override int GetHashCode()
        {
            // Center (10, 10) and side 5 give the key "10-10-5.000" with a '.' decimal separator.
            return string.Format("{0}-{1}-{2:F3}", _center.X, _center.Y, _sideLength).GetHashCode();
        }

        public override string ToString()
        {
            return SerializeDeserializeHelper.SerializeToJsonString(this);
        }

        public static Square FromString(string str)
        {
            return SerializeDeserializeHelper.DeserializeJsonResult<Square>(str);
        }

        public byte[] ToBytes()
        {
            byte[] bytes = null;
            using (MemoryStream ms = new MemoryStream())
            {
                AIStreamWriter sw = new AIStreamWriter(ms);
                sw.WriteInt(_center.X);
                sw.WriteInt(_center.Y);
                // Only the center and the side are written; FromBytes reads them in this order,
                // and the constructor rebuilds the corners and the contour.
                sw.WriteFloat(_sideLength);
                bytes = ms.ToArray();
            }
            return bytes;
        }

        public static Square FromBytes(byte[] bytes)
        {
            Square obj = null;

            using (MemoryStream ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                AIStreamReader sr = new AIStreamReader(ms);
                int centerx = sr.ReadInt();
                int centery = sr.ReadInt();
                float sidelength = sr.ReadFloat();
                obj = new Square(new Point2D(centerx, centery), sidelength);
            }
            return obj;
        }

        #endregion
    }
}
