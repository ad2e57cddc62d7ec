/*
 * Broadcast message carrying a provider id string. The one-argument constructor creates a random
 * Id, and the other rebuilds a message with its original Id.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using System.Text.Json.Serialization;

namespace AI.Enterprise.Notifications.Messages.ExternalAuth
{
    [MessagePackObject]
    public class LdapSyncFinishedMessage : BroadcastMessage
    {
        public LdapSyncFinishedMessage(string providerId)
            : this(Guid.NewGuid(), providerId)
        {
        }

        /// <summary>
        /// This JsonConstructor attribute is the System.Text.Json one imported above, not the
        /// Newtonsoft attribute used on the other messages.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public LdapSyncFinishedMessage(Guid id, string providerId)
            : base(id)
        {
            ProviderId = providerId;
        }

        [Key(1)]
        public string ProviderId { get; }
    }
}
