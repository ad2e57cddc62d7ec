/*
 * Broadcast notification saying a ticket was unlinked from one issue, identified by its project,
 * scan result and issue ids. It has the same shape as TicketLinkedToIssueMessage. The short
 * constructor stamps a new message id and the full one restores a sent id.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.IssueTracker
{
    /// <summary>
    /// Represents issue unlinked message.
    /// </summary>
    public sealed class TicketUnlinkedFromIssueMessage : BroadcastMessage
    {
        /// <summary>
        /// Argument order is project, scan result, then issue. All three are Guids, so swapping
        /// them still compiles and silently mislabels the message.
        /// </summary>
        public TicketUnlinkedFromIssueMessage(Guid projectId, Guid scanResultId, Guid issueId)
            : this(Guid.NewGuid(), projectId, scanResultId, issueId)
        {
        }

        /// <summary>
        /// Deserializers use this constructor to keep the transmitted id. The three ids sit under
        /// integer keys 1 to 3 in the same order as the arguments.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public TicketUnlinkedFromIssueMessage(Guid id, Guid projectId, Guid scanResultId, Guid issueId)
            : base(id)
        {
            ProjectId = projectId;
            ScanResultId = scanResultId;
            IssueId = issueId;
        }

        /// <summary>
        /// Project ID.
        /// </summary>
        [Key(1)]
        public Guid ProjectId { get; }

        /// <summary>
        /// Scan result ID.
        /// </summary>
        [Key(2)]
        public Guid ScanResultId { get; }

        /// <summary>
        /// Issue ID.
        /// </summary>
        [Key(3)]
        public Guid IssueId { get; }
    }
}
