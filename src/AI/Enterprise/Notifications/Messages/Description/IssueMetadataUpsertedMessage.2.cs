/*
 * Broadcast message carrying issue metadata plus an agent Guid exposed through
 * IAgentProducerMessage. New instances get a fresh Guid, and deserialization goes through the
 * three-argument constructor so that the id is kept.
 */
using System;

using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

using Messages.DataContracts.Description.Abstract;

using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Description;

[MessagePackObject]
public sealed class IssueMetadataUpsertedMessage : BroadcastMessage, IAgentProducerMessage
{
    public IssueMetadataUpsertedMessage(
        Guid agentId,
        IssueBaseMetadata issueMetadata)
        : this(
            Guid.NewGuid(),
            agentId,
            issueMetadata)
    {
    }

    [JsonConstructor]
    [SerializationConstructor]
    public IssueMetadataUpsertedMessage(
        Guid id,
        Guid agentId,
        IssueBaseMetadata issueMetadata)
        : base(id)
    {
        AgentId = agentId;
        IssueMetadata = issueMetadata;
    }

    [Key(1)]
    public Guid AgentId { get; }

    /// <summary>
    /// Key 2 holds the metadata under its declared IssueBaseMetadata type.
    /// </summary>
    [Key(2)]
    public IssueBaseMetadata IssueMetadata { get; }
}
