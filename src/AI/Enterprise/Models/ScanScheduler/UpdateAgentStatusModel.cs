/*
 * An agent's new status, together with the project and scan result it concerns.
 */
using System;
using AI.Enterprise.Contracts;

namespace AI.Enterprise.Models.ScanScheduler
{
    public class UpdateAgentStatusModel
    {
        public ScanAgentStatusType StatusType { get; set; }

        public Guid ProjectId { get; set; }

        public Guid ScanResultId { get; set; }
    }
}
