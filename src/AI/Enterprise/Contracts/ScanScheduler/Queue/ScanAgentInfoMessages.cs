/*
 * Three broadcast messages announce that a scan agent was registered, was deleted, or changed
 * status. The status change also carries the status type, the progress and a project name. Each
 * class has a short constructor for senders, which passes a fresh Guid.NewGuid() id to the
 * BroadcastMessage base. Each also has a full constructor that MessagePack and Json.NET use on
 * receipt, so the sender's id is kept. Each class numbers its own MessagePack keys from 1 upward,
 * so existing keys must keep their numbers.
 */
using AI.Domain.Scan;
using System;
using MessagePack;
using Messages.DataContracts;
using AI.Enterprise.Notifications.Messages.Common;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.ScanScheduler.Queue
{
    [MessagePackObject]
    public sealed class ScanAgentDeletedMessage : BroadcastMessage
    {
        [Key(1)]
        public Guid ScanAgentId { get; }

        /// <summary>
        /// Use this when raising the event; every call gives the message a new id.
        /// </summary>
        public ScanAgentDeletedMessage(Guid scanAgentId) : this(Guid.NewGuid(), scanAgentId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public ScanAgentDeletedMessage(Guid id, Guid scanAgentId) : base(id)
        {
            ScanAgentId = scanAgentId;
        }
    }

    [MessagePackObject]
    public sealed class ScanAgentRegisteredMessage : BroadcastMessage
    {
        [Key(1)]
        public Guid ScanAgentId { get; }

        /// <summary>
        /// Use this when raising the event; every call gives the message a new id.
        /// </summary>
        public ScanAgentRegisteredMessage(Guid scanAgentId) : this(Guid.NewGuid(), scanAgentId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public ScanAgentRegisteredMessage(Guid id, Guid scanAgentId) : base(id)
        {
            ScanAgentId = scanAgentId;
        }
    }

    [MessagePackObject]
    public sealed class ScanAgentStatusChangedMessage : BroadcastMessage
    {
        [Key(1)]
        public Guid ScanAgentId { get; }

        [Key(2)]
        public ScanAgentStatusType StatusType { get; }

        /// <summary>
        /// Progress may be null, in which case the message carries a status without progress.
        /// </summary>
        [Key(3)]
        public ScanProgress? Progress { get; }

        [Key(4)]
        public string ProjectName { get; }

        /// <summary>
        /// Use this when raising a status change; every call gives the message a new id, and
        /// progress may be passed as null.
        /// </summary>
        public ScanAgentStatusChangedMessage(Guid scanAgentId, ScanAgentStatusType statusType, ScanProgress? progress, string projectName) :
            this(Guid.NewGuid(), scanAgentId, statusType, progress, projectName)
        {
        }

        /// <summary>
        /// Receivers rebuild the message here from keys 1 to 4 and the sender's id. The parameter
        /// names match the properties, so Json.NET binds them directly.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ScanAgentStatusChangedMessage(Guid id, Guid scanAgentId, ScanAgentStatusType statusType, ScanProgress? progress, string projectName) : base(id)
        {
            ScanAgentId = scanAgentId;
            StatusType = statusType;
            Progress = progress;
            ProjectName = projectName;
        }
    }
}
