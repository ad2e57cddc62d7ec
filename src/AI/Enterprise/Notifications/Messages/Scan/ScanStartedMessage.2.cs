/*
 * Broadcast message from an agent marking the start of a scan for one project and scan result.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanStartedMessage : BroadcastMessage, IAgentProducerMessage
{
    public ScanStartedMessage(Guid agentId, Guid projectId, Guid scanResultId)
        : this(Guid.NewGuid(), agentId, projectId, scanResultId)
    {
    }

    /// <summary>
    /// The public constructor chains here, and Json.NET and MessagePack both call it, so every
    /// instance, new or received, is built in this constructor.
    /// </summary>
    [JsonConstructor, SerializationConstructor]
    public ScanStartedMessage(Guid id, Guid agentId, Guid projectId, Guid scanResultId) : base(id)
    {
        AgentId = agentId;
        ProjectId = projectId;
        ScanResultId = scanResultId;
    }

    [Key(1)]
    public Guid AgentId { get; }

    [Key(2)]
    public Guid ProjectId { get; }

    [Key(3)]
    public Guid ScanResultId { get; }
}
