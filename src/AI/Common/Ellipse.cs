/*
 * Models an ellipse by an integer center, two axis lengths and a rotation angle, and regenerates
 * its point contour whenever one of them truly changes. The constructor and every setter lead to
 * OnValueChange, which asks ContourHelper for the ellipse outline from 0 to 360 and replaces the
 * inherited _contour. Equality compares the center exactly and the three floats within 1e-06. The
 * JSON and binary forms carry the same five values, and FromBytes reads center X, center Y, width,
 * height and angle in the order ToBytes writes them.
 */
using AI.Common.Tools;
using System.IO;

namespace AI.Common
{
    public partial class Ellipse : GeometryBase
    {
        #region Obj

        private Point2D _center;
        private float _axesWidth;
        private float _axesHeight;
        private float _angle;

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

        public float AxesWidth
        {
            get { return _axesWidth; }
            set
            {
                // A change within 1e-06 is discarded without storing the value; the same rule
                // applies to AxesHeight and Angle below.
                if (!MathHelper.AlmostEqual(_axesWidth, value, 1e-06))
                {
                    _axesWidth = value;
                    OnValueChange();
                }
            }
        }

        public float AxesHeight
        {
            get { return _axesHeight; }
            set
            {
                if (!MathHelper.AlmostEqual(_axesHeight, value, 1e-06))
                {
                    _axesHeight = value;
                    OnValueChange();
                }
            }
        }

        public float Angle
        {
            get { return _angle; }
            set
            {
                if (!MathHelper.AlmostEqual(_angle, value, 1e-06))
                {
                    _angle = value;
                    OnValueChange();
                }
            }
        }

        #endregion Obj

        #region Construction

        /// <summary>
        /// Angle defaults to 0, giving an unrotated ellipse; all four values are stored before
        /// OnValueChange runs, because it reads every one of them.
        /// </summary>
        public Ellipse(Point2D center, float axesWidth, float axesHeight, float angle = 0.0f)
        {
            _center = center;
            _axesWidth = axesWidth;
            _axesHeight = axesHeight;
            _angle = angle;
            OnValueChange();
        }

        private void OnValueChange()
        {
            // The axes and the angle go to the helper as stored, and the full 0–360 sweep gives a
            // closed outline; a new ContourPoints is created each time rather than the old one
            // being refilled.
            Point2D[] pts = ContourHelper.PointsOnTheEllipse(_center, _axesWidth, _axesHeight, _angle, 0, 360);
            _contour = new ContourPoints(pts);
        }

        #endregion Construction

        #region Methods

        public bool Equals(Ellipse other)
        {
            return Ellipse.Equals(this, other);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Ellipse))
            {
                return false;
            }
            Ellipse other = (Ellipse)obj;
            return Ellipse.Equals(this, other);
        }

        public static bool Equals(Ellipse one, Ellipse other)
        {
            // Identical references, including two nulls, count as equal; a single null does not.
            if (object.ReferenceEquals(one, other))
            {
                return true;
            }
            if (object.ReferenceEquals(one, null) || object.ReferenceEquals(other, null))
            {
                return false;
            }
            // All four conditions must hold; for example, angles 30 and 30.0000005 match, but 30
            // and 30.01 do not.
            return one.Center == other.Center && MathHelper.AlmostEqual(one.AxesWidth, other.AxesWidth, 1e-06) && MathHelper.AlmostEqual(one.AxesHeight, other.AxesHeight, 1e-06) && MathHelper.AlmostEqual(one.Angle, other.Angle, 1e-06);
        }

        public static bool operator ==(Ellipse left, Ellipse right)
        {
            return Ellipse.Equals(left, right);
        }

        public static bool operator !=(Ellipse left, Ellipse right)
        {
            return !Ellipse.Equals(left, right);
        }

        public override int GetHashCode()
        {
            // Floats are rounded to three decimals in the key, so center (5, 6), axes 10 and 4 and
            // angle 30 give "5-6-10.000-4.000-30.000" with a '.' decimal separator.
            return string.Format("{0}-{1}-{2:F3}-{3:F3}-{4:F3}", _center.X, _center.Y, _axesWidth, _axesHeight, _angle).GetHashCode();
        }

        public override string ToString()
        {
            return SerializeDeserializeHelper.SerializeToJsonString(this);
        }

        public static Ellipse FromString(string str)
        {
            return SerializeDeserializeHelper.DeserializeJsonResult<Ellipse>(str);
        }

        public byte[] ToBytes()
        {
            byte[] bytes = null;
            using (MemoryStream ms = new MemoryStream())
            {
                AIStreamWriter sw = new AIStreamWriter(ms);
                sw.WriteInt(_center.X);
                sw.WriteInt(_center.Y);
                sw.WriteFloat(_axesWidth);
                sw.WriteFloat(_axesHeight);
                sw.WriteFloat(_angle);
                bytes = ms.ToArray();
            }
            return bytes;
        }

        public static Ellipse FromBytes(byte[] bytes)
        {
            Ellipse obj = null;

            using (MemoryStream ms = new MemoryStream(bytes))
            {
                // The stream was just created over the bytes, and the values come back in the
                // order ToBytes wrote them.
                ms.Position = 0;
                AIStreamReader sr = new AIStreamReader(ms);
                int centerx = sr.ReadInt();
                int centery = sr.ReadInt();
                float axeswidth = sr.ReadFloat();
                float axesheight = sr.ReadFloat();
                float angle = sr.ReadFloat();
                obj = new Ellipse(new Point2D(centerx, centery), axeswidth, axesheight, angle);
            }
            return obj;
        }

        #endregion Methods
    }
}
