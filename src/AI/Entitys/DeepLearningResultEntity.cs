using System.Collections.Generic;
using System.Linq;

namespace AI.Entitys
{
    /// <summary>
    /// One segmentation defect and the regions found for it.
    /// </summary>
    public class DeepLearningResultEntity
    {
        /// <summary>
        /// The defect's label value in the segmentation image, which is also its 1-based object
        /// index among the detected regions.
        /// </summary>
        public int GrayValue { get; set; }

        public string DefectName { get; set; }

        public List<DeepLearningRegionResultEntity> RegionsResult { get; set; }

        /// <summary>
        /// A copy of the region list whose entries are copies too.
        /// </summary>
        public List<DeepLearningRegionResultEntity> CloneRegionResult()
        {
            return RegionsResult?.Select(r => new DeepLearningRegionResultEntity
            {
                Area = r.Area,
                Lenght = r.Lenght,
                GrayMean = r.GrayMean,
                Deviation = r.Deviation,
                XldPoints = r.XldPoints?.ToList(),
                XCenter = r.XCenter,
                YCenter = r.YCenter,
            }).ToList();
        }
    }
}
