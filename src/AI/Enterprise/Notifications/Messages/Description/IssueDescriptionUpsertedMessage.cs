/*
 * Broadcast message reporting an issue description together with the agent Id. Through AgentId it
 * satisfies IAgentProducerMessage, so code can read the agent without knowing the concrete type.
 * The two-argument constructor mints a random Id. The three-argument constructor serves both JSON
 * and MessagePack deserialization, restoring AgentId from key 1 and the description from key 2.
 */
using AI.Enterprise.Notifications.Messages.Common;
using Messages.DataContracts.Description.Abstract;
using MessagePack;
using System;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Description
{
    [MessagePackObject]
    public sealed class IssueDescriptionUpsertedMessage : BroadcastMessage, IAgentProducerMessage
    {
        public IssueDescriptionUpsertedMessage(Guid agentId,
            IssueDescriptionBase issueDescription) : this(Guid.NewGuid(), agentId, issueDescription)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public IssueDescriptionUpsertedMessage(Guid id,
            Guid agentId,
            IssueDescriptionBase issueDescription) : base(id)
        {
            AgentId = agentId;
            IssueDescription = issueDescription;
        }

        [Key(1)]
        public Guid AgentId { get; }

        [Key(2)]
        public IssueDescriptionBase IssueDescription { get; }
    }
}
