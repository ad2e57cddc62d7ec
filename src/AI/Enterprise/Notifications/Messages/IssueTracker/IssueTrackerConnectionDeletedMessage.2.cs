/*
 * Notification carrying the id of a deleted issue tracker connection. The short constructor
 * creates a new Guid message id. The annotated constructor rebuilds a received message with its
 * original id, since ConnectionId has no setter.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.IssueTracker
{
    [MessagePackObject]
    public sealed class IssueTrackerConnectionDeletedMessage : BroadcastMessage
    {
        public IssueTrackerConnectionDeletedMessage(Guid connectionId) : this(Guid.NewGuid(), connectionId)
        {
        }

        [JsonConstructor, SerializationConstructor]
        public IssueTrackerConnectionDeletedMessage(Guid id, Guid connectionId) : base(id)
        {
            ConnectionId = connectionId;
        }

        [Key(1)]
        public Guid ConnectionId { get; }
    }
}
