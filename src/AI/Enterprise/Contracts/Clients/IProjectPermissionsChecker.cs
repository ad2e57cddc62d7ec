using AI.Domain.Permission;

namespace AI.Enterprise.Contracts.Clients
{
    /// <summary>
    /// The project id is a non-nullable Guid here, and the cancellation token has no default, so
    /// callers must pass both.
    /// </summary>
    public interface IProjectPermissionsChecker
    {
        /// <summary>
        /// Проверить, что у ползователя на данном проекте есть привилегия
        /// </summary>
        Task<bool> CheckUserHasProjectPermissionsAsync(
            string accessToken,
            Guid projectId,
            PermissionType[] permissions,
            PermissionCheckStrategy checkStrategy,
            CancellationToken cancellationToken);
    }
}
