/*
 * Broadcast message pairing a user id with a token; the short constructor stamps a fresh message
 * Guid, and the long one restores a given id.
 */
using System;

using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

using Utilities.Serialization.Json.Attributes;

using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Auth;

[MessagePackObject]
public sealed class TokenRefreshMessage : BroadcastMessage
{
    public TokenRefreshMessage(Guid userId, string token)
        : this(Guid.NewGuid(), userId, token)
    {
    }

    [JsonConstructor]
    [SerializationConstructor]
    public TokenRefreshMessage(Guid id, Guid userId, string token) : base(id)
    {
        UserId = userId;
        Token = token;
    }

    [Key(1)]
    public Guid UserId { get; }

    /// <summary>
    /// Only Token carries JsonTraceIgnore; it is still serialized under MessagePack key 2.
    /// </summary>
    [Key(2), JsonTraceIgnore]
    public string Token { get; }
}
