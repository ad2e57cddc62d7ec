/*
 * Models an annular sector, the band between two arcs around a center, as an editable GeometryBase
 * shape. It is defined by a start angle and an angle span plus a start radius and a radius span,
 * and the constructor makes both spans non-negative. Every change then goes through OnValueChange,
 * which traces the inner arc, the outer arc and the two radial lines joining their ends into the
 * contour. The same method stores the four end points that InShape measures from and rebuilds the
 * single position control point at the arc center. Dragging moves only the center, through the
 * CenterOfArc setter.
 */
using System;
using AI.Common.Tools;

namespace AI.Common
{
    public class Sector : GeometryBase
    {
        // o 表示圆弧的中心：______
        //                . .`      .
        //              .   `     .
        //            .     `    .
        //           .     ___o____  圆弧的半径为 radius
        //            .      `  .
        //              .     `.
        //                ._____.

        public Sector(Point2D centerOfArc, float startAngle, float angleSpan, float startRadius, float radiusSpan)
        {
            // The center is stored as given; only the spans are normalized below.
            this._centerOfArc = centerOfArc;
            // A negative span is turned positive by moving the start: start 30 with span -20
            // becomes start 10 with span 20.
            if (angleSpan < 0)
            {
                this._startAngle = startAngle + angleSpan;
                this._angleSpan = -angleSpan;
            }
            else
            {
                this._startAngle = startAngle;
                this._angleSpan = angleSpan;
            }
            // The clamp runs after the sign flip, so a span of -400 or 400 is stored as 360; the
            // start angle is not folded.
            if(this._angleSpan > 360)
            {
                this._angleSpan = 360;
            }

            // Works the same way as the angle: start radius 10 with span -4 becomes start 6 with
            // span 4.
            if (radiusSpan < 0)
            {
                this._startRadius = startRadius + radiusSpan;
                this._radiusSpan = -radiusSpan;
            }
            else
            {
                this._startRadius = startRadius;
                this._radiusSpan = radiusSpan;
            }
            // All derived points and the contour are built here, after both spans are normalized.
            this.OnValueChange();
        }

        private Point2D _centerOfArc;
        public Point2D CenterOfArc
        {
            get { return this._centerOfArc; }
            set
            {
                // Moving the center rebuilds the arcs around it, so the end points and the control
                // point follow; an unchanged center returns early.
                if (this._centerOfArc != value)
                {
                    this._centerOfArc = value;

                    this.OnValueChange();
                }
            }
        }
        private float _startAngle;
        public float StartAngle
        {
            get { return this._startAngle; }
            set
            {
                if (!MathHelper.AlmostEqual(this._startAngle, value, 1e-06))
                {
                    this._startAngle = value;

                    this.OnValueChange();
                }
            }
        }
        private float _angleSpan;
        public float AngleSpan
        {
            get { return this._angleSpan; }
            set
            {
                // Unlike the constructor, this setter throws on a negative span instead of
                // flipping it and applies no 360 clamp; zero is accepted.
                if(value < 0)
                {
                    throw new System.ArgumentException("AngleSpan", "AngleSpan should be greater than 0.");
                }

                if (!MathHelper.AlmostEqual(this._angleSpan, value, 1e-06))
                {
                    this._angleSpan = value;

                    this.OnValueChange();
                }
            }
        }
        private float _startRadius;
        public float StartRadius
        {
            get { return this._startRadius; }
            set
            {
                if (!MathHelper.AlmostEqual(this._startRadius, value, 1e-06))
                {
                    this._startRadius = value;

                    this.OnValueChange();
                }
            }
        }
        private float _radiusSpan;
        public float RadiusSpan
        {
            get { return this._radiusSpan; }
            set
            {
                // A negative radius span throws here, whereas the constructor would flip it.
                if (value < 0)
                {
                    throw new System.ArgumentException("RadiusSpan", "RadiusSpan should be greater than 0.");
                }

                if (!MathHelper.AlmostEqual(this._radiusSpan, value, 1e-06))
                {
                    this._radiusSpan = value;

                    this.OnValueChange();
                }
            }
        }

        /// <summary>
        /// The four end points are derived in OnValueChange and have no setters: StartUp and EndUp
        /// end the inner arc, StartDown and EndDown the outer arc.
        /// </summary>
        private Point2D _startUp;
        public Point2D StartUp
        {
            get { return this._startUp; }
        }
        private Point2D _endUp;
        public Point2D EndUp
        {
            get { return this._endUp; }
        }
        private Point2D _startDown;
        public Point2D StartDown
        {
            get { return this._startDown; }
        }
        private Point2D _endDown;
        public Point2D EndDown
        {
            get { return this._endDown; }
        }

        
        private void OnValueChange()
        {
            // Both arcs share the center and the angles; the inner one has radius startRadius and
            // the outer one startRadius plus radiusSpan. Each arc must hold at least one point,
            // because both of its ends are read.
            Point2D[] pointsOnArcInternal = ContourHelper.PointsOnTheArc(this._centerOfArc, this._startRadius,
                this._startAngle, this._angleSpan);
            Point2D[] pointsOnArcExternal = ContourHelper.PointsOnTheArc(this._centerOfArc,
                this._startRadius + this._radiusSpan, this._startAngle, this._angleSpan);
            this._startUp = pointsOnArcInternal[0];
            this._endUp = pointsOnArcInternal[pointsOnArcInternal.Length - 1];
            this._startDown = pointsOnArcExternal[0];
            // These ends are the points that InShape's cross products and the contour's radial
            // lines are measured from; the End points are the last arc points, at the far end of
            // the span.
            this._endDown = pointsOnArcExternal[pointsOnArcExternal.Length - 1];

            Point2D[] pointsOnLineStart = ContourHelper.PointsOnTheLine(this._startUp, this._startDown,
                EnumLineType.EightNeighborhood);
            Point2D[] pointsOnLineEnd = ContourHelper.PointsOnTheLine(this._endUp, this._endDown,
                EnumLineType.EightNeighborhood);

            // The loops add the inner arc forward from index 1, then the end line from endUp to
            // endDown from index 1. Next comes the outer arc backward from its second-to-last
            // point to its first, then the start line backward from its second-to-last point to
            // its first. Each run leaves out one point, which is why the array is four shorter
            // than the summed lengths.
            Point2D[] pointsArray = new Point2D[pointsOnArcInternal.Length + pointsOnArcExternal.Length
                + pointsOnLineStart.Length + pointsOnLineEnd.Length - 4];
            int cnt = 0;
            for (int i = 1; i < pointsOnArcInternal.Length; ++i)
            {
                pointsArray[cnt] = pointsOnArcInternal[i];
                cnt++;
            }
            for (int i = 1; i < pointsOnLineEnd.Length; ++i)
            {
                pointsArray[cnt] = pointsOnLineEnd[i];
                cnt++;
            }
            for (int i = pointsOnArcExternal.Length - 2; i >= 0; --i)
            {
                pointsArray[cnt] = pointsOnArcExternal[i];
                cnt++;
            }
            for (int i = pointsOnLineStart.Length - 2; i >= 0; --i)
            {
                pointsArray[cnt] = pointsOnLineStart[i];
                cnt++;
            }
            this._contour = new ContourPoints(pointsArray);

            #region create control points

            // One handle: the position control at the arc center.
            this._controlPoints = new GeometryControlPoint[1];
            // The control point is recreated on every change, so its position always equals the
            // current center, which DragWholeGeometry relies on.
            this._controlPoints[0] = new GeometryControlPoint(EnumGeometryControlPointType.PositionControl,
                this._centerOfArc, 0);

            #endregion

        }


        #region IEquatable<T> members
        public bool Equals(Sector other)
        {
            return Sector.Equals(this, other);
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a Sector, null included, compares unequal.
            if (obj == null || !(obj is Sector))
                return false;

            Sector boundBoxObj = (Sector)obj;

            return Sector.Equals(this, boundBoxObj);
        }

        public static bool Equals(Sector one, Sector other)
        {
            if (object.ReferenceEquals(one, other))
            {
                return true;
            }
            if (object.ReferenceEquals(one, null) || object.ReferenceEquals(other, null))
            {
                return false;
            }
            // Compares the center exactly and the four angle and radius values within 1e-06; the
            // derived end points and the contour are not compared, and the reference check above
            // makes two nulls equal.
            return (one.CenterOfArc == other.CenterOfArc) &&
                (MathHelper.AlmostEqual(one.StartAngle, other.StartAngle, 1e-06)) &&
                (MathHelper.AlmostEqual(one.AngleSpan, other.AngleSpan, 1e-06)) &&
                (MathHelper.AlmostEqual(one.StartRadius, other.StartRadius, 1e-06)) &&
                (MathHelper.AlmostEqual(one.RadiusSpan, other.RadiusSpan, 1e-06));
        }

        /// <summary>
        /// Both operators route through the static Equals and so accept null on either side.
        /// </summary>
        public static bool operator ==(Sector left, Sector right)
        {
            return Sector.Equals(left, right);
        }

        public static bool operator !=(Sector left, Sector right)
        {
            return !Sector.Equals(left, right);
        }

        public override int GetHashCode()
        {
            // The hash string holds the center and the four values at three decimals, the same
            // fields Equals reads.
            return string.Format("{0}-{1}-{2:F3}-{3:F3}-{4:F3}-{5:F3}", this._centerOfArc.X, this._centerOfArc.Y,
                this._startAngle, this._angleSpan, this._startRadius, this._radiusSpan).GetHashCode();
        }

        #endregion

        #region serialization and deserialization
        public override string ToString()
        {
            return SerializeDeserializeHelper.SerializeToJsonString(this);
        }
        public static Sector FromString(string str)
        {
            return SerializeDeserializeHelper.DeserializeJsonResult<Sector>(str);
        }

        public byte[] ToBytes()
        {
            byte[] bytes;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                AIStreamWriter writer = new AIStreamWriter(stream);
                // Byte order: the center X and Y as ints, then the start angle, angle span, start
                // radius and radius span as floats, read back in the same order by FromBytes.
                writer.WriteInt(this._centerOfArc.X);
                writer.WriteInt(this._centerOfArc.Y);
                writer.WriteFloat(this._startAngle);
                writer.WriteFloat(this._angleSpan);
                writer.WriteFloat(this._startRadius);
                writer.WriteFloat(this._radiusSpan);
                bytes = stream.ToArray();
            }
            return bytes;
        }
        public static Sector FromBytes(byte[] bytes)
        {
            Sector returnV;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes))
            {
                stream.Position = 0;
                AIStreamReader reader = new AIStreamReader(stream);
                int centerXInt = reader.ReadInt();
                int centerYInt = reader.ReadInt();
                float startAngle = reader.ReadFloat();
                float angleSpan = reader.ReadFloat();
                float startRadius = reader.ReadFloat();
                float radiusSpan = reader.ReadFloat();
                // Going through the constructor reapplies the span normalization and rebuilds the
                // end points, the contour and the control point.
                returnV = new Sector(new Point2D(centerXInt, centerYInt),
                    startAngle, angleSpan, startRadius, radiusSpan);
            }
            return returnV;
        }
        #endregion

        #region interactive with 2D image
        //
        //                       |
        //                       |
        //            *          |
        //                       |
        //                       |>angle
        //                       |
        // ----------------------- ----------> (+x)
        //                       |
        //             *        |
        //                     |
        //
        public override bool InShape(Point2D point, float distanceTolerance = 0)
        {
            // 1. 判断是否在半径之间
            float pointRadius = Point2D.Distance(point, this._centerOfArc);
            // 2. 判断是否在两条射线之间
            float value1 = (this._centerOfArc.X - this._startUp.X) * (this._centerOfArc.Y - point.Y) - 
                (this._centerOfArc.Y - this._startUp.Y) * (this._centerOfArc.X - point.X);
            // Cross products decide which side of the start ray and the end ray the point lies on.
            // The point counts as inside when it is within the radius range and between the two
            // rays: on the inner side of both for a span up to 180 degrees, of either beyond it.
            float value2 = (this._centerOfArc.X - this._endUp.X) * (this._centerOfArc.Y - point.Y) -
                (this._centerOfArc.Y - this._endUp.Y) * (this._centerOfArc.X - point.X);
            // 3. 返回判断结果
            return pointRadius >= this._startRadius && pointRadius <= this._startRadius + this._radiusSpan &&
                (this._angleSpan <= 180 ? value1 <= 0 && value2 >= 0 : value1 <= 0 || value2 >= 0);
        }
        public override void DragWholeGeometry(Point2D dragStartPoint, Point2D dragEndPoint)
        {
            int xInc = dragEndPoint.X - dragStartPoint.X;
            int yInc = dragEndPoint.Y - dragStartPoint.Y;

            // The control point's position equals the current center, so this adds the drag offset
            // to the center; the setter rebuilds everything, and a zero offset changes nothing.
            this.CenterOfArc = new Point2D(this._controlPoints[0].Position.X + xInc,
                this._controlPoints[0].Position.Y + yInc);
        }
        /// <summary>
        /// The only handle is the position control, which moves the whole sector.
        /// </summary>
        public override void DragControlPoint(int controlPointIndex, Point2D dragStartPoint, Point2D dragEndPoint)
        {
            // Only index 0 exists; any other index throws IndexOutOfRangeException from the array
            // access.
            if (this._controlPoints[controlPointIndex].Type == EnumGeometryControlPointType.PositionControl)
            {
                this.DragWholeGeometry(dragStartPoint, dragEndPoint);
            }
        }
        #endregion
    }
}
