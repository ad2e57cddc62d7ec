using MessagePack;
using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Security.Queue
{
    /// <summary>
    /// Message for user lock.
    /// </summary>
    [MessagePackObject]
    public sealed class UserBlockedMessage
        : Messages.DataContracts.Queue.BroadcastMessage
    {
        /// <summary>
        /// User identifier.
        /// </summary>
        [Key(1)]
        public Guid UserId { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="UserBlockedMessage"/> class.
        /// </summary>
        /// <param name="userId">User identifier (available only for administrators).</param>
        public UserBlockedMessage(Guid userId)
            : this(Guid.NewGuid(), userId)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="UserBlockedMessage"/> class.
        /// </summary>
        /// <param name="id">Message identifier.</param>
        /// <param name="userId">User identifier (available only for administrators).</param>
        [JsonConstructor]
        [SerializationConstructor]
        public UserBlockedMessage(Guid id, Guid userId)
            : base(id)
        {
            // Key 1 is used for the user because the base message holds the message identifier;
            // keep the numbers stable or old messages will not read.
            UserId = userId;
        }
    }
}
