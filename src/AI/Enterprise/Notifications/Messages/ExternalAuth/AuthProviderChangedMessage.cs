/*
 * Broadcast message holding a provider id string. The one-argument constructor mints a random Id,
 * and the two-argument one restores it for JSON and MessagePack.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.ExternalAuth
{
    [MessagePackObject]
    public sealed class AuthProviderChangedMessage : BroadcastMessage
    {
        public AuthProviderChangedMessage(string providerId)
            : this(Guid.NewGuid(), providerId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public AuthProviderChangedMessage(Guid id, string providerId)
            : base(id)
        {
            ProviderId = providerId;
        }

        /// <summary>
        /// Unlike the Id, ProviderId has a public setter, so it can be replaced after construction.
        /// </summary>
        [Key(1)]
        public string ProviderId { get; set; }
    }
}
