using AI.Common.Tools;
using System;

namespace AI.Common
{
    public partial class Ellipse
    {
        #region Interactive with 2D image

        /// <summary>
        /// The point is turned into the ellipse's own axes, as in RotatedRect. The axes are full
        /// lengths, so the semi-axes are half of them; the tolerance shrinks both inward, and a
        /// negative tolerance counts as 0.
        /// </summary>
        public override bool InShape(Point2D point, float distanceTolerance = 0.0f)
        {
            float dt = distanceTolerance < 0 ? 0 : distanceTolerance;
            double a = 0.5 * _axesWidth - dt;
            double b = 0.5 * _axesHeight - dt;
            if (a <= 0 || b <= 0)
            {
                return false;
            }
            Point2D rotatedPoint = MathHelper.RotatePoint(_center, _angle, point);
            return Math.Pow(rotatedPoint.X / a, 2) + Math.Pow(rotatedPoint.Y / b, 2) <= 1;
        }

        public override void DragWholeGeometry(Point2D dragStartPoint, Point2D dragEndPoint)
        {
            Center = new Point2D(_center.X + dragEndPoint.X - dragStartPoint.X,
                _center.Y + dragEndPoint.Y - dragStartPoint.Y);
        }

        /// <summary>
        /// No control points are built for an ellipse, so every index is out of range.
        /// </summary>
        public override void DragControlPoint(int controlPointIndex, Point2D dragStartPoint, Point2D dragEndPoint)
        {
            throw new ArgumentOutOfRangeException("controlPointIndex", "An Ellipse has no control points.");
        }

        #endregion
    }
}
