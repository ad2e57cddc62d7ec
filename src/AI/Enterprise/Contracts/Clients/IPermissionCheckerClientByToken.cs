/*
 * Declares permission queries in which the caller passes the user's token on every call. The
 * checks also take a comparison mode that defaults to All. Results mirror the current-user
 * contract, plus a per-project permission listing. Here a cache reset is a flag on the
 * view-permission query rather than a separate method.
 */
using AI.Domain.Permission;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.Contracts.Clients
{
    /// <summary>
    /// Stored as a byte with All as 0 and Any as 1, so default(PermissionComparisonType) and an
    /// unset field both equal All.
    /// </summary>
    public enum PermissionComparisonType : byte
    {
        All,
        Any
    }

    public interface IPermissionCheckerClientByToken
    {
        Task<bool> CheckUserHasPermissionsAsync(
            string accessToken,
            PermissionType[] permissions,
            PermissionComparisonType comparisonType = PermissionComparisonType.All,
            CancellationToken cancellationToken = default);

        Task<bool> CheckUserHasPermissionInAnyRoleAsync(
            string accessToken,
            PermissionType[] permissions,
            PermissionComparisonType comparisonType = PermissionComparisonType.All,
            CancellationToken cancellationToken = default);

        Task<bool> CheckUserHasPermissionInAnyRoleAsync(
            string accessToken,
            PermissionType permission,
            PermissionComparisonType comparisonType = PermissionComparisonType.All,
            CancellationToken cancellationToken = default);

        Task<bool> CheckUserHasProjectPermissionsAsync(
            string accessToken,
            Guid projectId,
            PermissionType[] permissions,
            PermissionComparisonType comparisonType = PermissionComparisonType.All,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Passing resetCache as true is the only cache control in this contract.
        /// </summary>
        Task<IReadOnlyCollection<Guid>> GetProjectsWithViewPermissionAsync(
            string accessToken,
            bool resetCache = false,
            CancellationToken cancellationToken = default);

        Task<IReadOnlyCollection<ProjectPermissions>> GetUserProjectsPermissionsAsync(
            string authToken,
            CancellationToken cancellationToken = default);
    }
}
