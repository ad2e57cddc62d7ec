/*
 * Broadcast notification that a user was blocked, carrying the user's Guid. One constructor draws
 * a fresh message id, and the attributed one keeps the original id on deserialization.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.User
{
    [MessagePackObject]
    public sealed class UserBlockedMessage : BroadcastMessage
    {
        public UserBlockedMessage(Guid userId)
            : this(Guid.NewGuid(), userId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public UserBlockedMessage(Guid id, Guid userId)
            : base(id)
        {
            UserId = userId;
        }

        [Key(1)]
        public Guid UserId { get; }
    }
}
