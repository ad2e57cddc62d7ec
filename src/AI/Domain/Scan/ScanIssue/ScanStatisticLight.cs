using System;
using AI.Domain.Initiator;

namespace AI.Domain.Scan.ScanIssue
{
    /// <summary>
    /// The issue counts of one scan by level, with who started it.
    /// </summary>
    public class ScanStatisticLight
    {
        public Guid ScanResultId { get; set; }

        public DateTime ScanDate { get; set; }

        public int High { get; set; }

        public int Medium { get; set; }

        public int Low { get; set; }

        public int Potential { get; set; }

        public InitiatorInfo Initiator { get; set; }
    }
}
