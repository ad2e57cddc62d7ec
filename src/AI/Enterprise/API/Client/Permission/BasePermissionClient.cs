/*
 * Base class for API clients that cache permission lookups. It builds the HTTP client with retry
 * settings whose third flag follows useRefreshAuthorization, and hands caching by key to an
 * injected cache manager. Subclasses call GetCachedAsync to read through the cache and
 * ResetCacheAsync to drop one key.
 */
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Security.Caching;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace AI.Enterprise.API.Client.Permission;

public abstract class BasePermissionClient : BaseApiHttpClient
{
    private readonly IPermissionsCacheManager _permissionsCacheManager;

    protected BasePermissionClient(IAuthorizationProvider authProvider,
        IPermissionsCacheManager permissionsCacheManager,
        ILogger logger,
        HttpClientSettings settings = default,
        bool useRefreshAuthorization = true) : base(authProvider, logger, settings,
        new RetryHttpRequestSettings(null, true, useRefreshAuthorization))
    {
        // A null cache manager fails here at construction instead of at the first cached call.
        _permissionsCacheManager = permissionsCacheManager ?? throw new ArgumentNullException(nameof(permissionsCacheManager));

        InitializeHttpClient(AuthProvider, settings);
    }

    protected Task<T> GetCachedAsync<T>(string key, Func<Task<T>> getEntries)
    {
        return _permissionsCacheManager.GetCachedAsync<T>(key, getEntries);
    }

    protected Task ResetCacheAsync(string key)
    {
        return _permissionsCacheManager.ResetCachedAsync(new[] { key });
    }
}
