/*
 * Integer pixel coordinate with value equality on X and Y, data-contract serializable fields, and
 * helpers for Euclidean distance and a truncated midpoint.
 */
using System;
using System.Runtime.Serialization;

namespace AI.Common
{
    /// <summary>
    /// A pixel position in image coordinates, with y growing downward.
    /// </summary>
    [DataContract]
    public struct Point2D : IEquatable<Point2D>
    {
        [DataMember]
        public int X;

        [DataMember]
        public int Y;

        public Point2D(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static float Distance(Point2D one, Point2D other)
        {
            // Computed in double and then narrowed to float; (0,0) to (3,4) gives 5.
            return (float)Math.Sqrt(Math.Pow(one.X - other.X, 2) + Math.Pow(one.Y - other.Y, 2));
        }

        /// <summary>
        /// Integer division truncates, like the centers of Line and Rectangle.
        /// </summary>
        public static Point2D MidPoint(Point2D one, Point2D other)
        {
            // (1,1) and (2,4) give (1,2); a negative sum truncates toward zero, so (-3,0) with
            // (0,0) gives (-1,0).
            return new Point2D((one.X + other.X) / 2, (one.Y + other.Y) / 2);
        }

        public bool Equals(Point2D other)
        {
            return X == other.X && Y == other.Y;
        }

        public override bool Equals(object obj)
        {
            return obj is Point2D && Equals((Point2D)obj);
        }

        public override int GetHashCode()
        {
            // Points that are equal get equal hashes; multiplying X by 397 before the XOR gives
            // (1,0) hash 397 and (0,1) hash 1.
            return unchecked((X * 397) ^ Y);
        }

        public static bool operator ==(Point2D left, Point2D right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Point2D left, Point2D right)
        {
            return !left.Equals(right);
        }
    }
}
