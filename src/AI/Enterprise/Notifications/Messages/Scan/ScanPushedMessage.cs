/*
 * Immutable broadcast message for a scan result of a project branch at a given Stage. It carries
 * no agent id, so its keys run 1 to 4 instead of 1 to 5 as in ScanCompletedMessage.
 */
using AI.Domain.Scan.Enums;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanPushedMessage : BroadcastMessage
{
    public ScanPushedMessage(Guid projectId, Guid branchId, Guid scanResultId, Stage stage)
        : this(Guid.NewGuid(), projectId, branchId, scanResultId, stage)
    {
    }

    [JsonConstructor]
    [SerializationConstructor]
    public ScanPushedMessage(Guid id, Guid projectId, Guid branchId, Guid scanResultId, Stage stage) : base(id)
    {
        ProjectId = projectId;
        BranchId = branchId;
        ScanResultId = scanResultId;
        Stage = stage;
    }

    [Key(1)]
    public Guid ProjectId { get; }

    [Key(2)]
    public Guid BranchId { get; }

    [Key(3)]
    public Guid ScanResultId { get; }

    /// <summary>
    /// JSON writes Stage by name through StringEnumConverter, while MessagePack does not use this
    /// attribute.
    /// </summary>
    [Key(4)]
    [JsonConverter(typeof(StringEnumConverter))]
    public Stage Stage { get; }
}
