/*
 * Carries the string id of an external authentication provider as a broadcast notification. The
 * one-argument constructor gives the message a fresh random id, and the two-argument one restores
 * a given id.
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
        public AuthProviderChangedMessage(string providerId) : this(Guid.NewGuid(), providerId)
        {
        }

        [JsonConstructor, SerializationConstructor]
        public AuthProviderChangedMessage(Guid id, string providerId) : base(id)
        {
            ProviderId = providerId;
        }

        [Key(1)]
        public string ProviderId { get; set; }
    }
}
