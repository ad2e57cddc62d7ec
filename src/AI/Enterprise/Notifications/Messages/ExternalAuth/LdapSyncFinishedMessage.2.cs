/*
 * Broadcast message holding a provider id string, with a fresh-id constructor and a restoring
 * constructor.
 */
using System;
using System.Text.Json.Serialization;

using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

namespace AI.Enterprise.Notifications.Messages.ExternalAuth;

[MessagePackObject]
public class LdapSyncFinishedMessage : BroadcastMessage
{
    public LdapSyncFinishedMessage(string providerId) : this(
        Guid.NewGuid(),
        providerId)
    {
    }

    /// <summary>
    /// This JsonConstructor comes from System.Text.Json rather than Newtonsoft as in the sibling
    /// messages, and the class is not sealed.
    /// </summary>
    [JsonConstructor]
    [SerializationConstructor]
    public LdapSyncFinishedMessage(Guid id, string providerId)
        : base(id)
        => ProviderId = providerId;

    [Key(1)]
    public string ProviderId { get; }
}
