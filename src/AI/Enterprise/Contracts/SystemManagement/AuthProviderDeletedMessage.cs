/*
 * Broadcast message announcing that an authentication provider was deleted; it can be serialized
 * by both MessagePack and Newtonsoft.Json.
 */
using System;
using Newtonsoft.Json;

using MessagePack;

using AI.Enterprise.Notifications.Messages.Common;

namespace AI.Enterprise.Contracts.SystemManagement
{
    [MessagePackObject]
    public sealed class AuthProviderDeletedMessage : BroadcastMessage
    {
        [Key(1)]
        public Guid ProviderId { get; set; }

        /// <summary>
        /// Gives each newly raised message a fresh random id.
        /// </summary>
        public AuthProviderDeletedMessage(Guid providerId) : this(id: Guid.NewGuid(), providerId)
        { }

        /// <summary>
        /// Both serializers rebuild the message through this constructor, keeping the id from the
        /// payload.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public AuthProviderDeletedMessage(Guid id, Guid providerId) : base(id) =>
            ProviderId = providerId;
    }
}
