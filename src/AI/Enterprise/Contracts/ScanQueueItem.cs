using System;
using System.Collections.Generic;
using AI.Enterprise.Contracts.Entities;
using AI.Enterprise.Contracts.ScanScheduler;
using MessagePack;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Contracts
{
    public class ScanQueueItem : Entity
    {
        [Key("id")]
        public long Id { get; set; }
        
        /// <summary>
        /// Current scan status.
        /// </summary>
        [Key("statusType")]
        public ScanStatusType StatusType { get; set; }

        /// <summary>
        /// Type of scan (incremental/entire project scan etc.).
        /// </summary>
        [Key("scanType")]
        public ScanType ScanType { get; set; }

        /// <summary>
        /// Scan agent ID.
        /// </summary>
        [Key("agentId")]
        public Guid? AgentId { get; set; }

        /// <summary>
        /// Scan result ID.
        /// </summary>
        [Key("scanResultId")]
        public Guid ScanResultId { get; set; }
        /// <summary>
        /// Scan queue item project ID.
        /// </summary>
        [Key("projectId")]
        public Guid ProjectId { get; set; }

        /// <summary>
        /// Scan queue item add datetime.
        /// </summary>
        [Key("queuingDateTime")]
        public DateTime QueuingDateTime { get; set; }

        /// <summary>
        /// Scan queue item finish datetime.
        /// </summary>
        [Key("lastActiveDateTime")]
        public DateTime? FinishedDateTime { get; set; }

        /// <summary>
        /// Starter login.
        /// </summary>
        [Key("initiator")]
        public string Initiator { get; set; }

        /// <summary>
        /// Project name.
        /// </summary>
        [Key("projectName")]
        public string ProjectName { get; set; }
        
        /// <summary>
        /// Free-form string parameters passed along with the queued scan.
        /// </summary>
        [Key("additionalParameters")]
        public IDictionary<string, string> AdditionalParameters { get; set; }

        /// <summary>
        /// Create a copy of model.
        /// </summary>
        public ScanQueueItem Clone()
        {
            // Shallow copy: AdditionalParameters is the same dictionary instance, so changing it
            // through the copy also changes the source item.
            return new ScanQueueItem
            {
                StatusType = StatusType,
                ScanType = ScanType,
                AgentId = AgentId,
                FinishedDateTime = FinishedDateTime,
                Id = Id,
                Initiator = Initiator,
                ProjectName = ProjectName,
                ProjectId = ProjectId,
                QueuingDateTime = QueuingDateTime,
                ScanResultId = ScanResultId,
                AdditionalParameters = AdditionalParameters
            };
        }
    }
}
