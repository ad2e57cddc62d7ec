/*
 * Broadcast message carrying an issue description together with an agent Guid exposed through
 * IAgentProducerMessage. The two-argument constructor creates a new message id and delegates to
 * the serialization constructor.
 */
using System;

using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

using Messages.DataContracts.Description.Abstract;

using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Description;

[MessagePackObject]
public sealed class IssueDescriptionUpsertedMessage : BroadcastMessage, IAgentProducerMessage
{
    public IssueDescriptionUpsertedMessage(
        Guid agentId,
        IssueDescriptionBase issueDescription)
        : this(
            Guid.NewGuid(),
            agentId,
            issueDescription)
    {
    }

    /// <summary>
    /// Deserializers call this constructor so the message keeps its id from before serialization.
    /// </summary>
    [JsonConstructor]
    [SerializationConstructor]
    public IssueDescriptionUpsertedMessage(
        Guid id,
        Guid agentId,
        IssueDescriptionBase issueDescription)
        : base(id)
    {
        AgentId = agentId;
        IssueDescription = issueDescription;
    }

    [Key(1)]
    public Guid AgentId { get; }

    [Key(2)]
    public IssueDescriptionBase IssueDescription { get; }
}
