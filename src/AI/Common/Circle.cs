/*
 * Models a circle by an integer center and a float radius, and keeps a point contour in step with
 * them. The constructor, and each setter that sees a real change, calls OnValueChange, which
 * regenerates the full 0–360 arc into the inherited _contour. Equality, ==, != and the typed
 * Equals all go through the static Equals, which matches centers exactly and radii within 1e-06.
 * The circle round-trips as JSON through SerializeDeserializeHelper, and as a binary record of
 * center X, center Y and radius that FromBytes reads back in the same order.
 */
using AI.Common.Tools;
using System.IO;

namespace AI.Common
{
    public partial class Circle : GeometryBase
    {
        #region Obj

        private Point2D _center;
        private float _radius;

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

        public float Radius
        {
            get { return _radius; }
            set
            {
                // A new radius within 1e-06 of the current one is dropped entirely, so neither the
                // field nor the contour changes.
                if (!MathHelper.AlmostEqual(_radius, value, 1e-06))
                {
                    _radius = value;
                    OnValueChange();
                }
            }
        }

        #endregion

        #region Construction

        public Circle(Point2D center, float radius)
        {
            _center = center;
            _radius = radius;
            OnValueChange();
        }

        private void OnValueChange()
        {
            // Samples the arc from 0 to 360 and wraps it in a fresh ContourPoints, so a Contour
            // reference taken before the change keeps the old points.
            Point2D[] pts = ContourHelper.PointsOnTheArc(_center, _radius, 0, 360);
            _contour = new ContourPoints(pts);
        }

        #endregion

        #region Methods

        public bool Equals(Circle other)
        {
            return Circle.Equals(this, other);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Circle))
            {
                return false;
            }
            Circle other = (Circle)obj;
            return Circle.Equals(this, other);
        }

        public static bool Equals(Circle one, Circle other)
        {
            // Identical references, including two nulls, are equal; after that check, a single
            // null makes the pair unequal.
            if (object.ReferenceEquals(one, other))
            {
                return true;
            }
            if (object.ReferenceEquals(one, null) || object.ReferenceEquals(other, null))
            {
                return false;
            }
            return one.Center == other.Center && MathHelper.AlmostEqual(one.Radius, other.Radius, 1e-06);
        }

        public static bool operator ==(Circle left, Circle right)
        {
            return Circle.Equals(left, right);
        }

        public static bool operator !=(Circle left, Circle right)
        {
            return !Circle.Equals(left, right);
        }

        public override int GetHashCode()
        {
            // Builds the hash from a text key; with a '.' decimal separator, center (10, 20) and
            // radius 5.5 give the key "10-20-5.500".
            return string.Format("{0}-{1}-{2:F3}", _center.X, _center.Y, _radius).GetHashCode();
        }

        public override string ToString()
        {
            return SerializeDeserializeHelper.SerializeToJsonString(this);
        }

        public static Circle FromString(string str)
        {
            return SerializeDeserializeHelper.DeserializeJsonResult<Circle>(str);
        }

        public byte[] ToBytes()
        {
            byte[] bytes = null;
            using (MemoryStream ms = new MemoryStream())
            {
                AIStreamWriter sw = new AIStreamWriter(ms);
                sw.WriteInt(_center.X);
                sw.WriteInt(_center.Y);
                sw.WriteFloat(_radius);
                // The buffer is copied out while the stream is still open; FromBytes expects the
                // two ints and then the float, in this order.
                bytes = ms.ToArray();
            }
            return bytes;
        }

        public static Circle FromBytes(byte[] bytes)
        {
            Circle obj = null;

            using (MemoryStream ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                AIStreamReader sr = new AIStreamReader(ms);
                int centerx = sr.ReadInt();
                int centery = sr.ReadInt();
                float radius = sr.ReadFloat();
                obj = new Circle(new Point2D(centerx, centery), radius);
            }
            return obj;
        }

        #endregion Methods
    }
}
