/*
 * Adds a ProjectId to TicketLink and folds it into equality and hashing. Two links match only when
 * the base tracker type and connection match, the other link is also a YoutrackTicketLink, and the
 * project ids are ordinally equal.
 */
using System;
using Utilities.Common.Extensions;

namespace AI.Domain.IssueTracker
{
    public sealed class YoutrackTicketLink : TicketLink
    {
        public YoutrackTicketLink(Guid connectionId)
            : base(TrackerType.Youtrack, connectionId)
        { }

        public YoutrackTicketLink(
            TrackerType trackerType,
            Guid connectionId) : base(trackerType, connectionId)
        { }

        public string ProjectId { get; set; }

        public override int GetHashCode()
        {
            return new AI.Common.HashCode(base.GetHashCode()).AddText(ProjectId);
        }

        public override bool Equals(TicketLink other)
        {
            return base.Equals(other) &&
                   other is YoutrackTicketLink otherLink &&
                   ProjectId.OrdinalEquals(otherLink.ProjectId);
        }
    }
}
