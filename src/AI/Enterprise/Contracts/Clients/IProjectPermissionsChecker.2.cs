using AI.Domain.Permission;

namespace AI.Enterprise.Contracts.Clients;

/// <summary>
/// Client for checking project permissions.
/// </summary>
public interface IProjectPermissionsChecker
{
    /// <summary>
    /// Checks if an initiator has a project permissions with the specified authorization token.
    /// </summary>
    /// <param name="accessToken">Access token.</param>
    /// <param name="projectId">Project id.</param>
    /// <param name="permissions">Permissions that need to be checked.</param>
    /// <param name="checkStrategy">The strategy for checking permissions.</param>
    /// <param name="cancellationToken">The cancellation token to cancel the operation.</param>
    /// <returns>True if the initiator has the specified permissions with the given access token; otherwise, false.</returns>
    Task<bool> CheckUserHasProjectPermissionsAsync(
        string accessToken,
        Guid projectId,
        PermissionType[] permissions,
        PermissionCheckStrategy checkStrategy,
        CancellationToken cancellationToken);
}
