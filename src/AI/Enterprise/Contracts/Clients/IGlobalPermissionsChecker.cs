/*
 * Contract that checks whether the user behind an access token holds the given global permissions,
 * combined by the chosen check strategy.
 */
using AI.Domain.Permission;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.Contracts.Clients
{
    public interface IGlobalPermissionsChecker
    {
        Task<bool> CheckUserHasGlobalPermissionsAsync(
            string accessToken,
            PermissionType[] permissions,
            PermissionCheckStrategy checkStrategy,
            CancellationToken cancellationToken);
    }
}
