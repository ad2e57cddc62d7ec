using MessagePack;
using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Security.Queue
{
    /// <summary>
    /// Message for user removal.
    /// </summary>
    [MessagePackObject]
    public sealed class UserDeletedMessage
        : Messages.DataContracts.Queue.BroadcastMessage
    {
        /// <summary>
        /// User identifier.
        /// </summary>
        [Key(1)]
        public Guid UserId { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="UserDeletedMessage"/> class.
        /// </summary>
        /// <param name="userId">User identifier (available only for administrators).</param>
        public UserDeletedMessage(Guid userId)
            : this(Guid.NewGuid(), userId)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="UserDeletedMessage"/> class.
        /// </summary>
        /// <param name="id">Message identifier.</param>
        /// <param name="userId">User identifier.</param>
        [JsonConstructor]
        [SerializationConstructor]
        public UserDeletedMessage(Guid id, Guid userId)
            : base(id)
        {
            // Key numbering must stay unchanged for compatibility with queued messages; the short
            // constructor always creates a new message identifier.
            UserId = userId;
        }
    }
}
