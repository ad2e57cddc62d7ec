/*
 * Broadcast message carrying a server certificate's friendly name, thumbprint and expiry date.
 * Unlike the other messages, its properties have public setters, so the constructor's values can
 * be changed afterwards, even after deserialization.
 */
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

    [JsonConstructor]
    [SerializationConstructor]
    public ServerCertWillExpiredMessage(Guid id, string friendlyName, string thumbprint, DateTime expiredDate) : base(id)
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
    /// Holds the DateTime as passed, keeping whatever Kind the sender used, because this class does
    /// no conversion to UTC.
    /// </summary>
    [Key(3)]
    public DateTime ExpiredDate { get; set; }
}
