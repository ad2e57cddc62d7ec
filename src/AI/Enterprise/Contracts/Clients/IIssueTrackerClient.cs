/*
 * Contract for working with issue tracker connections by id: reading a connection, testing it, and
 * listing its users, projects and ticket types.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Models.IssueTracker;
using AI.Enterprise.Models.IssueTracker.Ticket;

namespace AI.Enterprise.Contracts.Clients
{
    public interface IIssueTrackerClient
    {
        Task<ConnectionModel> GetConnectionAsync(Guid connectionId, CancellationToken cancellationToken);

        Task TestExistingConnectionAsync(Guid connectionId, CancellationToken cancellationToken);

        Task<IReadOnlyCollection<UserTrackerModel>> GetUsersAsync(
            Guid connectionId,
            string query,
            CancellationToken cancellationToken);

        Task<IReadOnlyCollection<ProjectInfoModel>> GetProjectsAsync(Guid connectionId, CancellationToken cancellationToken);

        /// <summary>
        /// Ticket types are looked up for one tracker project, named by a string, within the given
        /// connection, so a project from GetProjectsAsync is expected first.
        /// </summary>
        Task<IReadOnlyCollection<TicketTypeModel>> GetTicketTypesAsync(
            Guid connectionId,
            string project,
            CancellationToken cancellationToken);
    }
}
