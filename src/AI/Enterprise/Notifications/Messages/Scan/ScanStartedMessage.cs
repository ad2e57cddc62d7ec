/*
 * Immutable broadcast message identified by agent, project, branch and scan result. Besides the
 * message id it holds only these four ids.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanStartedMessage : BroadcastMessage, IAgentProducerMessage
{
    public ScanStartedMessage(Guid agentId, Guid projectId, Guid branchId, Guid scanResultId)
        : this(Guid.NewGuid(), agentId, projectId, branchId, scanResultId)
    {
    }

    [JsonConstructor]
    [SerializationConstructor]
    public ScanStartedMessage(Guid id, Guid agentId, Guid projectId, Guid branchId, Guid scanResultId) : base(id)
    {
        AgentId = agentId;
        ProjectId = projectId;
        BranchId = branchId;
        ScanResultId = scanResultId;
    }

    [Key(1)]
    public Guid AgentId { get; }

    [Key(2)]
    public Guid ProjectId { get; }

    [Key(3)]
    public Guid BranchId { get; }

    [Key(4)]
    public Guid ScanResultId { get; }
}
