/*
 * Notification that a user's global permissions changed, carrying that user's id. The short
 * constructor creates a random message id. The annotated constructor restores an existing id when
 * the message is deserialized.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Permission
{
    [MessagePackObject]
    public sealed class GlobalMemberPermissionChangeMessage : BroadcastMessage
    {
        public GlobalMemberPermissionChangeMessage(Guid userId)
            : this(Guid.NewGuid(), userId) { }

        [JsonConstructor, SerializationConstructor]
        public GlobalMemberPermissionChangeMessage(Guid id, Guid userId) : base(id)
        {
            UserId = userId;
        }

        [Key(1)]
        public Guid UserId { get; }
    }
}
