/*
 * Broadcast notification that a user was deleted, holding that user's Guid. Key(1) is a
 * MessagePack integer key, so changing it stops older payloads from yielding the user id.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.User
{
    [MessagePackObject]
    public sealed class UserDeletedMessage : BroadcastMessage
    {
        public UserDeletedMessage(Guid userId)
            : this(Guid.NewGuid(), userId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public UserDeletedMessage(Guid id, Guid userId)
            : base(id)
        {
            UserId = userId;
        }

        [Key(1)]
        public Guid UserId { get; }
    }
}
