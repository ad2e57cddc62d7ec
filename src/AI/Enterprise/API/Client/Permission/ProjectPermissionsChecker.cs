/*
 * Checks a user's permissions within one project by forwarding to the permissions client's project
 * check. The project id moves from the second argument into the client's projectId position.
 */
using AI.Domain.Permission;
using AI.Enterprise.Contracts.Clients;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.API.Client.Permission;

public class ProjectPermissionsChecker : IProjectPermissionsChecker
{
    private readonly IPermissionsClient _permissionsClient;

    public ProjectPermissionsChecker(IPermissionsClient permissionsClient)
    {
        _permissionsClient = permissionsClient;
    }

    public Task<bool> CheckUserHasProjectPermissionsAsync(string accessToken, Guid projectId, PermissionType[] permissions, PermissionCheckStrategy checkStrategy, CancellationToken cancellationToken)
    {
        return _permissionsClient.CheckUserHasPermissionsOnProjectAsync(accessToken, permissions, projectId, checkStrategy, cancellationToken);
    }
}
