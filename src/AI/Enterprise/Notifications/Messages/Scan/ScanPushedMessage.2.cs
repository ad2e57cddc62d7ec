/*
 * Broadcast message signalling a push of a project's scan result at a given Stage, with no agent
 * id.
 */
using System;
using AI.Domain.Scan.Enums;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanPushedMessage : BroadcastMessage
{
    public ScanPushedMessage(Guid projectId, Guid scanResultId, Stage stage)
        : this(Guid.NewGuid(), projectId, scanResultId, stage)
    {
    }

    [JsonConstructor, SerializationConstructor]
    public ScanPushedMessage(Guid id, Guid projectId, Guid scanResultId, Stage stage) : base(id)
    {
        ProjectId = projectId;
        ScanResultId = scanResultId;
        Stage = stage;
    }

    [Key(1)]
    public Guid ProjectId { get; }

    [Key(2)]
    public Guid ScanResultId { get; }

    /// <summary>
    /// Stage takes key 3 here, not key 4 as in ScanCompletedMessage, because the keys run without
    /// an AgentId. Json.NET emits the Stage name as a string.
    /// </summary>
    [Key(3)]
    [JsonConverter(typeof(StringEnumConverter))]
    public Stage Stage { get; }
}
