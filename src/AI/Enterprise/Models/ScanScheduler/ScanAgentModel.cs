using System;
using AI.Enterprise.Contracts;

namespace AI.Enterprise.Models.ScanScheduler
{
    /// <summary>
    /// A scan agent as the API shows it: its state, operating system and the scan it runs.
    /// </summary>
    public class ScanAgentModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Version { get; set; }

        public ScanAgentStatusType StatusType { get; set; }

        public DateTime RegisteredDateTime { get; set; }

        public DateTime LastActiveDateTime { get; set; }

        public string OperatingSystem { get; set; }

        public Guid? ScanResultId { get; set; }

        public Guid? ProjectId { get; set; }

        public Guid? BranchId { get; set; }

        public string ProjectName { get; set; }

        public string BranchName { get; set; }

        public ScanProgressModel Progress { get; set; }
    }
}
