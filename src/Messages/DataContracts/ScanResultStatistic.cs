using System;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts
{
    /// <summary>
    /// The counts of a scan: issues by level, files and URLs, and how long it ran.
    /// </summary>
    public class ScanResultStatistic
    {
        public int HighLevelVulnerabilityCount { get; set; }

        public int MediumLevelVulnerabilityCount { get; set; }

        public int LowLevelVulnerabilityCount { get; set; }

        public int PotentialVulnerabilityCount { get; set; }

        public int TotalVulnerabilityCount { get; set; }

        public int TotalFileCount { get; set; }

        public int ScannedFileCount { get; set; }

        public int TotalUrlCount { get; set; }

        public int ScannedUrlCount { get; set; }

        public TimeSpan ScanDuration { get; set; }

        public PolicyState? PolicyState { get; set; }
    }
}
