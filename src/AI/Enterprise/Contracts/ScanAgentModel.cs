/*
 * Outward view of a scan agent with the same fields as its stored record plus the project name and
 * an optional scan progress value; ScanAgentWithProjectEntity carries the same two extra members.
 */
using AI.Domain.Scan;
using Messages.DataContracts;
using System;

namespace AI.Enterprise.Contracts
{
    public class ScanAgentModel
    {
        #region Properties
        public Guid Id { get; set; }

        public ScanAgentStatusType StatusType { get; set; }

        public string AgentName { get; set; }

        public DateTime RegisteredDateTime { get; set; }

        public DateTime LastActiveDateTime { get; set; }

        public Guid? ScanResultId { get; set; }

        public Guid? ProjectId { get; set; }

        public string ProjectName { get; set; }

        /// <summary>
        /// Can be null in many cases
        /// </summary>
        public ScanProgress? Progress { get; set; }
        #endregion Properties
    }
}
