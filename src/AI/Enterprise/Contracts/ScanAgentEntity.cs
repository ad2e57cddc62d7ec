/*
 * Stored record of a scan agent: status, name, registration and last-activity times, plus nullable
 * links to a scan result and a project.
 */
using AI.Enterprise.Contracts.Entities;
using System;

namespace AI.Enterprise.Contracts
{
    public class ScanAgentEntity : Entity
    {
        #region Properties
        public Guid Id { get; set; }

        public ScanAgentStatusType StatusType { get; set; }

        public string AgentName { get; set; }

        public DateTime RegisteredDateTime { get; set; }

        public DateTime LastActiveDateTime { get; set; }

        public Guid? ScanResultId { get; set; }

        public Guid? ProjectId { get; set; }
        #endregion Properties
    }
}
