/*
 * Answers whether a user holds permissions without regard to any project, by passing the access
 * token, the permissions and the check strategy straight to the permissions client's check.
 */
using AI.Domain.Permission;
using AI.Enterprise.Contracts.Clients;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.API.Client.Permission;

public class GlobalPermissionsChecker : IGlobalPermissionsChecker
{
    private readonly IPermissionsClient _permissionsClient;

    public GlobalPermissionsChecker(IPermissionsClient permissionsClient)
    {
        _permissionsClient = permissionsClient;
    }

    public Task<bool> CheckUserHasGlobalPermissionsAsync(string accessToken, PermissionType[] permissions, PermissionCheckStrategy checkStrategy, CancellationToken cancellationToken)
    {
        return _permissionsClient.CheckUserHasPermissionsAsync(accessToken,permissions, checkStrategy ,cancellationToken);
    }
}
