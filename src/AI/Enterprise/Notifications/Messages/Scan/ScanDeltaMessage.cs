/*
 * Immutable broadcast message carrying a ScanStatisticModel for one scan result of a project
 * branch, tagged with the producing agent. The short constructor gives it a new Guid id, and the
 * constructor both serializers use keeps a received id.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;
using AI.Enterprise.Models.ScanResult;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanDeltaMessage : BroadcastMessage, IAgentProducerMessage
{
    public ScanDeltaMessage(Guid agentId, Guid projectId, Guid branchId, Guid scanResultId, ScanStatisticModel statistic)
        : this(Guid.NewGuid(), agentId, projectId, branchId, scanResultId, statistic)
    {
    }

    [JsonConstructor]
    [SerializationConstructor]
    public ScanDeltaMessage(Guid id, Guid agentId, Guid projectId, Guid branchId, Guid scanResultId, ScanStatisticModel statistic) : base(id)
    {
        AgentId = agentId;
        ProjectId = projectId;
        BranchId = branchId;
        ScanResultId = scanResultId;
        Statistic = statistic;
    }

    [Key(1)]
    public Guid AgentId { get; }

    [Key(2)]
    public Guid ProjectId { get; }

    [Key(3)]
    public Guid BranchId { get; }

    [Key(4)]
    public Guid ScanResultId { get; }

    /// <summary>
    /// Stored as passed, without a null check, so serializers and receivers see whatever reference
    /// the sender supplied.
    /// </summary>
    [Key(5)]
    public ScanStatisticModel Statistic { get; }
}
