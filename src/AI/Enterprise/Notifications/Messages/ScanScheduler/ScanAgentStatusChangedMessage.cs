/*
 * Immutable broadcast message giving a scan agent's status and progress, plus a project and a
 * branch, each as both id and name. The ids are nullable and the names are unchecked, so any of
 * these four may be absent. The class names an agent but does not implement IAgentProducerMessage.
 */
using AI.Enterprise.Contracts;
using AI.Enterprise.Notifications.Messages.Common;
using AI.Enterprise.Models.ScanResult;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.ScanScheduler;

[MessagePackObject]
public sealed class ScanAgentStatusChangedMessage : BroadcastMessage
{
    public ScanAgentStatusChangedMessage(Guid scanAgentId, ScanAgentStatusType statusType, ScanProgressModel progress, Guid? projectId,
        string projectName, Guid? branchId, string branchName)
        : this(Guid.NewGuid(), scanAgentId, statusType, progress, projectId, projectName, branchId, branchName)
    {
    }

    [JsonConstructor]
    [SerializationConstructor]
    public ScanAgentStatusChangedMessage(Guid id, Guid scanAgentId, ScanAgentStatusType statusType, ScanProgressModel progress, Guid? projectId,
        string projectName, Guid? branchId, string branchName) : base(id)
    {
        ScanAgentId = scanAgentId;
        StatusType = statusType;
        Progress = progress;
        ProjectId = projectId;
        ProjectName = projectName;
        BranchId = branchId;
        BranchName = branchName;
    }

    [Key(1)]
    public Guid ScanAgentId { get; }

    [Key(2)]
    [JsonConverter(typeof(StringEnumConverter))]
    public ScanAgentStatusType StatusType { get; }

    [Key(3)]
    public ScanProgressModel Progress { get; }
    /// <summary>
    /// Nullable, so a null here survives both serializers, and readers must handle a missing id.
    /// </summary>
    [Key(4)]
    public Guid? ProjectId { get; }
    [Key(5)]
    public string ProjectName { get; }
    [Key(6)]
    public Guid? BranchId { get; }
    [Key(7)]
    public string BranchName { get; }
}
