using System.Collections.Generic;
using System.Drawing;

namespace AI.Entitys
{
    /// <summary>
    /// One connected defect region, measured in the cell's length units.
    /// </summary>
    public class DeepLearningRegionResultEntity
    {
        public double Area { get; set; }

        /// <summary>
        /// Diameter of the smallest circle around the region.
        /// </summary>
        public double Lenght { get; set; }

        public double GrayMean { get; set; }

        public double Deviation { get; set; }

        /// <summary>
        /// Border points as (row, column).
        /// </summary>
        public List<Point> XldPoints { get; set; }

        public int XCenter { get; set; }

        public int YCenter { get; set; }
    }
}
