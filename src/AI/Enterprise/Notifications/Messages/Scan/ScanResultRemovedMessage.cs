/*
 * Immutable broadcast message for a removed scan result, with the agent, project and branch it
 * belonged to. It also carries a DeleteGroup flag, passed through unchanged from the sender.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanResultRemovedMessage : BroadcastMessage, IAgentProducerMessage
{
    public ScanResultRemovedMessage(Guid agentId, Guid projectId, Guid branchId, Guid scanResultId, bool deleteGroup)
        : this(Guid.NewGuid(), agentId, projectId, branchId, scanResultId, deleteGroup)
    {
    }

    [JsonConstructor]
    [SerializationConstructor]
    public ScanResultRemovedMessage(Guid id, Guid agentId, Guid projectId, Guid branchId, Guid scanResultId, bool deleteGroup) : base(id)
    {
        AgentId = agentId;
        ProjectId = projectId;
        BranchId = branchId;
        ScanResultId = scanResultId;
        DeleteGroup = deleteGroup;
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
    /// A plain flag that only the constructors set. This class attaches no behaviour to it, so its
    /// effect lies entirely with the code that reads it.
    /// </summary>
    [Key(5)]
    public bool DeleteGroup { get; }
}
