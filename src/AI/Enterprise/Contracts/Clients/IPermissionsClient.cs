using AI.Domain.Permission;
using AI.Enterprise.Models.Permission;

namespace AI.Enterprise.Contracts.Clients
{
    /// <summary>
    /// Every method here takes the user's token as an argument. GetUserProjectsPermissionsAsync
    /// calls it authToken and the others call it accessToken. The project check below takes a
    /// nullable projectId, while IProjectPermissionsChecker requires one.
    /// </summary>
    public interface IPermissionsClient
    {
        /// <summary>
        /// Проверить, что пользователь обладает всеми привилегиями из списка
        /// </summary>
        /// <param name="accessToken">Токен доступа</param>
        /// <param name="permissions">Привилегии</param>
        /// <param name="checkStrategy">Стратегия проверки привилегий</param>
        /// <param name="cancellationToken">Токен отмены операции</param>
        Task<bool> CheckUserHasPermissionsAsync(string accessToken, PermissionType[] permissions,
            PermissionCheckStrategy checkStrategy, CancellationToken cancellationToken = default);

        /// <summary>
        /// Проверить, что пользователь обладает всеми привилегиями из списка на указанном проекте
        /// </summary>
        Task<bool> CheckUserHasPermissionsOnProjectAsync(string accessToken, PermissionType[] permissions,
            Guid? projectId, PermissionCheckStrategy checkStrategy, CancellationToken cancellationToken = default);

        /// <summary>
        /// Получить все проекты, на которые у пользователя есть привилегия просмотра
        /// </summary>
        Task<IReadOnlyCollection<Guid>> GetProjectsWithViewPermissionAsync(string accessToken, CancellationToken cancellationToken = default);

        /// <summary>
        /// Получить привилегии по каждому проекту для указанного пользователя
        /// </summary>
        Task<IReadOnlyCollection<ProjectPermissionsModel>> GetUserProjectsPermissionsAsync(
            string authToken, CancellationToken cancellationToken = default);
    }
}
