// ignore warnings regarding member hiding

#pragma warning disable 108
#pragma warning disable 114

using System;

namespace AI.Common
{
    /// <summary>
    /// A multi-hole contour is composed of one outer contour and multiple inner contours.
    /// </summary>
    public class MultiHoleContour : ContourBase
    {
        private ContourPoints _outerContour;
        private ContourPoints[] _innerContours;

        #region Properties

        /// <summary>
        /// Gets the outer contour of the target.
        /// </summary>
        public ContourPoints OuterContour
        {
            get { return _outerContour; }
            set { _outerContour = value; }
        }

        /// <summary>
        /// Gets the inner contours of the target.
        /// </summary>
        public ContourPoints[] InnerContours
        {
            get { return _innerContours; }
            set { _innerContours = value; }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// The constructor function for case of one outer contour and multiple inner contours.
        /// </summary>
        /// <param name="outContour">The outer(or external) contour.</param>
        /// <param name="innerContours">The inner(or child) contours.</param>
        /// <exception cref="ArgumentException"></exception>
        public MultiHoleContour(ContourPoints outContour, ContourPoints[] innerContours)
        {
            _outerContour = outContour;
            _innerContours = innerContours;

            // add contours and hierarchies
            AddContour(_outerContour, -1);
            if (_innerContours != null)
            {
                foreach (var contour in _innerContours)
                {
                    // Each hole becomes a child of contour 0 and is appended to the end of the
                    // sibling chain in array order.
                    AddContour(contour, 0);
                }
            }

            _externalContourIndexes = new int[1];
            _externalContourIndexes[0] = 0;
            _outerContourIndexes = new int[1];
            _outerContourIndexes[0] = 0;
            if (innerContours != null)
            {
                _innerContourIndexes = new int[innerContours.Length];
                for (int i = 0; i < innerContours.Length; i++)
                {
                    // Hole i was added as the (i+1)-th contour, right after the outer contour at
                    // 0. For example, 3 holes give {1,2,3}.
                    _innerContourIndexes[i] = i + 1;
                }
            }

            _boundingBox = GetBoundingBox();
        }
        #endregion
    }
}
