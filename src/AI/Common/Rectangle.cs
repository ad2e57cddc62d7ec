/*
 * Models an axis-aligned rectangle as an editable GeometryBase shape, keeping its center, width,
 * height and four integer corners in step. Each constructor and setter fixes the corners first and
 * then calls OnValueChange, which traces the outline between them into the contour. InShape and
 * dragging read the corners, while equality, hashing and the byte form use only the center, width
 * and height. FromBytes therefore rebuilds the corners from those values through the first
 * constructor.
 */
using System;
using AI.Common.Tools;

namespace AI.Common
{
    public class Rectangle : GeometryBase
    {
        // c: center
        // o: vertical symmetry axis, p: horizontal symmetry axis
        // ^: up, v: down, <: left, >: right
        // +---------------------(+x)
        // | <^                 >^
        // |                      
        // |            o   c       p
        // |                      
        // | <v                 >v
        // |
        // |
        // |
        // |
        // |
        // |
        // |
        // (+y)

        #region cons

        /* 构造函数 01 */
        public Rectangle(Point2D center, float width, float height)
        {
            this._center = center;
            this._width = width;
            this._height = height;

            // Half sizes are truncated toward zero, so an odd size loses a pixel: center (50,50)
            // with width 41 and height 20 gives leftUp (30,40) and rightDown (70,60), a traced
            // width of 40 while Width stays 41.
            int halfWidthInt = (int)(0.5 * this._width);
            int halfHeightInt = (int)(0.5 * this._height);
            this._leftUp = new Point2D(this._center.X - halfWidthInt, this._center.Y - halfHeightInt);
            this._rightUp = new Point2D(this._center.X + halfWidthInt, this._center.Y - halfHeightInt);
            this._leftDown = new Point2D(this._center.X - halfWidthInt, this._center.Y + halfHeightInt);
            this._rightDown = new Point2D(this._center.X + halfWidthInt, this._center.Y + halfHeightInt);

            // The contour depends on the corners, so it is built last.
            this.OnValueChange();
        }
        /* 构造函数 02 */
        public Rectangle(Point2D leftUp, Point2D rightDown)
        {
            // The given corners are kept exactly as passed; width and height are absolute
            // differences, so swapped corners still give positive sizes.
            this._leftUp = leftUp;
            this._rightDown = rightDown;
            this._rightUp = new Point2D(rightDown.X, leftUp.Y);
            this._leftDown = new Point2D(leftUp.X, rightDown.Y);
            this._width = Math.Abs(rightDown.X - leftUp.X);
            this._height = Math.Abs(rightDown.Y - leftUp.Y);
            // Integer division truncates the center: corners (0,0) and (5,3) give center (2,1),
            // with width 5 and height 3.
            this._center = new Point2D((leftUp.X + rightDown.X) / 2, (leftUp.Y + rightDown.Y) / 2);

            this.OnValueChange();
        }
        /* 构造函数 03 */
        public Rectangle(Rect rect) : this(new Point2D(rect.Left, rect.Top),
            new Point2D(rect.Right, rect.Bottom))
        {

        }
        #endregion

        private Point2D _center;
        public Point2D Center
        {
            get { return this._center; }
            set
            {
                // An equal center returns early without rebuilding the contour.
                if(this._center != value)
                {
                    // The stored corners are shifted by the same offset as the center, so the
                    // contour is rebuilt at the new position.
                    int dx = value.X - this._center.X;
                    int dy = value.Y - this._center.Y;
                    this._leftUp = new Point2D(this._leftUp.X + dx, this._leftUp.Y + dy);
                    this._rightUp = new Point2D(this._rightUp.X + dx, this._rightUp.Y + dy);
                    this._leftDown = new Point2D(this._leftDown.X + dx, this._leftDown.Y + dy);
                    this._rightDown = new Point2D(this._rightDown.X + dx, this._rightDown.Y + dy);
                    this._center = value;

                    this.OnValueChange();
                }
            }
        }
        private float _width;
        public float Width
        {
            get { return this._width; }
            set
            {
                // AlmostEqual within 1e-06 treats a near-identical width as unchanged and skips
                // the rebuild.
                if(!MathHelper.AlmostEqual(this._width, value, 1e-06))
                {
                    // The corners are recomputed from the new width, so the contour follows
                    // the new size.
                    this._width = value;
                    this.UpdateCorners();

                    this.OnValueChange();
                }
            }
        }
        private float _height;
        public float Height
        {
            get { return this._height; }
            set
            {
                if (!MathHelper.AlmostEqual(this._height, value, 1e-06))
                {
                    this._height = value;
                    // UpdateCorners rebuilds all four corners from the center, so a rectangle made
                    // from two corners can change its other extent as well: for (0,0)-(5,3), with
                    // center (2,1), any new height moves the x range to 0..4.
                    this.UpdateCorners();

                    this.OnValueChange();
                }
            }
        }

        /// <summary>
        /// Corners have no public setters; only the constructors, the Center, Width and Height
        /// setters and DragWholeGeometry write them.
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
        /// Uses the same truncated halves as the first constructor and reads _center, so the center
        /// must be current before this runs.
        /// </summary>
        private void UpdateCorners()
        {
            int halfWidthInt = (int)(0.5 * this._width);
            int halfHeightInt = (int)(0.5 * this._height);
            this._leftUp = new Point2D(this._center.X - halfWidthInt, this._center.Y - halfHeightInt);
            this._rightUp = new Point2D(this._center.X + halfWidthInt, this._center.Y - halfHeightInt);
            this._leftDown = new Point2D(this._center.X - halfWidthInt, this._center.Y + halfHeightInt);
            this._rightDown = new Point2D(this._center.X + halfWidthInt, this._center.Y + halfHeightInt);
        }

        /// <summary>
        /// Traces the edges clockwise on screen from leftUp through rightUp, rightDown and leftDown
        /// back to leftUp; each run is copied from index 1, so the array is sized four below the
        /// summed run lengths.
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
        /// Tests against the corners the contour is traced from. As in RotatedRect, the tolerance
        /// shrinks the accepted area inward, and a negative tolerance counts as 0.
        /// </summary>
        public override bool InShape(Point2D point, float distanceTolerance = 0)
        {
            float dt = distanceTolerance < 0 ? 0 : distanceTolerance;
            // Math.Min and Math.Max keep the test correct when the corners were passed in swapped.
            // With corners (30,40) and (70,60) and tolerance 5, x 35..65 and y 45..55 are
            // accepted, edges included.
            return point.X >= Math.Min(this._leftUp.X, this._rightDown.X) + dt &&
                point.X <= Math.Max(this._leftUp.X, this._rightDown.X) - dt &&
                point.Y >= Math.Min(this._leftUp.Y, this._rightDown.Y) + dt &&
                point.Y <= Math.Max(this._leftUp.Y, this._rightDown.Y) - dt;
        }
        /// <summary>
        /// Moves the center and the corners together, since the contour is traced from the
        /// corners.
        /// </summary>
        public override void DragWholeGeometry(Point2D dragStartPoint, Point2D dragEndPoint)
        {
            int xInc = dragEndPoint.X - dragStartPoint.X;
            int yInc = dragEndPoint.Y - dragStartPoint.Y;
            this._center = new Point2D(this._center.X + xInc, this._center.Y + yInc);
            this._leftUp = new Point2D(this._leftUp.X + xInc, this._leftUp.Y + yInc);
            this._rightUp = new Point2D(this._rightUp.X + xInc, this._rightUp.Y + yInc);
            this._leftDown = new Point2D(this._leftDown.X + xInc, this._leftDown.Y + yInc);
            this._rightDown = new Point2D(this._rightDown.X + xInc, this._rightDown.Y + yInc);
            // Unlike the Center setter, there is no early return here, so a zero drag still
            // retraces the contour.
            this.OnValueChange();
        }
        /// <summary>
        /// No control points are built for a rectangle, so every index is out of range.
        /// </summary>
        public override void DragControlPoint(int controlPointIndex, Point2D dragStartPoint, Point2D dragEndPoint)
        {
            throw new ArgumentOutOfRangeException("controlPointIndex", "A Rectangle has no control points.");
        }
        #endregion

        #region IEquatable<T> members
        public bool Equals(Rectangle other)
        {
            return Rectangle.Equals(this, other);
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a Rectangle, null included, is unequal.
            if (obj == null || !(obj is Rectangle))
                return false;

            Rectangle rectangleObj = (Rectangle)obj;
            return Rectangle.Equals(this, rectangleObj);
        }

        /// <summary>
        /// Only center, width and height are compared; a null argument equals only another null. The
        /// == operator also routes null into this method.
        /// </summary>
        public static bool Equals(Rectangle one, Rectangle other)
        {
            if ((object)one == null || (object)other == null)
                return (object)one == (object)other;
            // Corners are not compared, so Rectangle((0,0),(5,3)) and Rectangle((2,1),5,3) are
            // equal even though their corners differ, (5,3) against (4,2).
            return (one.Center == other.Center) &&
                (MathHelper.AlmostEqual(one.Width, other.Width, 1e-06)) &&
                (MathHelper.AlmostEqual(one.Height, other.Height, 1e-06));
        }

        /// <summary>
        /// The operators route through the static Equals, whose cast-to-object null checks keep the
        /// operators from calling themselves.
        /// </summary>
        public static bool operator ==(Rectangle left, Rectangle right)
        {
            return Rectangle.Equals(left, right);
        }

        public static bool operator !=(Rectangle left, Rectangle right)
        {
            return !Rectangle.Equals(left, right);
        }

        public override int GetHashCode()
        {
            // Hashes the center and sizes rounded to three decimals, the same fields Equals reads.
            return string.Format("{0}-{1}-{2:F3}-{3:F3}", this._center.X, this._center.Y, this._width, this._height).GetHashCode();
        }
        #endregion

        #region serialization and deserialization
        public override string ToString()
        {
            return SerializeDeserializeHelper.SerializeToJsonString(this);
        }
        public static Rectangle FromString(string str)
        {
            return SerializeDeserializeHelper.DeserializeJsonResult<Rectangle>(str);
        }

        /// <summary>
        /// The byte form is the center X and Y as ints followed by the width and height as floats;
        /// FromBytes reads them in that order.
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] bytes;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                AIStreamWriter writer = new AIStreamWriter(stream);
                writer.WriteInt(this._center.X);
                writer.WriteInt(this._center.Y);
                writer.WriteFloat(this._width);
                writer.WriteFloat(this._height);
                bytes = stream.ToArray();
            }
            return bytes;
        }
        public static Rectangle FromBytes(byte[] bytes)
        {
            Rectangle returnV;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes))
            {
                stream.Position = 0;
                AIStreamReader reader = new AIStreamReader(stream);
                int centerXInt = reader.ReadInt();
                int centerYInt = reader.ReadInt();
                float width = reader.ReadFloat();
                float height = reader.ReadFloat();
                // Rebuilding through the first constructor rederives the corners, so a rectangle
                // made from (0,0) and (5,3) comes back with corners (0,0) and (4,2).
                returnV = new Rectangle(new Point2D(centerXInt,centerYInt),width,height);
            }
            return returnV;
        }
        #endregion

    }
}
