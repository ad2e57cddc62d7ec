/*
 * Broadcast message announcing that a scan result for a project entered the scan queue, identified
 * only by the project and scan-result ids.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Scan;

[MessagePackObject]
public sealed class ScanEnqueuedMessage : BroadcastMessage
{
    /// <summary>
    /// Uses Guid.NewGuid for the message id, so each enqueue produces a distinct notification.
    /// </summary>
    public ScanEnqueuedMessage(Guid projectId, Guid scanResultId)
        : this(Guid.NewGuid(), projectId, scanResultId)
    {
    }

    [JsonConstructor, SerializationConstructor]
    public ScanEnqueuedMessage(Guid id, Guid projectId, Guid scanResultId) : base(id)
    {
        ProjectId = projectId;
        ScanResultId = scanResultId;
    }

    [Key(1)]
    public Guid ProjectId { get; }

    [Key(2)]
    public Guid ScanResultId { get; }
}
