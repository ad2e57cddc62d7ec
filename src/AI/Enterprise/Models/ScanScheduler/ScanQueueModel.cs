using System;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Contracts.ScanScheduler;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Models.ScanScheduler
{
    /// <summary>
    /// A queued scan as the API shows it; who started it and the agent, project and branch names
    /// are filled by the service.
    /// </summary>
    public class ScanQueueModel
    {
        public long Id { get; set; }

        public ScanStatusType StatusType { get; set; }

        public ScanType ScanType { get; set; }

        public Guid ScanResultId { get; set; }

        public Guid BranchId { get; set; }

        public Guid? AgentId { get; set; }

        public DateTime QueuingDateTime { get; set; }

        public DateTime? FinishedDateTime { get; set; }

        public InitiatorModel Initiator { get; set; }

        public string AgentName { get; set; }

        public Guid ProjectId { get; set; }

        public string ProjectName { get; set; }

        public string BranchName { get; set; }
    }
}
