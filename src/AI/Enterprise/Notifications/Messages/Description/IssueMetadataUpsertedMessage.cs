/*
 * Broadcast message carrying issue metadata and the agent Id. Its AgentId satisfies
 * IAgentProducerMessage. The two-argument constructor assigns a new random Id. The three-argument
 * constructor is marked for both JSON and MessagePack deserialization and fills AgentId at key 1
 * and IssueMetadata at key 2.
 */
using AI.Enterprise.Notifications.Messages.Common;
using Messages.DataContracts.Description.Abstract;
using MessagePack;
using System;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Description
{
    [MessagePackObject]
    public sealed class IssueMetadataUpsertedMessage : BroadcastMessage, IAgentProducerMessage
    {
        public IssueMetadataUpsertedMessage(Guid agentId, IssueBaseMetadata issueMetadata)
            : this(Guid.NewGuid(), agentId, issueMetadata)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public IssueMetadataUpsertedMessage(Guid id,
            Guid agentId,
            IssueBaseMetadata issueMetadata) : base(id)
        {
            AgentId = agentId;
            IssueMetadata = issueMetadata;
        }

        [Key(1)]
        public Guid AgentId { get; }

        [Key(2)]
        public IssueBaseMetadata IssueMetadata { get; }
    }
}
