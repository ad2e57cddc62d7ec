/*
 * Models a rectangle by center, width, height and a rotation angle in degrees. From these it
 * derives the axis end points, the four corners, the outline contour and ten editing handles. The
 * constructor, and each setter that sees a real change, calls OnValueChange, which recomputes
 * every derived field in one pass and makes the rectangle its own bounding box. Points named Up
 * get a smaller Y than the center. InShape maps a point into the rectangle's own axes before
 * comparing it with the half sizes, and equality, hashing and both serialized forms use only the
 * four defining values.
 */
using AI.Common.Tools;
using System;
using System.IO;

namespace AI.Common
{
    public partial class RotatedRect : GeometryBase
    {
        #region Obj

        /// <summary>
        /// Shared instance made by the parameterless constructor; it is also the base class's
        /// default bounding box.
        /// </summary>
        public static readonly RotatedRect Empty = new RotatedRect();
        private Point2D _center;
        private float _width;
        private float _height;
        private float _angle;
        private Point2D _horizontalLeft;
        private Point2D _horizontalRight;
        private Point2D _verticalUp;
        private Point2D _verticalDown;
        private Point2D _cornerLeftUp;
        private Point2D _cornerRightUp;
        private Point2D _cornerLeftDown;
        private Point2D _cornerRightDown;

        public Point2D Center
        {
            get { return _center; }
            set
            {
                if (_center != value)
                {
                    _center = value;
                    OnValueChange();
                }
            }
        }

        public float Width
        {
            get { return _width; }
            set
            {
                // A negative width is clamped to 0 before the change test; the constructor does
                // not clamp, so only the setter guarantees a non-negative value, and Height
                // follows the same rule.
                float rval = value < 0 ? 0 : value;
                if (!MathHelper.AlmostEqual(_width, rval, 1e-06))
                {
                    _width = rval;
                    OnValueChange();
                }
            }
        }

        public float Height
        {
            get { return _height; }
            set
            {
                float rval = value < 0 ? 0 : value;
                if (!MathHelper.AlmostEqual(_height, rval, 1e-06))
                {
                    _height = rval;
                    OnValueChange();
                }
            }
        }

        public float Angle
        {
            get { return _angle; }
            set
            {
                // The angle is stored in degrees; OnValueChange converts it to radians.
                if (!MathHelper.AlmostEqual(_angle, value, 1e-06))
                {
                    _angle = value;
                    OnValueChange();
                }
            }
        }


        /// <summary>
        /// 水平轴左侧控制点
        /// </summary>
        public Point2D HorizontalLeft
        {
            get { return _horizontalLeft; }
        }
        /// <summary>
        /// 水平轴右侧控制点
        /// </summary>
        public Point2D HorizontalRight
        {
            get { return _horizontalRight; }
        }

        /// <summary>
        /// 垂直轴上侧控制点
        /// </summary>
        public Point2D VerticalUp
        {
            get { return _verticalUp; }
        }

        /// <summary>
        /// 垂直轴下侧控制点
        /// </summary>
        public Point2D VerticalDown
        {
            get { return _verticalDown; }
        }

        /// <summary>
        /// 左上角点
        /// </summary>
        public Point2D CornerLeftUp
        {
            get { return _cornerLeftUp; }
        }

        /// <summary>
        /// 右上角点
        /// </summary>
        public Point2D CornerRightUp
        {
            get { return _cornerRightUp; }
        }

        /// <summary>
        /// 左下角点
        /// </summary>
        public Point2D CornerLeftDown
        {
            get { return _cornerLeftDown; }
        }

        /// <summary>
        /// 右下角点
        /// </summary>
        public Point2D CornerRightDown
        {
            get { return _cornerRightDown; }
        }

        #endregion

        #region Construction

        public RotatedRect(Point2D center, float width, float height, float angle)
        {
            _center = center;
            _width = width;
            _height = height;
            _angle = angle;
            OnValueChange();
        }

        /// <summary>
        /// Sets every field to zero without calling OnValueChange, which leaves the base's empty
        /// contour, RotatedRect.Empty as the bounding box, and no control points.
        /// </summary>
        public RotatedRect()
        {
            _center = new Point2D(0, 0);
            _width = 0;
            _height = 0;
            _angle = 0;
            _horizontalLeft = new Point2D(0, 0);
            _horizontalRight = new Point2D(0, 0);
            _verticalUp = new Point2D(0, 0);
            _verticalDown = new Point2D(0, 0);
            _cornerLeftUp = new Point2D(0, 0);
            _cornerRightUp = new Point2D(0, 0);
            _cornerLeftDown = new Point2D(0, 0);
            _cornerRightDown = new Point2D(0, 0);
        }

        private void OnValueChange()
        {
            // Worked case: center (100, 100), width 40, height 20 and angle 0 give axis points
            // (80, 100), (120, 100), (100, 90) and (100, 110), and corners (80, 90), (120, 90),
            // (80, 110) and (120, 110). At angle 90 the right axis point moves to (100, 80), so a
            // positive angle turns the shape counterclockwise on screen.
            double rad = MathHelper.DegreeToRadian(_angle);
            double cos = Math.Cos(rad);
            double sin = Math.Sin(rad);
            // Each offset is cast to int on its own, truncating toward zero, so odd sizes lose
            // half a pixel: width 41 at angle 0 still puts the axis points 20 from the center.
            _horizontalLeft.X = _center.X - (int)(0.5 * _width * cos);
            _horizontalLeft.Y = _center.Y + (int)(0.5 * _width * sin);
            _horizontalRight.X = _center.X + (int)(0.5 * _width * cos);
            _horizontalRight.Y = _center.Y - (int)(0.5 * _width * sin);
            _verticalUp.X = _center.X - (int)(0.5 * _height * sin);
            _verticalUp.Y = _center.Y - (int)(0.5 * _height * cos);
            _verticalDown.X = _center.X + (int)(0.5 * _height * sin);
            _verticalDown.Y = _center.Y + (int)(0.5 * _height * cos);
            // Corner offsets combine both half sizes before truncation, so a corner can differ by
            // a pixel from the sum of the truncated axis offsets.
            _cornerLeftUp.X = _center.X - (int)(0.5 * _width * cos + 0.5 * _height * sin);
            _cornerLeftUp.Y = _center.Y - (int)(0.5 * _height * cos - 0.5 * _width * sin);
            _cornerRightUp.X = _center.X + (int)(0.5 * _width * cos - 0.5 * _height * sin);
            _cornerRightUp.Y = _center.Y - (int)(0.5 * _height * cos + 0.5 * _width * sin);
            _cornerLeftDown.X = _center.X - (int)(0.5 * _width * cos - 0.5 * _height * sin);
            _cornerLeftDown.Y = _center.Y + (int)(0.5 * _width * sin + 0.5 * _height * cos);
            _cornerRightDown.X = _center.X + (int)(0.5 * _width * cos + 0.5 * _height * sin);
            _cornerRightDown.Y = _center.Y + (int)(0.5 * _height * cos - 0.5 * _width * sin);

            // The edges run clockwise on screen from the top-left corner, and each one ends where
            // the next begins.
            Point2D[] topsegment = ContourHelper.PointsOnTheLine(_cornerLeftUp, _cornerRightUp, EnumLineType.EightNeighborhood);
            Point2D[] rightsegment = ContourHelper.PointsOnTheLine(_cornerRightUp, _cornerRightDown, EnumLineType.EightNeighborhood);
            Point2D[] bottomsegment = ContourHelper.PointsOnTheLine(_cornerRightDown, _cornerLeftDown, EnumLineType.EightNeighborhood);
            Point2D[] leftsegment = ContourHelper.PointsOnTheLine(_cornerLeftDown, _cornerLeftUp, EnumLineType.EightNeighborhood);

            // Each edge's first point is skipped, hence the minus 4. When PointsOnTheLine includes
            // both ends, that skipped point is the previous edge's last point, so each corner
            // appears once; with 5 points per edge, the outline holds 16.
            Point2D[] contours = new Point2D[topsegment.Length + rightsegment.Length + bottomsegment.Length + leftsegment.Length - 4];

            int index = 0;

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

            _contour = new ContourPoints(contours);
            // The rectangle is its own bounding box, so BoundingBox returns this same object and
            // reflects later changes.
            _boundingBox = this;
            // Handle layout: 0 is the PositionControl at the center; 1 to 4 are SizeControl
            // handles at the right, up, left and down axis points, with angles stepping by 90; 5
            // to 8 are SizeControl handles at the corners, starting at the upper right; 9 is the
            // RotateControl.
            _controlPoints = new GeometryControlPoint[10];
            _controlPoints[0] = new GeometryControlPoint(EnumGeometryControlPointType.PositionControl, _center, 0);
            _controlPoints[1] = new GeometryControlPoint(EnumGeometryControlPointType.SizeControl, _horizontalRight, _angle);
            _controlPoints[2] = new GeometryControlPoint(EnumGeometryControlPointType.SizeControl, _verticalUp, _angle + 90);
            _controlPoints[3] = new GeometryControlPoint(EnumGeometryControlPointType.SizeControl, _horizontalLeft, _angle + 180);
            _controlPoints[4] = new GeometryControlPoint(EnumGeometryControlPointType.SizeControl, _verticalDown, _angle + 270);
            // The offset between corner-handle and axis-handle angles is FastAtan2 of height over
            // width, so a wider rectangle gives a smaller offset than a square does.
            float plus = (float)MathHelper.FastAtan2(_height, _width);
            _controlPoints[5] = new GeometryControlPoint(EnumGeometryControlPointType.SizeControl, _cornerRightUp, _angle + plus);
            _controlPoints[6] = new GeometryControlPoint(EnumGeometryControlPointType.SizeControl, _cornerLeftUp, _angle + plus + 90);
            _controlPoints[7] = new GeometryControlPoint(EnumGeometryControlPointType.SizeControl, _cornerLeftDown, _angle + plus + 180);
            _controlPoints[8] = new GeometryControlPoint(EnumGeometryControlPointType.SizeControl, _cornerRightDown, _angle + plus + 270);
            // The rotate handle sits halfway between the center and the right axis point, for
            // example (110, 100) in the worked case above.
            Point2D midpoint = Point2D.MidPoint(_center, _horizontalRight);
            _controlPoints[9] = new GeometryControlPoint(EnumGeometryControlPointType.RotateControl, midpoint, _angle + 90);
        }

        #endregion

        #region Methods

        public bool Equals(RotatedRect other)
        {
            return RotatedRect.Equals(this, other);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is RotatedRect))
            {
                return false;
            }
            RotatedRect other = (RotatedRect)obj;
            return RotatedRect.Equals(this, other);
        }

        public static bool Equals(RotatedRect one, RotatedRect other)
        {
            if (object.ReferenceEquals(one, other))
            {
                return true;
            }
            if (object.ReferenceEquals(one, null) || object.ReferenceEquals(other, null))
            {
                return false;
            }
            // Width and height must match exactly, while only the angle gets the 1e-06 tolerance.
            return one.Center == other.Center && one.Width == other.Width && one.Height == other.Height && MathHelper.AlmostEqual(one.Angle, other.Angle, 1e-06);
        }

        public static bool operator ==(RotatedRect left, RotatedRect right)
        {
            return RotatedRect.Equals(left, right);
        }

        public static bool operator !=(RotatedRect left, RotatedRect right)
        {
            return !RotatedRect.Equals(left, right);
        }

        public override int GetHashCode()
        {
            // Center (100, 100), size 40 by 20 and angle 30 give the key
            // "100-100-40.000-20.000-30.000" with a '.' decimal separator.
            return String.Format("{0}-{1}-{2:F3}-{3:F3}-{4:F3}", _center.X, _center.Y, _width, _height, _angle).GetHashCode();
        }

        public override string ToString()
        {
            return SerializeDeserializeHelper.SerializeToJsonString(this);
        }

        public static RotatedRect FromString(string str)
        {
            return SerializeDeserializeHelper.DeserializeJsonResult<RotatedRect>(str);
        }

        public byte[] ToBytes()
        {
            byte[] bytes = null;
            using (MemoryStream ms = new MemoryStream())
            {
                AIStreamWriter sw = new AIStreamWriter(ms);
                sw.WriteInt(_center.X);
                sw.WriteInt(_center.Y);
                // The record layout is center X, center Y, width, height, angle; the derived
                // points and handles are not stored, and the constructor in FromBytes rebuilds
                // them.
                sw.WriteFloat(_width);
                sw.WriteFloat(_height);
                sw.WriteFloat(_angle);
                bytes = ms.ToArray();
            }
            return bytes;
        }

        public static RotatedRect FromBytes(byte[] bytes)
        {
            RotatedRect obj = null;

            using (MemoryStream ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                AIStreamReader sr = new AIStreamReader(ms);
                int centerx = sr.ReadInt();
                int centery = sr.ReadInt();
                float width = sr.ReadFloat();
                float height = sr.ReadFloat();
                float angle = sr.ReadFloat();
                obj = new RotatedRect(new Point2D(centerx, centery), width, height, angle);
            }
            return obj;
        }

        public override bool InShape(Point2D point, float distanceTolerance = 0)
        {
            // A negative tolerance counts as 0; a positive one shrinks the accepted box on every
            // side, so width 40 with tolerance 5 accepts only |x| <= 15.
            float dt = distanceTolerance < 0 ? 0 : distanceTolerance;
            // The result is compared directly with the half sizes, so it is used as an offset from
            // the center in the rectangle's own axes.
            Point2D rotatedPoint = MathHelper.RotatePoint(_center, _angle, point);
            // Edges count as inside: with width 40 and no tolerance, an |x| of exactly 20 passes.
            return Math.Abs(rotatedPoint.X) <= 0.5 * _width - dt && Math.Abs(rotatedPoint.Y) <= 0.5 * _height - dt;
        }

        #endregion
    }
}
