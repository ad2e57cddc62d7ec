/*
 * Models a segment by its start and end points and keeps the derived values in step. Setting
 * either end reruns OnValueChange, which recomputes the midpoint, the length, the direction angle
 * and the eight-neighbourhood pixel contour. Center, Length and Angle have no setters, so they
 * change only through that path. Two lines are equal only when start matches start and end matches
 * end, and the JSON and four-int binary forms carry just the two end points.
 */
using AI.Common.Tools;
using System.IO;

namespace AI.Common
{
    public partial class Line : GeometryBase
    {
        #region Obj

        private Point2D _lineStart;
        private Point2D _lineEnd;
        private Point2D _center;
        private float _length;
        private float _angle;

        public Point2D LineStart
        {
            get { return _lineStart; }
            set
            {
                if (_lineStart != value)
                {
                    _lineStart = value;
                    OnValueChange();
                }
            }
        }

        public Point2D LineEnd
        {
            get { return _lineEnd; }
            set
            {
                if (_lineEnd != value)
                {
                    _lineEnd = value;
                    OnValueChange();
                }
            }
        }

        public Point2D Center
        {
            get { return _center; }
        }

        public float Length
        {
            get { return _length; }
        }

        public float Angle
        {
            get { return _angle; }
        }

        #endregion

        #region Construction

        public Line(Point2D lineStart, Point2D lineEnd)
        {
            _lineStart = lineStart;
            _lineEnd = lineEnd;
            OnValueChange();
        }

        private void OnValueChange()
        {
            // Integer halves truncate toward zero: ends (0, 0) and (3, 5) give center (1, 2), and
            // X values -3 and 0 give -1.
            _center = new Point2D((_lineStart.X + _lineEnd.X) / 2, (_lineStart.Y + _lineEnd.Y) / 2);
            _length = Point2D.Distance(_lineStart, _lineEnd);
            // The arguments follow atan2 order, rise then run, measured from start to end; a line
            // from (0, 0) to (10, 0) gets angle 0, and swapping the ends changes the angle.
            _angle = (float)MathHelper.FastAtan2(_lineEnd.Y - _lineStart.Y, _lineEnd.X - _lineStart.X);
            // The contour is replaced with a new ContourPoints on every change rather than updated
            // in place.
            Point2D[] pts = ContourHelper.PointsOnTheLine(_lineStart, _lineEnd, EnumLineType.EightNeighborhood);
            _contour = new ContourPoints(pts);
        }

        #endregion

        #region Methods

        public bool Equals(Line other)
        {
            return Line.Equals(this, other);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Line))
            {
                return false;
            }
            Line other = (Line)obj;
            return Line.Equals(this, other);
        }

        public static bool Equals(Line one, Line other)
        {
            if (object.ReferenceEquals(one, other))
            {
                return true;
            }
            if (object.ReferenceEquals(one, null) || object.ReferenceEquals(other, null))
            {
                return false;
            }
            // Direction matters: a line from A to B is not equal to one from B to A, even though
            // both join the same two points.
            return one.LineStart == other.LineStart && one.LineEnd == other.LineEnd;
        }

        public static bool operator ==(Line left, Line right)
        {
            return Line.Equals(left, right);
        }

        public static bool operator !=(Line left, Line right)
        {
            return !Line.Equals(left, right);
        }

        public override int GetHashCode()
        {
            // The key joins the four ints, so start (1, 2) and end (3, 4) hash the string
            // "1-2-3-4".
            return string.Format("{0}-{1}-{2}-{3}", _lineStart.X, _lineStart.Y, _lineEnd.X, _lineEnd.Y).GetHashCode();
        }

        public override string ToString()
        {
            return SerializeDeserializeHelper.SerializeToJsonString(this);
        }

        public static Line FromString(string str)
        {
            return SerializeDeserializeHelper.DeserializeJsonResult<Line>(str);
        }

        public byte[] ToBytes()
        {
            byte[] bytes = null;
            using (MemoryStream ms = new MemoryStream())
            {
                AIStreamWriter sw = new AIStreamWriter(ms);
                // The record layout is start X, start Y, end X, end Y; FromBytes must read the
                // values in this exact order.
                sw.WriteInt(_lineStart.X);
                sw.WriteInt(_lineStart.Y);
                sw.WriteInt(_lineEnd.X);
                sw.WriteInt(_lineEnd.Y);
                bytes = ms.ToArray();
            }
            return bytes;
        }

        public static Line FromBytes(byte[] bytes)
        {
            Line obj = null;

            using (MemoryStream ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                AIStreamReader sr = new AIStreamReader(ms);
                int sx = sr.ReadInt();
                int sy = sr.ReadInt();
                int ex = sr.ReadInt();
                int ey = sr.ReadInt();
                // Building through the constructor recomputes the center, length, angle and
                // contour instead of reading them from the record.
                obj = new Line(new Point2D(sx, sy), new Point2D(ex, ey));
            }
            return obj;
        }

        #endregion
    }
}
