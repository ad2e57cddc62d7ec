/*
 * Extends the ticket link with a Jira project id. Two links are equal only when the base
 * comparison holds, the other link is also a JiraTicketLink, and the project ids match ordinally.
 * The hash folds the project id into the base hash.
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

    public sealed class JiraTicketLink : TicketLink
    {
        public JiraTicketLink(Guid connectionId)
            : base(TrackerType.Jira, connectionId)
        { }

        /// <summary>
        /// Deserializers use this constructor, which takes the stored tracker type instead of
        /// forcing Jira as the other constructor does.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public JiraTicketLink(
            TrackerType trackerType,
            Guid connectionId) : base(trackerType, connectionId)
        { }

        [JsonProperty("projectId")]
        [Key("projectId")]
        public string ProjectId { get; set; }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override int GetHashCode()
        {
            return new AI.Common.HashCode(base.GetHashCode()).AddText(ProjectId);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override bool Equals(TicketLink other)
        {
            return base.Equals(other) &&
                   other is JiraTicketLink otherJiraLink &&
                   ProjectId.OrdinalEquals(otherJiraLink.ProjectId);
        }
    }
}
