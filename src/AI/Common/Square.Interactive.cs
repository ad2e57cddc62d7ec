using System;

namespace AI.Common
{
    public partial class Square
    {
        #region Interactive with 2D image

        /// <summary>
        /// Tests against the corners the outline is drawn from. As in RotatedRect, the tolerance
        /// shrinks the accepted area inward, and a negative tolerance counts as 0.
        /// </summary>
        public override bool InShape(Point2D point, float distanceTolerance = 0.0f)
        {
            float dt = distanceTolerance < 0 ? 0 : distanceTolerance;
            return point.X >= _leftUp.X + dt && point.X <= _rightDown.X - dt &&
                point.Y >= _leftUp.Y + dt && point.Y <= _rightDown.Y - dt;
        }

        /// <summary>
        /// Moves the center and the corners together, since the outline is built from the
        /// corners.
        /// </summary>
        public override void DragWholeGeometry(Point2D dragStartPoint, Point2D dragEndPoint)
        {
            int xInc = dragEndPoint.X - dragStartPoint.X;
            int yInc = dragEndPoint.Y - dragStartPoint.Y;
            _center = new Point2D(_center.X + xInc, _center.Y + yInc);
            _leftUp = new Point2D(_leftUp.X + xInc, _leftUp.Y + yInc);
            _rightUp = new Point2D(_rightUp.X + xInc, _rightUp.Y + yInc);
            _leftDown = new Point2D(_leftDown.X + xInc, _leftDown.Y + yInc);
            _rightDown = new Point2D(_rightDown.X + xInc, _rightDown.Y + yInc);
            OnValueChange();
        }

        /// <summary>
        /// No control points are built for a square, so every index is out of range.
        /// </summary>
        public override void DragControlPoint(int controlPointIndex, Point2D dragStartPoint, Point2D dragEndPoint)
        {
            throw new ArgumentOutOfRangeException("controlPointIndex", "A Square has no control points.");
        }

        #endregion
    }
}
