/*
 * Extends the ticket link with a collection id and a project id. Equality requires the base
 * comparison to hold, the other link to be a TfsTicketLink, and both ids to match ordinally.
 */
using AI.Common;
using MessagePack;
using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;
using Utilities.Common.Extensions;

namespace AI.Domain.IssueTracker
{
    [MessagePackObject]
    public sealed class TfsTicketLink : TicketLink
    {
        public TfsTicketLink(Guid connectionId)
            : base(TrackerType.Tfs, connectionId)
        { }

        [JsonConstructor]
        [SerializationConstructor]
        public TfsTicketLink(
            TrackerType trackerType,
            Guid connectionId) : base(trackerType, connectionId)
        { }

        [JsonProperty("collectionId")]
        [Key("collectionId")]
        public string CollectionId { get; set; }

        [JsonProperty("projectId")]
        [Key("projectId")]
        public string ProjectId { get; set; }

        /// <summary>
        /// Only the project id is mixed into the hash. This still agrees with Equals, because links
        /// that compare equal also have equal base hashes and equal project ids, so they get equal
        /// hashes.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override int GetHashCode()
        {
            return new AI.Common.HashCode(base.GetHashCode()).AddText(ProjectId);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override bool Equals(TicketLink other)
        {
            return base.Equals(other) &&
                   other is TfsTicketLink otherLink &&
                   CollectionId.OrdinalEquals(otherLink.CollectionId) &&
                   ProjectId.OrdinalEquals(otherLink.ProjectId);
        }
    }
}
