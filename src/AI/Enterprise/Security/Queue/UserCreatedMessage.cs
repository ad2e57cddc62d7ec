using MessagePack;
using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Security.Queue
{
    /// <summary>
    /// Message for new user creation.
    /// </summary>
    [MessagePackObject]
    public sealed class UserCreatedMessage
        : Messages.DataContracts.Queue.BroadcastMessage
    {
        /// <summary>
        /// User identifier.
        /// </summary>
        [Key(1)]
        public Guid UserId { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="UserCreatedMessage"/> class.
        /// </summary>
        /// <param name="userId">User identifier (available only for administrators).</param>
        public UserCreatedMessage(Guid userId)
            : this(Guid.NewGuid(), userId)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="UserCreatedMessage"/> class.
        /// </summary>
        /// <param name="id">Message identifier.</param>
        /// <param name="userId">User identifier (available only for administrators).</param>
        [JsonConstructor]
        [SerializationConstructor]
        public UserCreatedMessage(Guid id, Guid userId)
            : base(id)
        {
            // Key 1 follows the base message key; the one-argument constructor gives each new
            // message a fresh identifier, while this one keeps an existing identifier when the
            // message is read back.
            UserId = userId;
        }
    }
}
