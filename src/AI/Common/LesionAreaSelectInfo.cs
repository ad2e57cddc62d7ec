/*
 * Holds one lesion area filter: a threshold type plus a minimum and a maximum area, each either
 * non-negative or -1 for no limit. The constructor rejects bad bounds, and the values are
 * read-only afterward.
 */
using System;

namespace AI.Common
{
    public class LesionAreaSelectInfo
    {
        private EnumLesionAreaThresholdType _lesionAreaThresholdType;
        public EnumLesionAreaThresholdType LesionAreaThresholdType
        {
            get { return this._lesionAreaThresholdType; }
        }
        private float _lesionMinArea;
        public float LesionMinArea
        {
            get { return this._lesionMinArea; }
        }
        private float _lesionMaxArea;
        public float LesionMaxArea
        {
            get { return this._lesionMaxArea; }
        }
        public LesionAreaSelectInfo(EnumLesionAreaThresholdType lesionAreaThresholdType, float lesionMinArea,
            float lesionMaxArea)
        {
            // The -1 check is needed because -1 is below 0 yet allowed; -0.5 throws, while -1 and
            // 0 pass.
            if(lesionMinArea != -1 && lesionMinArea < 0)
            {
                throw new ArgumentOutOfRangeException("lesionMinArea", "lesionMinArea should be no less than 0 "
                    + "other than -1( -1 means we do not limit the minimum area of one lesion ), "
                    + "but got: " + lesionMinArea.ToString() + ".");
            }
            if (lesionMaxArea != -1 && lesionMaxArea < 0)
            {
                throw new ArgumentOutOfRangeException("lesionMaxArea", "lesionMaxArea should be no less than 0 "
                    + "other than -1( -1 means we do not limit the maximum area of one lesion ), "
                    + "but got: " + lesionMaxArea.ToString() + ".");
            }
            // A -1 maximum skips this ordering check, and a -1 minimum passes it for any maximum;
            // min -1 with max 10 is kept, while min 20 with max 10 throws.
            if (lesionMaxArea != -1 && lesionMaxArea < lesionMinArea)
            {
                throw new ArgumentOutOfRangeException("lesionMaxArea", "lesionMaxArea should be no less "
                    + "than lesionMinArea, "
                    + "but got: lesionMinArea(" + lesionMinArea.ToString() + "),"
                    + "lesionMaxArea(" + lesionMaxArea.ToString() + ").");
            }
            // The threshold type is stored without any check.
            this._lesionAreaThresholdType = lesionAreaThresholdType;
            this._lesionMinArea = lesionMinArea;
            this._lesionMaxArea = lesionMaxArea;
        }
    }
}
