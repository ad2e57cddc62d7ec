using System;
using System.Collections.Generic;

namespace MELDEMEX.Enterprise.IssueTracker.Entities
{
    /// <summary>
    /// How a project opens tickets: the connection and tracker project, the ticket type and what
    /// the ticket is filled with; <see cref="TriggerId"/> is the trigger that opens them.
    /// </summary>
    public class IssueTrackerIntegrationSettings
    {
        public Guid? Id { get; set; }

        public Guid ConnectionId { get; set; }

        public string ProjectName { get; set; }

        public string TicketType { get; set; }

        public string Summary { get; set; }

        public string Description { get; set; }

        public IReadOnlyCollection<string> Labels { get; set; }

        public string AssigneeName { get; set; }

        public string ReporterName { get; set; }

        public Guid? TriggerId { get; set; }
    }
}
