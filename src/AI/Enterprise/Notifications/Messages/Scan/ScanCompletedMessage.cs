/*
 * Immutable broadcast message for a finished scan result on a project branch, with the agent that
 * ran it and the Stage it reached. The short constructor stamps a new message id, and the
 * id-taking one rebuilds a received message.
 */
using AI.Domain.Scan.Enums;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanCompletedMessage : BroadcastMessage, IAgentProducerMessage
{
    public ScanCompletedMessage(Guid agentId, Guid projectId, Guid branchId, Guid scanResultId, Stage stage)
        : this(Guid.NewGuid(), agentId, projectId, branchId, scanResultId, stage)
    {
    }

    [JsonConstructor]
    [SerializationConstructor]
    public ScanCompletedMessage(Guid id, Guid agentId, Guid projectId, Guid branchId, Guid scanResultId, Stage stage) : base(id)
    {
        AgentId = agentId;
        ProjectId = projectId;
        BranchId = branchId;
        ScanResultId = scanResultId;
        Stage = stage;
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
    /// StringEnumConverter makes JSON carry the Stage member name instead of its number, so
    /// renaming a Stage member changes the JSON. MessagePack ignores this attribute.
    /// </summary>
    [Key(5)]
    [JsonConverter(typeof(StringEnumConverter))]
    public Stage Stage { get; }
}
