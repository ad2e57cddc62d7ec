using System.Collections.Generic;

namespace AI.Entitys
{
    /// <summary>
    /// One inspected solar cell: its image, the image drawn for the result, and the results of the
    /// classification and segmentation steps.
    /// </summary>
    public class CellEntity
    {
        public string ID { get; set; }

        /// <summary>
        /// Length units per pixel; zero or less lets the inspector use its own.
        /// </summary>
        public double Scale { get; set; }

        public ImageEntity Image { get; set; } = new ImageEntity();

        public ImageEntity ResultImage { get; set; } = new ImageEntity();

        /// <summary>
        /// Name of the class the cell was judged to be.
        /// </summary>
        public string CLSResultValue { get; set; }

        public List<DeepLearningCLSResultEntity> DeepLearningCLSResult { get; set; } = new List<DeepLearningCLSResultEntity>();

        public List<DeepLearningResultEntity> DeepLearningSEGResult { get; set; } = new List<DeepLearningResultEntity>();

        /// <summary>
        /// Label of the segmentation defect that decided the cell, if any.
        /// </summary>
        public string TypeLabel { get; set; }

        /// <summary>
        /// Quality grade: the Value of one of the configured grades (CellConfigs.Qualitys).
        /// </summary>
        public int? Level { get; set; }

        /// <summary>
        /// Size of the deciding defect, in the cell's length units.
        /// </summary>
        public double Size { get; set; }

        /// <summary>
        /// No cell was in the image.
        /// </summary>
        public bool IsNull { get; set; }

        /// <summary>
        /// The cell could not be inspected.
        /// </summary>
        public bool IsException { get; set; }
    }
}
