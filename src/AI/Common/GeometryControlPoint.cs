using System;

namespace AI.Common
{
    /// <summary>
    /// A typed point with a position and a direction angle.
    /// </summary>
    public class GeometryControlPoint
    {
        private EnumGeometryControlPointType _type;

        /// <summary>
        /// Gets or sets the type of the point.
        /// </summary>
        public EnumGeometryControlPointType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        private Point2D _position;

        /// <summary>
        /// Gets or sets the position of the control point.
        /// </summary>
        public Point2D Position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// In radians. The setter and constructor store any value as given and do not wrap it into
        /// [0, 2π).
        /// </summary>
        private float _direction;

        /// <summary>
        /// Gets or sets the direction(value range: [0, 2π)) of the control point, <para>zero for East</para><para>π/2 for North</para><para>π for West</para><para>3π/2 for South</para>
        /// </summary>
        public float Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }


        public GeometryControlPoint(EnumGeometryControlPointType type, Point2D position, float direction)
        {
            _type = type;
            _position = position;
            _direction = direction;
        }
    }
}
