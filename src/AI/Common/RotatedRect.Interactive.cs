using AI.Common.Tools;
using System;

namespace AI.Common
{
    public partial class RotatedRect
    {
        #region Interactive with 2D image

        public override void DragWholeGeometry(Point2D dragStartPoint, Point2D dragEndPoint)
        {
            Center = new Point2D(_center.X + dragEndPoint.X - dragStartPoint.X,
                _center.Y + dragEndPoint.Y - dragStartPoint.Y);
        }

        /// <summary>
        /// Follows the handle order built in OnValueChange. A size handle carries its edges with
        /// the pointer while the opposite edges stay; the drag is measured along the rectangle's
        /// own axes, and a size dragged past the opposite edge becomes 0. The rotate handle turns
        /// the rectangle by the angle the pointer sweeps around the center.
        /// </summary>
        public override void DragControlPoint(int controlPointIndex, Point2D dragStartPoint, Point2D dragEndPoint)
        {
            GeometryControlPoint controlPoint = _controlPoints[controlPointIndex];
            switch (controlPoint.Type)
            {
                case EnumGeometryControlPointType.PositionControl:
                    DragWholeGeometry(dragStartPoint, dragEndPoint);
                    break;
                case EnumGeometryControlPointType.RotateControl:
                    {
                        // Y grows downward, so it is negated to measure angles the way _angle is.
                        double startAngle = MathHelper.FastAtan2(_center.Y - dragStartPoint.Y, dragStartPoint.X - _center.X);
                        double endAngle = MathHelper.FastAtan2(_center.Y - dragEndPoint.Y, dragEndPoint.X - _center.X);
                        Angle = (float)((_angle + endAngle - startAngle + 360) % 360);
                        break;
                    }
                case EnumGeometryControlPointType.SizeControl:
                    {
                        double rad = MathHelper.DegreeToRadian(_angle);
                        double cos = Math.Cos(rad);
                        double sin = Math.Sin(rad);
                        int xInc = dragEndPoint.X - dragStartPoint.X;
                        int yInc = dragEndPoint.Y - dragStartPoint.Y;
                        // The drag along the width axis (u) and along the height axis, downward (v).
                        double du = xInc * cos - yInc * sin;
                        double dv = xInc * sin + yInc * cos;
                        double left = -0.5 * _width;
                        double right = 0.5 * _width;
                        double top = -0.5 * _height;
                        double bottom = 0.5 * _height;
                        if (controlPointIndex == 1 || controlPointIndex == 5 || controlPointIndex == 8)
                        {
                            right += du;
                        }
                        if (controlPointIndex == 3 || controlPointIndex == 6 || controlPointIndex == 7)
                        {
                            left += du;
                        }
                        if (controlPointIndex == 2 || controlPointIndex == 5 || controlPointIndex == 6)
                        {
                            top += dv;
                        }
                        if (controlPointIndex == 4 || controlPointIndex == 7 || controlPointIndex == 8)
                        {
                            bottom += dv;
                        }
                        double cu = 0.5 * (left + right);
                        double cv = 0.5 * (top + bottom);
                        _center = new Point2D(_center.X + (int)Math.Round(cu * cos + cv * sin),
                            _center.Y + (int)Math.Round(cv * cos - cu * sin));
                        _width = (float)Math.Max(0, right - left);
                        _height = (float)Math.Max(0, bottom - top);
                        OnValueChange();
                        break;
                    }
            }
        }

        #endregion
    }
}
