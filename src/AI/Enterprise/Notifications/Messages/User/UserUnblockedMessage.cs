/*
 * Broadcast notification that a user was unblocked, carrying the user's Guid. It gets a new
 * message id from the short constructor, or keeps the received id through the attributed one.
 */
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.User
{
    [MessagePackObject]
    public sealed class UserUnblockedMessage : BroadcastMessage
    {
        public UserUnblockedMessage(Guid userId)
            : this(Guid.NewGuid(), userId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public UserUnblockedMessage(Guid id, Guid userId)
            : base(id)
        {
            UserId = userId;
        }

        [Key(1)]
        public Guid UserId { get; }
    }
}
