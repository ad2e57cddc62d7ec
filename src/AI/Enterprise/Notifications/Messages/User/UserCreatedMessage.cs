/*
 * Broadcast notification that a user was created, identified by Guid. The user id is stored
 * unchecked, and each message built through the short constructor gets its own new id.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.User
{
    [MessagePackObject]
    public sealed class UserCreatedMessage : BroadcastMessage
    {
        public UserCreatedMessage(Guid userId)
            : this(Guid.NewGuid(), userId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public UserCreatedMessage(Guid id, Guid userId)
            : base(id)
        {
            UserId = userId;
        }

        [Key(1)]
        public Guid UserId { get; }
    }
}
