/*
 * Broadcast notification carrying the identifier of an issue tracker connection that was deleted.
 * The short constructor draws a new message id. The full constructor, used by the JSON and
 * MessagePack deserializers, keeps the id that was sent.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.IssueTracker
{
    /// <summary>
    /// Represents issue tracker connection deleted message.
    /// </summary>
    [MessagePackObject]
    public sealed class IssueTrackerConnectionDeletedMessage : BroadcastMessage
    {
        public IssueTrackerConnectionDeletedMessage(Guid connectionId)
            : this(Guid.NewGuid(), connectionId)
        {
        }

        /// <summary>
        /// Both deserializers rebuild the message here, so the id read from the payload is kept
        /// rather than replaced. The connection id goes under key 1.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public IssueTrackerConnectionDeletedMessage(Guid id, Guid connectionId)
            : base(id)
        {
            ConnectionId = connectionId;
        }

        /// <summary>
        /// Issue tracker connection identifier.
        /// </summary>
        [Key(1)]
        public Guid ConnectionId { get; }
    }
}
