/*
 * Declares a check of an access token's global permissions against a list, combined by a
 * PermissionCheckStrategy.
 */
using System.Threading;
using System.Threading.Tasks;

using AI.Domain.Permission;

namespace AI.Enterprise.Contracts.Clients;

public interface IGlobalPermissionsChecker
{
    public Task<bool> CheckUserHasGlobalPermissionsAsync(string accessToken, PermissionType[] permissions, PermissionCheckStrategy checkStrategy, CancellationToken cancellationToken);
}
