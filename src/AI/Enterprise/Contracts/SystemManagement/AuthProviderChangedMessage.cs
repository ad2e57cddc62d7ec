/*
 * Broadcast message announcing that an authentication provider changed, carrying its id and
 * whether it is now disabled; unlike most messages here, its properties are settable.
 */
using System;
using Newtonsoft.Json;

using MessagePack;

using AI.Enterprise.Notifications.Messages.Common;

namespace AI.Enterprise.Contracts.SystemManagement
{
    [MessagePackObject]
    public sealed class AuthProviderChangedMessage : BroadcastMessage
    {
        [Key(1)]
        public Guid ProviderId { get; set; }

        [Key(2)]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Gives each newly raised message a fresh random id.
        /// </summary>
        public AuthProviderChangedMessage(Guid providerId, bool isDisabled) : this(id: Guid.NewGuid(),
            providerId, isDisabled)
        { }

        /// <summary>
        /// Both serializers rebuild the message through this constructor, keeping the id from the
        /// payload.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public AuthProviderChangedMessage(Guid id, Guid providerId, bool isDisabled) : base(id)
        {
            ProviderId = providerId;
            IsDisabled = isDisabled;
        }
    }
}
