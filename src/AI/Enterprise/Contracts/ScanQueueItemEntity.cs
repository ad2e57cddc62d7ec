/*
 * Stored entry in the scan queue: status, scan type, the project and scan result it runs for, an
 * optional assigned agent, who queued it, queue and finish times, and extra string parameters.
 * ProjectName is transient, as its comment says. Clone gives a separate instance whose scalar
 * fields can change without touching the original.
 */
using AI.Enterprise.Contracts.Entities;
using AI.Enterprise.Contracts.ScanScheduler;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using System;
using System.Collections.Generic;

namespace AI.Enterprise.Contracts
{
    public class ScanQueueItemEntity : Entity
    {
        #region Properties
        public long Id { get; set; }

        public ScanStatusType StatusType { get; set; }

        public ScanType ScanType { get; set; }

        public Guid? AgentId { get; set; }

        public Guid ScanResultId { get; set; }

        public Guid ProjectId { get; set; }

        public DateTime QueuingDateTime { get; set; }

        public DateTime? FinishedDateTime { get; set; }

        public Guid? UserId { get; set; }

        public Guid? AccessTokenId { get; set; }

        /// <summary>
        /// Transient property that stores project name
        /// </summary>
        public string ProjectName { get; set; }

        public IReadOnlyDictionary<string, string> AdditionalParameters { get; set; }
        #endregion Properties

        #region Public methods
        /// <summary>
        /// Copies every property one by one; AdditionalParameters is copied as a reference, so both
        /// instances share the same dictionary.
        /// </summary>
        public ScanQueueItemEntity Clone()
        {
            return new ScanQueueItemEntity
            {
                StatusType = StatusType,
                ScanType = ScanType,
                AgentId = AgentId,
                FinishedDateTime = FinishedDateTime,
                Id = Id,
                UserId = UserId,
                AccessTokenId = AccessTokenId,
                ProjectName = ProjectName,
                ProjectId = ProjectId,
                QueuingDateTime = QueuingDateTime,
                ScanResultId = ScanResultId,
                AdditionalParameters = AdditionalParameters
            };
        }
        #endregion Public methods
    }
}
