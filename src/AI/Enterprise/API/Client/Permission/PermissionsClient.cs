/*
 * HTTP client for permission queries under api/auth/users. The main constructor pairs an
 * EmptyAuthorizationProvider with retry settings. Its token-taking methods read the user id from
 * the access token's subject and send that same token with the request. The constructor in the
 * ApplicationClient region authorizes through a JWT token provider instead, and the Guid overloads
 * call the API without a per-call token.
 */
using AI.Domain.Permission;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.API.Client.Helpers;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Models.Permission;
using AI.Enterprise.Security.Jwt;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.API.Client.Permission;

public class PermissionsClient : BaseApiHttpClient, IPermissionsClient, IIntegrationPermissionsClient
{
    private readonly ITokenReader _tokenReader;

    public PermissionsClient(ITokenReader tokenReader, ILogger<PermissionsClient> logger, IApiUrlProvider apiUrlProvider)
        : this(new HttpClientSettings(true, false, null, null), new EmptyAuthorizationProvider(apiUrlProvider.ApiUrl), tokenReader, logger)
    {
    }

    private PermissionsClient(HttpClientSettings settings, IAuthorizationProvider authProvider, ITokenReader tokenReader, ILogger logger)
        : base(authProvider, logger, settings, new RetryHttpRequestSettings(null, true, false))
    {
        InitializeHttpClient(AuthProvider, settings);
        _tokenReader = tokenReader;
    }

    public Task<bool> CheckUserHasPermissionsAsync(string accessToken, PermissionType[] permissions, PermissionCheckStrategy checkStrategy, CancellationToken cancellationToken = new ())
    {
        // A null project id is how a check without project scope is expressed.
        return CheckUserHasPermissionsOnProjectAsync(accessToken, permissions, null, checkStrategy, cancellationToken);
    }

    #region ApplicationClient
    public PermissionsClient(ITokenProvider tokenProvider, ILogger logger, string apiUrl)
        : base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), logger)
    {
        InitializeHttpClient(AuthProvider);
    }
    #endregion

    public async Task<bool> CheckUserHasPermissionsOnProjectAsync(string accessToken, PermissionType[] permissions, Guid? projectId, PermissionCheckStrategy checkStrategy, CancellationToken cancellationToken = new())
    {
        // The token's subject supplies the user id in the route, and the token itself is also sent
        // with the request.
        var userId = _tokenReader.GetSubject(accessToken);
        var model = new CheckPermissionRequestModel
        {
            Permissions = permissions,
            ProjectId = projectId,
            PermissionCheckStrategy = checkStrategy
        };

        return await PostDataAsync<CheckPermissionRequestModel,bool>($"api/auth/users/{userId}/checkPermissions",model, null, DataType.Json, accessToken, cancellationToken);
    }

    public Task<IReadOnlyCollection<Guid>> GetProjectsWithViewPermissionAsync(string accessToken, CancellationToken cancellationToken = new())
    {
        var userId = _tokenReader.GetSubject(accessToken);
        var queryParameters = new List<KeyValuePair<string, string>>(1)
        {
            new("permissions", PermissionType.ViewProject.ToString())
        };
        return GetDataAsync<IReadOnlyCollection<Guid>>($"api/auth/users/{userId}/projects", queryParameters, DataType.Json, accessToken, cancellationToken);
    }

    public Task<IReadOnlyCollection<ProjectPermissionsModel>> GetUserProjectsPermissionsAsync(string authToken, CancellationToken cancellationToken = new())
    {
        var userId = _tokenReader.GetSubject(authToken);
        // This overload uses the same route as the Guid overload below. Here the user comes from
        // the token and the token is sent; there the id is given and no token is passed.
        return GetDataAsync<IReadOnlyCollection<ProjectPermissionsModel>>($"api/auth/users/{userId}/permissions/projects", null, DataType.Json, authToken, cancellationToken);
    }

    public Task<IReadOnlyCollection<PermissionType>> GetUserGlobalPermissionsAsync(Guid userId, CancellationToken cancellationToken = new())
    {
        return GetDataAsync<IReadOnlyCollection<PermissionType>>($"api/auth/users/{userId}/permissions", null, DataType.Json, cancellationToken: cancellationToken);
    }

    public Task<IReadOnlyCollection<ProjectPermissionsModel>> GetUserProjectsPermissionsAsync(Guid userId, CancellationToken cancellationToken = new())
    {
        return GetDataAsync<IReadOnlyCollection<ProjectPermissionsModel>>($"api/auth/users/{userId}/permissions/projects", null, DataType.Json, cancellationToken: cancellationToken);
    }
}
