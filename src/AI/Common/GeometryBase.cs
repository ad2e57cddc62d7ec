/*
 * Shared base for the editable shapes: it holds the contour, bounding box and control points that
 * each subclass fills in, and it answers hit tests against them. OnContour checks a point against
 * every contour point, and OnControlPoint checks it against every control point, using a tolerance
 * chosen by control point type. Inside testing and dragging are left to the subclasses.
 */
using System;
using System.Collections.Generic;

namespace AI.Common
{
    public abstract class GeometryBase : IEditableGeometry
    {
        /// <summary>
        /// The fields start as an empty contour, RotatedRect.Empty and no control points, so hit
        /// tests on a shape that leaves them unset find nothing.
        /// </summary>
        protected ContourPoints _contour = new ContourPoints();
        protected RotatedRect _boundingBox = RotatedRect.Empty;
        protected GeometryControlPoint[] _controlPoints = Array.Empty<GeometryControlPoint>();

        public ContourPoints Contour
        {
            get { return _contour; }
        }

        public RotatedRect BoundingBox
        {
            get { return _boundingBox; }
        }

        public GeometryControlPoint[] ControlPoints
        {
            get { return _controlPoints; }
        }

        public virtual bool OnContour(Point2D point, float distanceTolerance = 5.0f)
        {
            if (_contour == null)
            {
                return false;
            }
            Point2D[] contours = _contour.Points;
            if (contours == null || contours.Length == 0)
            {
                return false;
            }
            int cnt = contours.Length;
            // A linear scan with a strict comparison: with the default tolerance of 5, a contour
            // point exactly 5 away does not count.
            for (int i = 0; i < cnt; i++)
            {
                if (Point2D.Distance(contours[i], point) < distanceTolerance)
                {
                    return true;
                }
            }
            return false;
        }

        public virtual int[] OnControlPoint(Point2D point, Dictionary<EnumGeometryControlPointType, float> distanceTolerances = null)
        {
            if (_controlPoints == null || _controlPoints.Length == 0)
            {
                return Array.Empty<int>();
            }
            var dists = new Dictionary<EnumGeometryControlPointType, float>();
            // Every enum value gets an entry, so the lookup below cannot miss. A type absent from
            // distanceTolerances, or every type when it is null, gets 0, and because the test is a
            // strict less-than, such a type matches only a distance below zero.
            foreach (EnumGeometryControlPointType cpType in Enum.GetValues(typeof(EnumGeometryControlPointType)))
            {
                if (distanceTolerances != null && distanceTolerances.ContainsKey(cpType))
                {
                    dists.Add(cpType, distanceTolerances[cpType]);
                }
                else
                {
                    dists.Add(cpType, 0.0f);
                }
            }
            var res = new List<int>();
            int cnt = _controlPoints.Length;
            for (int i = 0; i < cnt; i++)
            {
                GeometryControlPoint cp = _controlPoints[i];
                float dist = Point2D.Distance(point, cp.Position);
                float tolerance = dists[cp.Type];
                // Every index within tolerance is returned, in ascending order, not just the
                // nearest one.
                if (dist < tolerance)
                {
                    res.Add(i);
                }
            }
            return res.ToArray();
        }

        public abstract bool InShape(Point2D point, float distanceTolerance = 0.0f);

        public abstract void DragWholeGeometry(Point2D dragStartPoint, Point2D dragEndPoint);

        public abstract void DragControlPoint(int controlPointIndex, Point2D dragStartPoint, Point2D dragEndPoint);
    }
}
