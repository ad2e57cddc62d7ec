using System.Collections.Generic;

namespace AI.Entitys
{
    /// <summary>
    /// One class the classification model knows, with its confidence for the current cell.
    /// </summary>
    public class DeepLearningCLSResultEntity
    {
        public string DefectName { get; set; }

        public double Confidence { get; set; }

        /// <summary>
        /// Segmentation defects shown with this class; their regions are copied in by name.
        /// </summary>
        public List<DeepLearningResultEntity> SEGResult { get; set; } = new List<DeepLearningResultEntity>();
    }
}
