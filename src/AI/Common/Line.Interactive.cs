using System;

namespace AI.Common
{
    public partial class Line
    {
        #region Interactive with 2D image

        /// <summary>
        /// A line has no interior, so the pointer is in it when its distance to the segment is
        /// within distanceTolerance.
        /// </summary>
        public override bool InShape(Point2D point, float distanceTolerance = 0.0f)
        {
            double dx = _lineEnd.X - _lineStart.X;
            double dy = _lineEnd.Y - _lineStart.Y;
            double lengthSquare = dx * dx + dy * dy;
            // The projection of the point onto the segment, clamped to its two ends.
            double t = lengthSquare > 0 ? ((point.X - _lineStart.X) * dx + (point.Y - _lineStart.Y) * dy) / lengthSquare : 0;
            t = Math.Max(0, Math.Min(1, t));
            double ox = _lineStart.X + t * dx - point.X;
            double oy = _lineStart.Y + t * dy - point.Y;
            return Math.Sqrt(ox * ox + oy * oy) <= distanceTolerance;
        }

        public override void DragWholeGeometry(Point2D dragStartPoint, Point2D dragEndPoint)
        {
            int xInc = dragEndPoint.X - dragStartPoint.X;
            int yInc = dragEndPoint.Y - dragStartPoint.Y;
            _lineStart = new Point2D(_lineStart.X + xInc, _lineStart.Y + yInc);
            _lineEnd = new Point2D(_lineEnd.X + xInc, _lineEnd.Y + yInc);
            OnValueChange();
        }

        /// <summary>
        /// No control points are built for a line, so every index is out of range.
        /// </summary>
        public override void DragControlPoint(int controlPointIndex, Point2D dragStartPoint, Point2D dragEndPoint)
        {
            throw new ArgumentOutOfRangeException("controlPointIndex", "A Line has no control points.");
        }

        #endregion
    }
}
