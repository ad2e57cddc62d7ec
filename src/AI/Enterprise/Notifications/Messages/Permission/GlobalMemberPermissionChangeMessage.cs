/*
 * Broadcast notification naming a user whose global permissions changed. The short constructor
 * draws a new message id. Deserializers use the full constructor to keep the one sent.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Permission
{
    /// <summary>
    /// Represents global member permission change message.
    /// </summary>
    [MessagePackObject]
    public sealed class GlobalMemberPermissionChangeMessage : BroadcastMessage
    {
        public GlobalMemberPermissionChangeMessage(Guid userId)
            : this(Guid.NewGuid(), userId)
        {
        }

        /// <summary>
        /// Keeps the transmitted id. The user id goes under key 1.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public GlobalMemberPermissionChangeMessage(Guid id, Guid userId)
            : base(id)
        {
            UserId = userId;
        }

        /// <summary>
        /// User id.
        /// </summary>
        [Key(1)]
        public Guid UserId { get; }
    }
}
