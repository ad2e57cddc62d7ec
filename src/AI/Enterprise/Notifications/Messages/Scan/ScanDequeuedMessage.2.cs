/*
 * Broadcast message saying a project's scan result left the scan queue. Unlike the agent-produced
 * scan messages, it carries no agent id.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanDequeuedMessage : BroadcastMessage
{
    public ScanDequeuedMessage(Guid projectId, Guid scanResultId)
        : this(Guid.NewGuid(), projectId, scanResultId)
    {
    }

    /// <summary>
    /// The rebuild path for Json.NET and MessagePack, which keeps the sender's id.
    /// </summary>
    [JsonConstructor, SerializationConstructor]
    public ScanDequeuedMessage(Guid id, Guid projectId, Guid scanResultId) : base(id)
    {
        ProjectId = projectId;
        ScanResultId = scanResultId;
    }

    [Key(1)]
    public Guid ProjectId { get; }

    [Key(2)]
    public Guid ScanResultId { get; }
}
