/*
 * Answers permission questions for the user identified by a bearer token. The token's subject
 * becomes the user id, and that id keys cached permission lists fetched from the gateway's auth
 * endpoints. User-wide permissions are checked first. Project checks fall back to a per-project
 * list, and the any-role check walks every project where the user can view content. Each fetch
 * goes through the base class's GetCachedAsync and GetDataAsync with the caller's token.
 */
using AI.Domain.Permission;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Security.Caching;
using AI.Enterprise.Security.Extensions;
using AI.Enterprise.Security.Jwt;
using Microsoft.Extensions.Logging;

namespace AI.Enterprise.API.Client.Permission;

public sealed class PermissionCheckerClientByToken : BasePermissionClient, IPermissionCheckerClientByToken
{
    private readonly ITokenReader _tokenReader;

    /// <summary>
    /// Takes the API base address from the configurator's gateway URI and hands everything on to
    /// the other constructor.
    /// </summary>
    public PermissionCheckerClientByToken(IPermissionsCacheManager permissionsCacheManager, ITokenReader tokenReader,
        ILogger<PermissionCheckerClientByToken> logger, IConfigurator configurator)
        : this(permissionsCacheManager, tokenReader, logger, configurator.GetGatewayUri())
    {
    }

    /// <summary>
    /// The authorization provider is built from the URL alone, and each call below passes the
    /// caller's authToken to GetDataAsync explicitly.
    /// </summary>
    public PermissionCheckerClientByToken(IPermissionsCacheManager permissionsCacheManager, ITokenReader tokenReader,
        ILogger logger, string apiUrl) : base(
        new EmptyAuthorizationProvider(apiUrl), permissionsCacheManager, logger,
        new HttpClientSettings(true),
        false)
    {
        _tokenReader = tokenReader;
    }

    public async Task<bool> CheckUserHasPermissionsAsync(string authToken, PermissionType[] permissions,
        PermissionComparisonType comparisonType = PermissionComparisonType.AllPermissions, CancellationToken cancellationToken = default)
    {
        var userId = _tokenReader.GetSubject(authToken);
        // The cache key depends only on the token's subject, so different tokens for the same user
        // share one cached permission list.
        var cacheKey = CacheKeys.GetUserPermissionsKey(userId);

        var grantedPermissions = await GetCachedAsync(cacheKey,
            () => GetDataAsync<IReadOnlyCollection<PermissionType>>($"api/auth/users/{userId}/permissions", null,
                authToken: authToken, cancellationToken: cancellationToken));

        // AllPermissions needs every requested permission granted; any other comparison value
        // needs just one. Example: requested {A, B} and granted {A} gives false for AllPermissions
        // and true otherwise. An empty request array gives true for All and false for Any.
        return comparisonType == PermissionComparisonType.AllPermissions
            ? permissions.All(x => grantedPermissions.Any(y => y == x))
            : permissions.Any(x => grantedPermissions.Any(y => y == x));
    }

    public Task<bool> CheckUserHasPermissionInAnyRoleAsync(string authToken, PermissionType permission,
        PermissionComparisonType comparisonType = PermissionComparisonType.AllPermissions, CancellationToken cancellationToken = default)
    {
        return CheckUserHasPermissionInAnyRoleAsync(authToken, new[] {permission}, comparisonType, cancellationToken);
    }

    public async Task<bool> CheckUserHasPermissionInAnyRoleAsync(string authToken, PermissionType[] permissions,
        PermissionComparisonType comparisonType = PermissionComparisonType.AllPermissions, CancellationToken cancellationToken = default)
    {
        // A user-wide grant answers at once; otherwise the projects are tried one by one and the
        // first matching project returns true.
        var has = await CheckUserHasPermissionsAsync(authToken, permissions, comparisonType, cancellationToken);

        if (has)
            return true;

        // Passes resetCache false, but agent and access-token scopes still get a refetched list
        // inside that call.
        var projectsId = await GetProjectsWithViewPermissionAsync(authToken, false, cancellationToken);

        foreach (var projectId in projectsId)
        {
            // Each project check repeats the user-wide check, which reads the same cache key as
            // the check above.
            has = await CheckUserHasProjectPermissionsAsync(authToken, projectId, permissions, comparisonType, cancellationToken);

            if (has)
                return true;
        }

        return false;
    }

    public async Task<bool> CheckUserHasProjectPermissionsAsync(string authToken, Guid projectId, PermissionType[] permissions,
        PermissionComparisonType comparisonType = PermissionComparisonType.AllPermissions, CancellationToken cancellationToken = default)
    {
        // A user-wide grant counts for every project, so the project-specific list is fetched only
        // when that check fails.
        var has = await CheckUserHasPermissionsAsync(authToken, permissions, comparisonType, cancellationToken);

        if (has)
            return true;

        var userId = _tokenReader.GetSubject(authToken);
        // This key includes the project id, so each project's list is cached on its own.
        var cacheKey = CacheKeys.GetUserProjectPermissionsKey(userId, projectId);

        var grantedPermissions = await GetCachedAsync(cacheKey,
            () => GetDataAsync<IReadOnlyCollection<PermissionType>>($"api/auth/users/{userId}/permissions/{projectId}",
                null, authToken: authToken, cancellationToken: cancellationToken));

        return comparisonType == PermissionComparisonType.AllPermissions
            ? permissions.All(x => grantedPermissions.Any(y => y == x))
            : permissions.Any(x => grantedPermissions.Any(y => y == x));
    }

    public async Task<IReadOnlyCollection<Guid>> GetProjectsWithViewPermissionAsync(string authToken, bool resetCache = false,
        CancellationToken cancellationToken = default)
    {
        var userId = _tokenReader.GetSubject(authToken);
        var userProjectsKey = CacheKeys.GetUserProjectsKey(userId);
        var authScopeType = _tokenReader.GetAuthScopeType(authToken);

        // Agent and access-token scopes always drop the cached project list first, so they get a
        // fresh fetch on every call; resetCache does the same for other scopes.
        if (resetCache || authScopeType.IsAgent() || authScopeType.IsAccessToken())
            await ResetCacheAsync(userProjectsKey);

        // Joining with "&permissions=" would turn several types into repeated query parameters;
        // with only ViewContent the value is that one type.
        return await GetCachedAsync(userProjectsKey,
            () => GetDataAsync<IReadOnlyCollection<Guid>>($"api/auth/users/{userId}/projects",
                new Dictionary<string, string>
                {
                    {
                        "permissions",
                        string.Join("&permissions=", new[] { PermissionType.ViewContent })
                    }
                }, authToken: authToken, cancellationToken: cancellationToken));
    }

    public async Task<IReadOnlyCollection<ProjectPermissions>> GetUserProjectsPermissionsAsync(string authToken, CancellationToken cancellationToken = default)
    {
	    var userId = _tokenReader.GetSubject(authToken);
	    // This key takes only the user id, so one entry holds the breakdown for all of the user's
	    // projects.
	    var cacheKey = CacheKeys.GetUserProjectPermissionsKey(userId);

	    return await GetCachedAsync(cacheKey, () => GetDataAsync<IReadOnlyCollection<ProjectPermissions>>($"api/auth/users/{userId}/permissions/projects",
		    null, authToken: authToken, cancellationToken: cancellationToken));
    }
}
