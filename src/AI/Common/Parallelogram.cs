/*
 * Models a parallelogram as an editable GeometryBase shape: its top and bottom edges are
 * horizontal and its other two sides lean by Angle degrees. The constructor derives four integer
 * corners from the center, the two side lengths and the angle. OnValueChange then traces the
 * outline between those corners into the contour. InShape, dragging and the Center setter work on
 * the stored corners, while equality, hashing and the byte form use only the center, the lengths
 * and the angle, and FromBytes rederives the corners through the constructor.
 */
using System;
using AI.Common.Tools;

namespace AI.Common
{
    public class Parallelogram : GeometryBase
    {
        #region cons
        public Parallelogram(Point2D center, float horizontalSideLength, float slantSideLength, float angle)
        {
            this._center = center;
            this._horizontalSideLength = horizontalSideLength;
            this._slantSideLength = slantSideLength;
            while (angle < 0) angle += 180;
            while (angle > 180) angle -= 180;
            // The loops above fold the angle into 0..180 before the trigonometry: -30 becomes 150,
            // 200 becomes 20, and 180 stays 180.
            this._angle = angle;

            double angleRadian = MathHelper.DegreeToRadian(this._angle);
            double angleCos = Math.Cos(angleRadian);
            double angleSin = Math.Sin(angleRadian);
            // The top edge sits right of the bottom edge by slant*cos and above it by slant*sin,
            // each half applied around the center with (int) truncation toward zero. Center
            // (100,100), horizontal 40, slant 20 and angle 60 (cos 0.5, sin about 0.866) give
            // leftUp (85,92), rightUp (125,92), leftDown (75,108) and rightDown (115,108).
            this._leftUp = new Point2D(center.X - (int)(0.5 * (this._horizontalSideLength - slantSideLength * angleCos)),
                center.Y - (int)(0.5 * slantSideLength * angleSin));
            this._rightUp = new Point2D(center.X + (int)(0.5 * (this._horizontalSideLength + slantSideLength * angleCos)),
                center.Y - (int)(0.5 * slantSideLength * angleSin));
            this._leftDown = new Point2D(center.X - (int)(0.5 * (this._horizontalSideLength + slantSideLength * angleCos)),
                center.Y + (int)(0.5 * slantSideLength * angleSin));
            this._rightDown = new Point2D(center.X + (int)(0.5 * (this._horizontalSideLength - slantSideLength * angleCos)),
                center.Y + (int)(0.5 * slantSideLength * angleSin));

            // The contour is traced from the corners just set, so this call must come after them.
            this.OnValueChange();
        }
        #endregion

        private Point2D _center;
        public Point2D Center
        {
            get { return this._center; }
            set
            {
                // An unchanged center returns early and skips the contour rebuild.
                if(this._center != value)
                {
                    // The corners are moved by the same offset as the center before the contour
                    // is rebuilt.
                    int dx = value.X - this._center.X;
                    int dy = value.Y - this._center.Y;
                    this._center = value;
                    this._leftUp = new Point2D(this._leftUp.X + dx, this._leftUp.Y + dy);
                    this._rightUp = new Point2D(this._rightUp.X + dx, this._rightUp.Y + dy);
                    this._leftDown = new Point2D(this._leftDown.X + dx, this._leftDown.Y + dy);
                    this._rightDown = new Point2D(this._rightDown.X + dx, this._rightDown.Y + dy);

                    this.OnValueChange();
                }
            }
        }
        private float _horizontalSideLength;
        public float HorizontalSideLength
        {
            get { return this._horizontalSideLength; }
            set
            {
                // Only the stored length changes; the corners are not touched here, and
                // OnValueChange retraces the contour from the corners already held.
                if (!MathHelper.AlmostEqual(this._horizontalSideLength, value, 1e-06))
                {
                    this._horizontalSideLength = value;

                    this.OnValueChange();
                }
            }
        }
        private float _slantSideLength;
        public float SlantSideLength
        {
            get { return this._slantSideLength; }
            set
            {
                if (!MathHelper.AlmostEqual(this._slantSideLength, value, 1e-06))
                {
                    this._slantSideLength = value;

                    this.OnValueChange();
                }
            }
        }
        private float _angle;
        // degree
        public float Angle
        {
            get { return this._angle; }
            set
            {
                // Unlike the constructor, this setter stores the angle without folding it into
                // 0..180.
                if (!MathHelper.AlmostEqual(this._angle, value, 1e-06))
                {
                    this._angle = value;

                    this.OnValueChange();
                }
            }
        }
        /// <summary>
        /// The corner fields feed the contour, InShape and dragging; they have no setters and
        /// change only through the constructor, the Center setter and DragWholeGeometry.
        /// </summary>
        private Point2D _leftUp;
        public Point2D LeftUp
        {
            get { return this._leftUp; }
        }
        private Point2D _rightUp;
        public Point2D RightUp
        {
            get { return this._rightUp; }
        }
        private Point2D _leftDown;
        public Point2D LeftDown
        {
            get { return this._leftDown; }
        }
        private Point2D _rightDown;
        public Point2D RightDown
        {
            get { return this._rightDown; }
        }

        /// <summary>
        /// Traces the four edges clockwise on screen, leftUp to rightUp to rightDown to leftDown
        /// and back, as eight-neighborhood lines, and joins them into one array stored in _contour.
        /// </summary>
        private void OnValueChange()
        {
            Point2D[] pointsOnLineLeftRight = ContourHelper.PointsOnTheLine(this._leftUp, this._rightUp,
                EnumLineType.EightNeighborhood);
            Point2D[] pointsOnLineRightUpDown = ContourHelper.PointsOnTheLine(this._rightUp, this._rightDown,
                EnumLineType.EightNeighborhood);
            Point2D[] pointsOnLineRightLeft = ContourHelper.PointsOnTheLine(this._rightDown, this._leftDown,
                EnumLineType.EightNeighborhood);
            Point2D[] pointsOnLineLeftDownUp = ContourHelper.PointsOnTheLine(this._leftDown, this._leftUp,
                EnumLineType.EightNeighborhood);

            // Each run is copied from index 1, skipping its first point, which is why the array is
            // four shorter than the four run lengths added together; runs of 41, 17, 41 and 17
            // points give 112.
            Point2D[] pointsArray = new Point2D[pointsOnLineLeftRight.Length + pointsOnLineRightUpDown.Length
                + pointsOnLineRightLeft.Length + pointsOnLineLeftDownUp.Length - 4];
            int cnt = 0;
            for (int i = 1; i < pointsOnLineLeftRight.Length; ++i)
            {
                pointsArray[cnt] = pointsOnLineLeftRight[i];
                cnt++;
            }
            for (int i = 1; i < pointsOnLineRightUpDown.Length; ++i)
            {
                pointsArray[cnt] = pointsOnLineRightUpDown[i];
                cnt++;
            }
            for (int i = 1; i < pointsOnLineRightLeft.Length; ++i)
            {
                pointsArray[cnt] = pointsOnLineRightLeft[i];
                cnt++;
            }
            for (int i = 1; i < pointsOnLineLeftDownUp.Length; ++i)
            {
                pointsArray[cnt] = pointsOnLineLeftDownUp[i];
                cnt++;
            }
            this._contour = new ContourPoints(pointsArray);
        }

        #region interactive with 2D image
        /// <summary>
        /// The corners are walked clockwise on screen, so an inside point lies to the right of
        /// every edge. As in RotatedRect, the tolerance shrinks the accepted area inward, and a
        /// negative tolerance counts as 0.
        /// </summary>
        public override bool InShape(Point2D point, float distanceTolerance = 0)
        {
            float dt = distanceTolerance < 0 ? 0 : distanceTolerance;
            Point2D[] corners = { this._leftUp, this._rightUp, this._rightDown, this._leftDown };
            for (int i = 0; i < 4; i++)
            {
                Point2D from = corners[i];
                Point2D to = corners[(i + 1) % 4];
                float edgeLength = Point2D.Distance(from, to);
                // This is the cross product of the edge vector with the vector from the edge start
                // to the point. Divided by the edge length, it gives the signed distance to the
                // edge, positive on the inner side. For the top edge (85,92)-(125,92) and the
                // point (100,100), the cross is 40*8 = 320 and the distance is 8. The point passes
                // with tolerance 0 or 8 and fails with 10.
                float cross = (to.X - from.X) * (point.Y - from.Y) - (to.Y - from.Y) * (point.X - from.X);
                // A zero-length edge, as when two corners coincide, rejects every point; a point
                // exactly on an edge has cross 0 and is kept when the tolerance is 0.
                if (edgeLength <= 0 || cross / edgeLength < dt)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Moves the center and the corners together, since the contour is traced from the
        /// corners.
        /// </summary>
        public override void DragWholeGeometry(Point2D dragStartPoint, Point2D dragEndPoint)
        {
            // Only the difference between the two points matters, and the same offset is added to
            // every stored point.
            int xInc = dragEndPoint.X - dragStartPoint.X;
            int yInc = dragEndPoint.Y - dragStartPoint.Y;
            this._center = new Point2D(this._center.X + xInc, this._center.Y + yInc);
            this._leftUp = new Point2D(this._leftUp.X + xInc, this._leftUp.Y + yInc);
            this._rightUp = new Point2D(this._rightUp.X + xInc, this._rightUp.Y + yInc);
            this._leftDown = new Point2D(this._leftDown.X + xInc, this._leftDown.Y + yInc);
            this._rightDown = new Point2D(this._rightDown.X + xInc, this._rightDown.Y + yInc);
            this.OnValueChange();
        }
        /// <summary>
        /// No control points are built for a parallelogram, so every index is out of range.
        /// </summary>
        public override void DragControlPoint(int controlPointIndex, Point2D dragStartPoint, Point2D dragEndPoint)
        {
            throw new ArgumentOutOfRangeException("controlPointIndex", "A Parallelogram has no control points.");
        }
        #endregion

        #region IEquatable<T> members
        public bool Equals(Parallelogram other)
        {
            return Parallelogram.Equals(this, other);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Parallelogram))
                return false;

            Parallelogram parallelogramObj = (Parallelogram)obj;
            return Parallelogram.Equals(this, parallelogramObj);
        }

        /// <summary>
        /// Compares the center exactly and the three lengths within 1e-06, without comparing the
        /// corners; reference equality is checked first, so two nulls are equal and a single null
        /// is not.
        /// </summary>
        public static bool Equals(Parallelogram one, Parallelogram other)
        {
            if (object.ReferenceEquals(one, other))
                return true;
            if (object.ReferenceEquals(one, null) || object.ReferenceEquals(other, null))
                return false;
            return (one.Center == other.Center) &&
                (MathHelper.AlmostEqual(one.HorizontalSideLength, other.HorizontalSideLength, 1e-06)) &&
                (MathHelper.AlmostEqual(one.SlantSideLength, other.SlantSideLength, 1e-06)) &&
                (MathHelper.AlmostEqual(one.Angle, other.Angle, 1e-06));
        }

        /// <summary>
        /// Both operators go through the static Equals, which uses ReferenceEquals for its null
        /// checks, so they accept null on either side.
        /// </summary>
        public static bool operator ==(Parallelogram left, Parallelogram right)
        {
            return Parallelogram.Equals(left, right);
        }

        public static bool operator !=(Parallelogram left, Parallelogram right)
        {
            return !Parallelogram.Equals(left, right);
        }

        public override int GetHashCode()
        {
            // Hashes a string of the center and the three lengths rounded to three decimals, the
            // same fields Equals reads.
            return string.Format("{0}-{1}-{2:F3}-{3:F3}-{4:F3}", this._center.X, this._center.Y,
                this._horizontalSideLength, this._slantSideLength, this._angle).GetHashCode();
        }
        #endregion

        #region serialization and deserialization
        public override string ToString()
        {
            return SerializeDeserializeHelper.SerializeToJsonString(this);
        }
        public static Parallelogram FromString(string str)
        {
            return SerializeDeserializeHelper.DeserializeJsonResult<Parallelogram>(str);
        }

        /// <summary>
        /// Writes the center X and Y as ints, then the horizontal length, slant length and angle as
        /// floats; FromBytes must read them in this same order.
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] bytes;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                AIStreamWriter writer = new AIStreamWriter(stream);
                writer.WriteInt(this._center.X);
                writer.WriteInt(this._center.Y);
                writer.WriteFloat(this._horizontalSideLength);
                writer.WriteFloat(this._slantSideLength);
                writer.WriteFloat(this._angle);
                bytes = stream.ToArray();
            }
            return bytes;
        }
        public static Parallelogram FromBytes(byte[] bytes)
        {
            Parallelogram returnV;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes))
            {
                stream.Position = 0;
                AIStreamReader reader = new AIStreamReader(stream);
                int centerXInt = reader.ReadInt();
                int centerYInt = reader.ReadInt();
                float horizontalSideLength = reader.ReadFloat();
                float slantSideLength = reader.ReadFloat();
                float angle = reader.ReadFloat();
                // Going through the constructor folds the angle into 0..180 and recomputes the
                // corners, which are not part of the byte form.
                returnV = new Parallelogram(new Point2D(centerXInt, centerYInt),
                    horizontalSideLength, slantSideLength, angle);
            }
            return returnV;
        }
        #endregion
    }
}
