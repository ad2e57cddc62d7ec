/*
 * Broadcast message from an agent announcing that a scan finished, carrying the project, the scan
 * result and a Stage enum value.
 */
using System;
using AI.Domain.Scan.Enums;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanCompletedMessage : BroadcastMessage, IAgentProducerMessage
{
    public ScanCompletedMessage(Guid agentId, Guid projectId, Guid scanResultId, Stage stage)
        : this(Guid.NewGuid(), agentId, projectId, scanResultId, stage)
    {
    }

    /// <summary>
    /// Both serializers rebuild through this constructor, so the original id survives a round trip.
    /// </summary>
    [JsonConstructor, SerializationConstructor]
    public ScanCompletedMessage(Guid id, Guid agentId, Guid projectId, Guid scanResultId, Stage stage) : base(id)
    {
        AgentId = agentId;
        ProjectId = projectId;
        ScanResultId = scanResultId;
        Stage = stage;
    }

    [Key(1)]
    public Guid AgentId { get; }

    [Key(2)]
    public Guid ProjectId { get; }
        
    [Key(3)]
    public Guid ScanResultId { get; }

    /// <summary>
    /// Json.NET writes Stage as its enum member name, so renaming a member changes the JSON.
    /// MessagePack ignores this attribute.
    /// </summary>
    [Key(4)]
    [JsonConverter(typeof(StringEnumConverter))]
    public Stage Stage { get; }
}
