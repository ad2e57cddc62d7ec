using System;
using AI.Domain.Scan;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts
{
    /// <summary>
    /// The result of one scan of a branch: its progress, statistic and the environment it ran in.
    /// <see cref="PreviousScanResultId"/> is the scan it continues, null for a first scan.
    /// </summary>
    public class ScanResult
    {
        public Guid Id { get; set; }

        public Guid ProjectId { get; set; }

        public Guid BranchId { get; set; }

        public Guid SettingsId { get; set; }

        public Guid? PreviousScanResultId { get; set; }

        public ScanType ScanType { get; set; }

        public DateTime ScanDate { get; set; }

        public ScanProgress Progress { get; set; }

        public ScanResultStatistic Statistic { get; set; }

        public ScanEnvironment ScanEnvironment { get; set; }

        public bool IsRunFromQueue { get; set; }
    }
}
