/*
 * Broadcast message carrying only the id of the scan result to stop, plus its own message id.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Scan;
    
[MessagePackObject]
public sealed class ScanStopMessage : BroadcastMessage
{
    public ScanStopMessage(Guid scanResultId)
        : this(Guid.NewGuid(), scanResultId)
    {
    }

    /// <summary>
    /// Called on deserialization, so the sender's message id is kept.
    /// </summary>
    [JsonConstructor, SerializationConstructor]
    public ScanStopMessage(Guid id, Guid scanResultId) : base(id)
    {
        ScanResultId = scanResultId;
    }

    [Key(1)]
    public Guid ScanResultId { get; }
}
