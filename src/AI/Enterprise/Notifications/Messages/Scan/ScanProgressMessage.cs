/*
 * Immutable broadcast message reporting a scan's progress together with its statistics, identified
 * by agent, project, branch and scan result. ScanProgressModel and ScanStatisticModel are stored
 * by reference exactly as passed, with no null checks.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;
using AI.Enterprise.Models.ScanResult;
using AI.Enterprise.Contracts;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanProgressMessage : BroadcastMessage, IAgentProducerMessage
{
    public ScanProgressMessage(Guid agentId, Guid projectId, Guid branchId, Guid scanResultId, ScanProgressModel progress, ScanStatisticModel statistic)
        : this(Guid.NewGuid(), agentId, projectId, branchId, scanResultId, progress, statistic)
    {
    }

    [JsonConstructor]
    [SerializationConstructor]
    public ScanProgressMessage(Guid id, Guid agentId, Guid projectId, Guid branchId, Guid scanResultId, ScanProgressModel progress, ScanStatisticModel statistic) : base(id)
    {
        AgentId = agentId;
        ProjectId = projectId;
        BranchId = branchId;
        ScanResultId = scanResultId;
        Progress = progress;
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

    [Key(5)]
    public ScanProgressModel Progress { get; }

    [Key(6)]
    public ScanStatisticModel Statistic { get; }
}
