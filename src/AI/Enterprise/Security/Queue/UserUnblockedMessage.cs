using MessagePack;
using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Security.Queue
{
    /// <summary>
    /// Message for user unlock.
    /// </summary>
    [MessagePackObject]
    public sealed class UserUnblockedMessage
        : Messages.DataContracts.Queue.BroadcastMessage
    {
        /// <summary>
        /// User identifier.
        /// </summary>
        [Key(1)]
        public Guid UserId { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="UserUnblockedMessage"/> class.
        /// </summary>
        /// <param name="userId">User identifier (available only for administrators).</param>
        public UserUnblockedMessage(Guid userId)
            : this(Guid.NewGuid(), userId)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="UserUnblockedMessage"/> class.
        /// </summary>
        /// <param name="id">Message identifier.</param>
        /// <param name="userId">User identifier (available only for administrators).</param>
        [JsonConstructor]
        [SerializationConstructor]
        public UserUnblockedMessage(Guid id, Guid userId)
            : base(id)
        {
            // Key 1 is kept after the base message key; deserializing goes through this
            // constructor, so the identifier read from the queue is preserved.
            UserId = userId;
        }
    }
}
