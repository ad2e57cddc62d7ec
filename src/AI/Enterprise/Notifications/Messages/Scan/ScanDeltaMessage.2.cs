/*
 * Broadcast message from an agent carrying a ScanStatisticModel for one scan result of a project.
 */
using System;
using AI.Enterprise.Models.ScanResult;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanDeltaMessage : BroadcastMessage, IAgentProducerMessage
{
    /// <summary>
    /// Assigns a new random id, then delegates, so every field is assigned in one place.
    /// </summary>
    public ScanDeltaMessage(Guid agentId, Guid projectId, Guid scanResultId, ScanStatisticModel statistic)
        : this(Guid.NewGuid(), agentId, projectId, scanResultId, statistic)
    {
    }

    [JsonConstructor, SerializationConstructor]
    public ScanDeltaMessage(Guid id, Guid agentId, Guid projectId, Guid scanResultId,
        ScanStatisticModel statistic) : base(id)
    {
        AgentId = agentId;
        ProjectId = projectId;
        ScanResultId = scanResultId;
        Statistic = statistic;
    }

    /// <summary>
    /// Keys 1 to 4 fix the MessagePack layout. Reordering or renumbering them changes the wire
    /// format.
    /// </summary>
    [Key(1)]
    public Guid AgentId { get; }

    [Key(2)]
    public Guid ProjectId { get; }

    [Key(3)]
    public Guid ScanResultId { get; }

    [Key(4)]
    public ScanStatisticModel Statistic { get; }
}
