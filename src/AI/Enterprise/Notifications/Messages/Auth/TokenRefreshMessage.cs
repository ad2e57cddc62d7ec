/*
 * Broadcast message that carries a token for one user. The two-argument constructor gives it a
 * fresh random Id. The three-argument constructor restores a known Id when JSON or MessagePack
 * deserializes it.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using System;
using Newtonsoft.Json;
using Utilities.Serialization.Json.Attributes;

namespace AI.Enterprise.Notifications.Messages.Auth
{
    [MessagePackObject]
    public sealed class TokenRefreshMessage : BroadcastMessage
    {
        public TokenRefreshMessage(Guid userId, string token) : this(Guid.NewGuid(), userId, token)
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
        /// Token follows UserId at key 1 and the base Id at key 0. It also carries the project's
        /// JsonTraceIgnore attribute.
        /// </summary>
        [Key(2)]
        [JsonTraceIgnore]
        public string Token { get; }
    }
}
