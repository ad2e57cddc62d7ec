/*
 * Small geometry helpers working in degrees: angle conversion, atan2 mapped into [0, 360), the
 * angle between two rays from one origin, point rotation and equality within a tolerance.
 */
using System;

namespace AI.Common.Tools
{
    /// <summary>
    /// 数学运算助手
    /// </summary>
    public class MathHelper
    {
        public const double DoublePrecision = 1e-6;

        /// <summary>
        /// Returns the angle swept from the ray towards pointXDir to the ray towards pointAnyDir,
        /// in [0, 360). For example, with the origin at (0,0), pointXDir (0,-1) at 270 and
        /// pointAnyDir (1,0) at 0, the difference -270 becomes 90.
        /// </summary>
        public static double AngleBetweenTwoLine(Point2D pointOrigin, Point2D pointAnyDir, Point2D pointXDir)
        {
            double Angle1 = FastAtan2((pointXDir.Y - pointOrigin.Y), (pointXDir.X - pointOrigin.X));
            double Angle2 = FastAtan2((pointAnyDir.Y - pointOrigin.Y), (pointAnyDir.X - pointOrigin.X));

            double Angle = Angle2 - Angle1;
            if (Angle < 0)
            {
                Angle += 360;
            }

            return Angle;
        }

        /// <summary>
        /// Math.Atan2 gives (-180, 180] after conversion; adding 360 to negative values maps the
        /// result into [0, 360).
        /// </summary>
        public static double FastAtan2(double y, double x)
        {
            double rad2Deg = RadianToDegree(Math.Atan2(y, x));
            if (rad2Deg < 0)
            {
                rad2Deg += 360;
            }
            return rad2Deg;
        }

        public static double DegreeToRadian(double degree)
        {
            return (degree * Math.PI) / 180.0;
        }

        public static double RadianToDegree(double radian)
        {
            return (radian * 180.0) / Math.PI;
        }

        /// <summary>
        /// The result is relative to center, and center is not added back.
        /// </summary>
        public static Point2D RotatePoint(Point2D center, double angle, Point2D point)
        {
            // Both coordinates are truncated toward zero after rotating.
            double rad = DegreeToRadian(angle);

            double cos = Math.Cos(rad);
            double sin = Math.Sin(rad);

            double newX = point.X - center.X;
            double newY = point.Y - center.Y;

            double rotatedX = newX * cos - newY * sin;
            double rotatedY = newX * sin + newY * cos;

            return new Point2D((int)rotatedX, (int)rotatedY);
        }

        /// <summary>
        /// The comparison is strict, so a difference exactly equal to precision does not count as
        /// equal.
        /// </summary>
        public static bool AlmostEqual(double one, double other, double precision = DoublePrecision)
        {
            return Math.Abs(one - other) < precision;
        }
    }
}
