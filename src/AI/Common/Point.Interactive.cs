using System;

namespace AI.Common
{
    public partial class Point
    {
        #region Interactive with 2D image

        /// <summary>
        /// A point has no interior, so the pointer is in it when it lies within distanceTolerance
        /// of the position.
        /// </summary>
        public override bool InShape(Point2D point, float distanceTolerance = 0.0f)
        {
            return Point2D.Distance(_position, point) <= distanceTolerance;
        }

        public override void DragWholeGeometry(Point2D dragStartPoint, Point2D dragEndPoint)
        {
            Position = new Point2D(_position.X + dragEndPoint.X - dragStartPoint.X,
                _position.Y + dragEndPoint.Y - dragStartPoint.Y);
        }

        /// <summary>
        /// No control points are built for a point, so every index is out of range.
        /// </summary>
        public override void DragControlPoint(int controlPointIndex, Point2D dragStartPoint, Point2D dragEndPoint)
        {
            throw new ArgumentOutOfRangeException("controlPointIndex", "A Point has no control points.");
        }

        #endregion
    }
}
