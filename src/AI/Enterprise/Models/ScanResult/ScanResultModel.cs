using System;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;

namespace AI.Enterprise.Models.ScanResult
{
    /// <summary>
    /// A scan result as the API shows it. <see cref="IsParentNode"/> marks a scan that starts a
    /// chain of scans; <see cref="StatisticDelta"/> and <see cref="HasDependencyGraph"/> are filled
    /// by the service, not mapped from the result.
    /// </summary>
    public class ScanResultModel
    {
        public Guid Id { get; set; }

        public Guid ProjectId { get; set; }

        public Guid BranchId { get; set; }

        public Guid SettingsId { get; set; }

        public DateTime ScanDate { get; set; }

        public ScanProgressModel Progress { get; set; }

        public ScanStatisticModel Statistic { get; set; }

        public ScanStatisticModel StatisticDelta { get; set; }

        public ScanEnvironmentModel ScanEnvironment { get; set; }

        public bool IsRunFromQueue { get; set; }

        public bool IsParentNode { get; set; }

        public bool HasDependencyGraph { get; set; }
    }
}
