/*
 * Issue counts of one scan by level, with the scan's date and who started it.
 */
using System;
using AI.Enterprise.Models.Initiator;

namespace AI.Enterprise.Models.ScanResult
{
    public class ScanStatisticLightModel
    {
        public Guid ScanResultId { get; set; }

        public DateTime ScanDate { get; set; }

        public int High { get; set; }

        public int Medium { get; set; }

        public int Low { get; set; }

        /// <summary>
        /// Potential issues get their own count, apart from high, medium and low.
        /// </summary>
        public int Potential { get; set; }

        public InitiatorInfoModel Initiator { get; set; }
    }
}
