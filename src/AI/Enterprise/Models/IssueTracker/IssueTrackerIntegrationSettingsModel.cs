/*
 * Holds flat integration settings that point to the connection by Guid and to the project, ticket
 * type and users by string keys.
 */
using System;
using System.Collections.Generic;

namespace AI.Enterprise.Models.IssueTracker;

public class IssueTrackerIntegrationSettingsModel
{
    public bool IsActive { get; set; }
    public Guid? Id { get; set; }
    /// <summary>
    /// Not nullable, so a connection that was never set reads as Guid.Empty.
    /// </summary>
    public Guid ConnectionId { get; set; }
    public string ProjectName { get; set; }
    public string TicketTypeId { get; set; }
    public string Summary { get; set; }
    public string Description { get; set; }
    public IReadOnlyCollection<string> Labels { get; set; }
    public string AssigneeName { get; set; }
    public string ReporterName { get; set; }
}
