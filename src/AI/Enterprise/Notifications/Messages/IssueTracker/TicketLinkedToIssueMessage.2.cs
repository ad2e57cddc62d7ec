/*
 * Notification that a ticket was linked to an issue, identified by project, scan result and issue
 * id. The three-argument constructor stamps a fresh message id. The four-argument constructor
 * restores an existing id together with the three get-only fields.
 */
using System;
using AI.Enterprise.Notifications.Messages.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.IssueTracker
{
    public sealed class TicketLinkedToIssueMessage : BroadcastMessage
    {
        public TicketLinkedToIssueMessage(Guid projectId, Guid scanResultId, Guid issueId)
            : this(Guid.NewGuid(), projectId, scanResultId, issueId) { }

        [JsonConstructor, SerializationConstructor]
        public TicketLinkedToIssueMessage(Guid id, Guid projectId, Guid scanResultId, Guid issueId) : base(id)
        {
            ProjectId = projectId;
            ScanResultId = scanResultId;
            IssueId = issueId;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public Guid ScanResultId { get; }

        [Key(3)]
        public Guid IssueId { get; }
    }
}
