// ignore warnings regarding member hiding

#pragma warning disable 108
#pragma warning disable 114

using System;

namespace AI.Common
{
    /// <summary>
    /// An annular contour is composed of two concentric contours.
    /// </summary>
    public class AnnularContour : ContourBase
    {
        #region Data members
        private ContourPoints _outerContour;
        private ContourPoints _innerContour;
        #endregion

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
        /// Gets the inner contour of the target.
        /// </summary>
        public ContourPoints InnerContour
        {
            get { return _innerContour; }
            set { _innerContour = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor function for case of one outer contour and one inner contour.
        /// </summary>
        /// <param name="outerContour">The outer(or external) contour.</param>
        /// <param name="innerContour">The inner(or child) contour.</param>
        /// <exception cref="ArgumentException"></exception>
        public AnnularContour(ContourPoints outerContour, ContourPoints innerContour)
        {
            _outerContour = outerContour;
            AddContour(_outerContour, -1);
            _innerContour = innerContour;
            AddContour(_innerContour, 0);

            // Fixed indexes follow the add order: 0 is the outer contour and 1 is the inner
            // contour. InnerContoursIndexes stays {1}.
            _externalContourIndexes = new int[1];
            _externalContourIndexes[0] = 0;
            _outerContourIndexes = new int[1];
            _outerContourIndexes[0] = 0;
            _innerContourIndexes = new int[1];
            _innerContourIndexes[0] = 1;

            // Computed once. Since the inner contour is inside the outer one, the result normally
            // equals the outer box, but both contours are included.
            _boundingBox = GetBoundingBox();
        } 

        #endregion
    }
}
