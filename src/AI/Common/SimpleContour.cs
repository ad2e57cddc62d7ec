// ignore warnings regarding member hiding

#pragma warning disable 108
#pragma warning disable 114

using System;

namespace AI.Common
{
    /// <summary>
    /// A simple contour just has one outer (or external) contour and no inner contours.
    /// </summary>
    public class SimpleContour : ContourBase
    {
        #region Data members
        private ContourPoints _outerContour;
        #endregion

        #region Properties

        public ContourPoints OuterContour
        {
            get { return _outerContour; }
            set { _outerContour = value; }
        } 
        #endregion

        #region Constructors

        /// <summary>
        /// The contruct function for case of no inner(or child) contour.
        /// </summary>
        /// <param name="outerContour">The outer(or external) contour.</param>
        /// <exception cref="ArgumentException"></exception>
        public SimpleContour(ContourPoints outerContour)
        {
            _outerContour = outerContour;
            AddContour(_outerContour, -1);

            _externalContourIndexes = new int[1];
            _externalContourIndexes[0] = 0;
            _outerContourIndexes = new int[1];
            _outerContourIndexes[0] = 0;

            // Computed once at construction. Later changes to OuterContour or Contours do not
            // update BoundingBox.
            _boundingBox = GetBoundingBox();
        }
        #endregion
    }
}
