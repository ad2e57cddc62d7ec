/*
 * Broadcast message from an agent reporting both the progress and the running statistics of one
 * scan result, as a ScanProgressModel and a ScanStatisticModel.
 */
using System;
using AI.Enterprise.Models.ScanResult;
using AI.Enterprise.Models.ScanScheduler;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanProgressMessage : BroadcastMessage, IAgentProducerMessage
{
    public ScanProgressMessage(Guid agentId, Guid projectId, Guid scanResultId, ScanProgressModel progress, ScanStatisticModel statistic)
        : this(Guid.NewGuid(), agentId, projectId, scanResultId, progress, statistic)
    {
    }

    /// <summary>
    /// After the id, the parameter order follows MessagePack keys 1 to 5. Json.NET matches
    /// parameters by name, so the parameter names must keep matching the property names.
    /// </summary>
    [JsonConstructor, SerializationConstructor]
    public ScanProgressMessage(Guid id, Guid agentId, Guid projectId, Guid scanResultId, ScanProgressModel progress, ScanStatisticModel statistic) : base(id)
    {
        AgentId = agentId;
        ProjectId = projectId;
        ScanResultId = scanResultId;
        Progress = progress;
        Statistic = statistic;
    }

    [Key(1)]
    public Guid AgentId { get; }

    [Key(2)]
    public Guid ProjectId { get; }

    [Key(3)]
    public Guid ScanResultId { get; }

    /// <summary>
    /// The same ScanProgressModel type that ScanAgentStatusChangedMessage carries.
    /// </summary>
    [Key(4)]
    public ScanProgressModel Progress { get; }
    
    [Key(5)]
    public ScanStatisticModel Statistic { get; }
}
