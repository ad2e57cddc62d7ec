/*
 * Bundles post-processing limits for semantic segmentation: a list of lesion area filters and a
 * maximum lesion count, checked once at construction.
 */
using System;
using System.Collections.Generic;

namespace AI.Common
{
    public class SemanticSegmentationPostProcessParams
    {
        private List<LesionAreaSelectInfo> _lesionAreaRequirements = new List<LesionAreaSelectInfo>();
        public List<LesionAreaSelectInfo> LesionAreaRequirements
        {
            get { return this._lesionAreaRequirements; }
        }
        private int _maxLesionCount;
        public int MaxLesionCount
        {
            get { return this._maxLesionCount; }
        }
        public SemanticSegmentationPostProcessParams(List<LesionAreaSelectInfo> lesionAreaRequirements,
            int maxLesionCount)
        {
            if (maxLesionCount < 0)
            {
                throw new ArgumentOutOfRangeException("maxLesionCount", "maxLesionCount should be "
                    + "no less than 0, but got:" + maxLesionCount.ToString() + ".");
            }
            this._maxLesionCount = maxLesionCount;
            // A null list leaves the empty default in place; a non-null list is kept by reference,
            // so later edits by the caller or through LesionAreaRequirements show up here.
            if (lesionAreaRequirements != null)
            {
                this._lesionAreaRequirements = lesionAreaRequirements;
            }
        }
    }
}
