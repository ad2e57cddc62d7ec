/*
 * Contract that reads a user's permissions by user id. One call returns the global permission
 * types, and the other returns permission models for each project.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.Permission;
using AI.Enterprise.Models.Permission;

namespace AI.Enterprise.Contracts.Clients
{
    public interface IIntegrationPermissionsClient
    {
        Task<IReadOnlyCollection<PermissionType>> GetUserGlobalPermissionsAsync(
            Guid userId,
            CancellationToken cancellationToken = default);

        Task<IReadOnlyCollection<ProjectPermissionsModel>> GetUserProjectsPermissionsAsync(
            Guid userId,
            CancellationToken cancellationToken = default);
    }
}
