/*
 * Immutable broadcast message carrying only a scan agent id. It has the same shape and MessagePack
 * key as ScanAgentDeletedMessage, so the two differ only in class and notification key.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.ScanScheduler;

[MessagePackObject]
public sealed class ScanAgentRegisteredMessage : BroadcastMessage
{
    public ScanAgentRegisteredMessage(Guid scanAgentId)
        : this(Guid.NewGuid(), scanAgentId)
    {
    }

    [JsonConstructor]
    [SerializationConstructor]
    public ScanAgentRegisteredMessage(Guid id, Guid scanAgentId) : base(id)
    {
        ScanAgentId = scanAgentId;
    }

    [Key(1)]
    public Guid ScanAgentId { get; }
}
