using System;
using AI.Enterprise.Notifications.Messages.Common;
using Newtonsoft.Json;
using MessagePack;

namespace AI.Enterprise.Notifications.Messages.ScanScheduler;

/// <summary>
/// Subscribed to under "ScanAgentStopped", not a key derived from the class name.
/// </summary>
[MessagePackObject]
public sealed class StopAgentMessage : BroadcastMessage
{
    /// <summary>
    /// The parameterless form chains to a Guid.Empty scan result id, so it carries no particular
    /// scan.
    /// </summary>
    public StopAgentMessage()
        : this(Guid.Empty)
    {
    }

    public StopAgentMessage(Guid scanResutId)
        : this(Guid.NewGuid(), scanResutId)
    {
    }

    /// <summary>
    /// Both serializers use this constructor. JSON matches the parameters to the properties by
    /// name, so scanResultId keeps the name of ScanResultId.
    /// </summary>
    [JsonConstructor, SerializationConstructor]
    public StopAgentMessage(Guid id, Guid scanResultId) : base(id)
    {
        ScanResultId = scanResultId;
    }

    [Key(1)]
    public Guid ScanResultId { get; }
}
