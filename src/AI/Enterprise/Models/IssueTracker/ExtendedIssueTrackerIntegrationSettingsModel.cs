/*
 * Holds the integration settings for ticket creation with the connection, project, ticket type and
 * users as full models, where IssueTrackerIntegrationSettingsModel keeps only ids and names.
 */
using System;
using System.Collections.Generic;
using AI.Enterprise.Models.IssueTracker.Ticket;

namespace AI.Enterprise.Models.IssueTracker;

/// <summary>
/// Has no serialization attributes, so any serializer uses its default member names.
/// </summary>
public class ExtendedIssueTrackerIntegrationSettingsModel
{
    public bool IsActive { get; set; }
    /// <summary>
    /// Null means the settings carry no id.
    /// </summary>
    public Guid? Id { get; set; }
    public ConnectionModel Connection { get; set; }
    public ProjectInfoModel Project { get; set; }
    public TicketTypeModel TicketType { get; set; }
    public string Summary { get; set; }
    public string Description { get; set; }
    public IReadOnlyCollection<string> Labels { get; set; }
    public UserTrackerModel Assignee { get; set; }
    public UserTrackerModel Reporter { get; set; }
}
