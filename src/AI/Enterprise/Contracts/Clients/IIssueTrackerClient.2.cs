/*
 * Declares issue-tracker queries scoped to a stored connection id: fetching and testing that
 * connection, and listing its users, projects and ticket types. Every member requires a
 * cancellation token, and none takes InvokeOptions.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using AI.Enterprise.Models.IssueTracker;
using AI.Enterprise.Models.IssueTracker.Ticket;

namespace AI.Enterprise.Contracts.Clients;

public interface IIssueTrackerClient
{
    Task<ConnectionModel> GetConnectionAsync(Guid connectionId, CancellationToken cancellationToken);

    Task TestExistingConnectionAsync(Guid connectionId, CancellationToken cancellationToken);

    Task<IReadOnlyCollection<UserTrackerModel>> GetUsersAsync(Guid connectionId, string query,
                                                              CancellationToken cancellationToken);

    Task<IReadOnlyCollection<ProjectInfoModel>> GetProjectsAsync(Guid connectionId, CancellationToken cancellationToken);

    /// <summary>
    /// Ticket types are requested per project, which is given as a string.
    /// </summary>
    Task<IReadOnlyCollection<TicketTypeModel>> GetTicketTypesAsync(
        Guid connectionId,
        string project,
        CancellationToken cancellationToken);
}
