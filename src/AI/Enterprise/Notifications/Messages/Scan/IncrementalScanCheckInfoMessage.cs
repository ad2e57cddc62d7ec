/*
 * Immutable broadcast message carrying agent, project and branch ids, the current and previous
 * scan result ids, and an IsCheckSuccess flag. It is built either with a fresh message id or, on
 * deserialization, through the constructor that takes the id.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class IncrementalScanCheckInfoMessage : BroadcastMessage, IAgentProducerMessage
{
    public IncrementalScanCheckInfoMessage(Guid agentId, Guid projectId, Guid branchId, Guid scanResultId, Guid previousScanResultId, bool isCheckSuccess)
        : this(Guid.NewGuid(), agentId, projectId, branchId, scanResultId, previousScanResultId, isCheckSuccess)
    {
    }

    /// <summary>
    /// Newtonsoft.Json and MessagePack both rebuild the message through this constructor. JSON
    /// binds parameters to properties by name, so renaming a parameter away from its property
    /// leaves that value at its default.
    /// </summary>
    [JsonConstructor]
    [SerializationConstructor]
    public IncrementalScanCheckInfoMessage(Guid id, Guid agentId, Guid projectId, Guid branchId, Guid scanResultId, Guid previousScanResultId, bool isCheckSuccess) : base(id)
    {
        AgentId = agentId;
        ProjectId = projectId;
        BranchId = branchId;
        ScanResultId = scanResultId;
        PreviousScanResultId = previousScanResultId;
        IsCheckSuccess = isCheckSuccess;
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
    public Guid PreviousScanResultId { get; }

    [Key(6)]
    public bool IsCheckSuccess { get; }
}
