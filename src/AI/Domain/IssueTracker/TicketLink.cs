using System;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Domain.IssueTracker
{
    /// <summary>
    /// A link from an issue to a ticket in an issue tracker. Two links are equal when they name the
    /// same tracker type and connection.
    /// </summary>
    [MessagePackObject]
    public abstract class TicketLink : IEquatable<TicketLink>
    {
        protected TicketLink(TrackerType trackerType, Guid connectionId)
        {
            TrackerType = trackerType;
            ConnectionId = connectionId;
        }

        [JsonProperty("trackerType")]
        [Key("trackerType")]
        public TrackerType TrackerType { get; }

        [JsonProperty("connectionId")]
        [Key("connectionId")]
        public Guid ConnectionId { get; }

        public override int GetHashCode() => new AI.Common.HashCode(-1183245173).Add((int)TrackerType).Add(ConnectionId);

        public override bool Equals(object obj) => obj is TicketLink other && Equals(other);

        public virtual bool Equals(TicketLink other) =>
            other is not null && TrackerType == other.TrackerType && ConnectionId == other.ConnectionId;
    }
}
