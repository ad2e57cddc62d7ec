/*
 * Broadcast message holding a provider id string, with the usual pair of constructors: one that
 * creates a fresh id and one that restores an id.
 */
using System;

using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.ExternalAuth;

[MessagePackObject]
public sealed class AuthProviderDeletedMessage : BroadcastMessage
{
    public AuthProviderDeletedMessage(string providerId) : this(
        Guid.NewGuid(),
        providerId)
    {
    }

    [JsonConstructor]
    [SerializationConstructor]
    public AuthProviderDeletedMessage(Guid id, string providerId)
        : base(id)
    {
        ProviderId = providerId;
    }

    /// <summary>
    /// Unlike its siblings, ProviderId has a public setter, so it can change after construction.
    /// </summary>
    [Key(1)]
    public string ProviderId { get; set; }
}
