using System;

namespace AI.Common
{
    public partial class Circle
    {
        #region Interactive with 2D image

        /// <summary>
        /// As in RotatedRect, the tolerance shrinks the accepted area inward, and a negative
        /// tolerance counts as 0.
        /// </summary>
        public override bool InShape(Point2D point, float distanceTolerance = 0.0f)
        {
            float dt = distanceTolerance < 0 ? 0 : distanceTolerance;
            return Point2D.Distance(_center, point) <= _radius - dt;
        }

        public override void DragWholeGeometry(Point2D dragStartPoint, Point2D dragEndPoint)
        {
            Center = new Point2D(_center.X + dragEndPoint.X - dragStartPoint.X,
                _center.Y + dragEndPoint.Y - dragStartPoint.Y);
        }

        /// <summary>
        /// No control points are built for a circle, so every index is out of range.
        /// </summary>
        public override void DragControlPoint(int controlPointIndex, Point2D dragStartPoint, Point2D dragEndPoint)
        {
            throw new ArgumentOutOfRangeException("controlPointIndex", "A Circle has no control points.");
        }

        #endregion
    }
}
