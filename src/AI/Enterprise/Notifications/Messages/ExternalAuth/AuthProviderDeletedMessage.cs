/*
 * Broadcast message holding a provider id string. The short constructor draws a random Id, and the
 * long one is used by JSON and MessagePack deserialization.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.ExternalAuth
{
    [MessagePackObject]
    public sealed class AuthProviderDeletedMessage : BroadcastMessage
    {
        public AuthProviderDeletedMessage(string providerId)
            : this(Guid.NewGuid(), providerId)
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
        /// ProviderId stays publicly settable after construction, unlike the private-set Id.
        /// </summary>
        [Key(1)]
        public string ProviderId { get; set; }
    }
}
