/*
 * Immutable broadcast message naming the project, branch and scan result it concerns. Unlike the
 * scan messages that carry an AgentId, it does not implement IAgentProducerMessage.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanDequeuedMessage : BroadcastMessage
{
    public ScanDequeuedMessage(Guid projectId, Guid branchId, Guid scanResultId)
        : this(Guid.NewGuid(), projectId, branchId, scanResultId)
    {
    }

    [JsonConstructor]
    [SerializationConstructor]
    public ScanDequeuedMessage(Guid id, Guid projectId, Guid branchId, Guid scanResultId) : base(id)
    {
        ProjectId = projectId;
        BranchId = branchId;
        ScanResultId = scanResultId;
    }

    /// <summary>
    /// MessagePack keys start at 1 here and fix each value's position in the serialized array.
    /// Renumbering them breaks exchange with any side that uses different numbers.
    /// </summary>
    [Key(1)]
    public Guid ProjectId { get; }

    [Key(2)]
    public Guid BranchId { get; }

    [Key(3)]
    public Guid ScanResultId { get; }
}
