/*
 * Broadcast message warning that a server certificate, identified by its friendly name and
 * thumbprint, expires on the given date.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.ServerSettings;

[MessagePackObject]
public sealed class ServerCertWillExpiredMessage : BroadcastMessage
{
    public ServerCertWillExpiredMessage(string friendlyName, string thumbprint, DateTime expiredDate)
        : this(Guid.NewGuid(), friendlyName, thumbprint, expiredDate)
    {
    }

    [JsonConstructor, SerializationConstructor]
    public ServerCertWillExpiredMessage(Guid id, string friendlyName, string thumbprint, DateTime expiredDate)
        : base(id)
    {
        FriendlyName = friendlyName;
        Thumbprint = thumbprint;
        ExpiredDate = expiredDate;
    }

    [Key(1)]
    public string FriendlyName { get; set; }

    [Key(2)]
    public string Thumbprint { get; set; }

    /// <summary>
    /// Settable like the other properties in this class, so code holding the message can change it
    /// after construction. This class does not adjust the DateTime Kind.
    /// </summary>
    [Key(3)]
    public DateTime ExpiredDate { get; set; }
}
