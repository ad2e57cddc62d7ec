/*
 * Declares permission queries for a user that no method receives as an argument, so each
 * implementation has to work out that user on its own. Checks answer with a bool per call, and
 * view access comes back as a collection of project ids.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.Permission;

namespace AI.Enterprise.Contracts.Clients
{
    public interface IPermissionCheckerClientByCurrentUser
    {
        Task<bool> CheckUserHasPermissionsAsync(
            IEnumerable<PermissionType> permissions,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        Task<bool> CheckUserHasPermissionInAnyRoleAsync(
            PermissionType permission,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        Task<bool> CheckUserHasProjectPermissionsAsync(
            Guid projectId,
            IReadOnlyCollection<PermissionType> permissions,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);
        
        /// <summary>
        /// Unlike the other members, this one takes neither a cancellation token nor InvokeOptions.
        /// </summary>
        Task ResetUserPermissionCacheAsync(Guid projectId);

        Task<IReadOnlyCollection<Guid>> GetProjectsWithViewPermissionAsync(
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);
    }
}
