using AI.Domain.Permission;
using AI.Enterprise.Models.Permission;

namespace AI.Enterprise.Contracts.Clients;

/// <summary>
/// Client for permission gate.
/// </summary>
public interface IPermissionsClient
{
    /// <summary>
    /// Checks if an initiator has permissions with the specified authorization token.
    /// </summary>
    /// <param name="accessToken">The authorization token.</param>
    /// <param name="permissions">The set of permissions to check.</param>
    /// <param name="checkStrategy">The strategy for checking permissions.</param>
    /// <param name="cancellationToken">The cancellation token to cancel the operation.</param>
    /// <returns>True if the initiator has the specified permissions with the given authorization token; otherwise, false.</returns>
    Task<bool> CheckUserHasPermissionsAsync(
        string accessToken,
        PermissionType[] permissions,
        PermissionCheckStrategy checkStrategy,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Checks if an initiator has permissions with the specified authorization token on a specific project.
    /// </summary>
    /// <param name="accessToken">The authorization token.</param>
    /// <param name="permissions">The set of permissions to check.</param>
    /// <param name="projectId">The unique identifier of the project.</param>
    /// <param name="checkStrategy">The strategy for checking permissions.</param>
    /// <param name="cancellationToken">The cancellation token to cancel the operation.</param>
    /// <returns>True if the initiator has the specified permissions with the given authorization token; otherwise, false.</returns>
    Task<bool> CheckUserHasPermissionsOnProjectAsync(
        string accessToken,
        PermissionType[] permissions,
        System.Guid? projectId,
        PermissionCheckStrategy checkStrategy,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Get project ids, where initiator has view permissions.
    /// </summary>
    /// <param name="accessToken">Authorization token.</param>
    /// <param name="cancellationToken">The cancellation token to cancel the operation.</param>
    /// <returns>List of project ids.</returns>
    Task<IReadOnlyCollection<System.Guid>> GetProjectsWithViewPermissionAsync(
        string accessToken,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Get user projects permissions.
    /// </summary>
    /// <param name="authToken">Authorization token.</param>
    /// <param name="cancellationToken">The cancellation token to cancel the operation.</param>
    /// <returns>List of project permissions.</returns>
    Task<IReadOnlyCollection<ProjectPermissionsModel>> GetUserProjectsPermissionsAsync(
        string authToken,
        CancellationToken cancellationToken = default);
}
