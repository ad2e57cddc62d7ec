/*
 * Keeps a fixed table of the configuration scopes that each service type reads, and answers three
 * queries over it. GetServiceScopes returns one service's list, which ConfigurationCacheService
 * filters to choose the sections it caches. GetAllScopes lists every scope type for the case where
 * no service type is set. GetServicesOwnScopes picks, per service, the scope flagged IsOwn. The
 * table is built once in the static initializer and this class never changes it, so every call
 * sees the same data and order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AI.Enterprise.Configuration.Containers;

public static class ScopeContainer
{
    /// <summary>
    /// Per-service scope lists, keyed by every ServiceType except None and gateway. One ScopeType
    /// can carry different flags in different services: DatabaseSettings passes needRuntimeReload:
    /// true under backend but not under authService, filesStore or notificationsService. Each of
    /// backend, authService, swagger, filesStore and notificationsService lists one Kestrel entry
    /// naming itself with true as the fourth argument, plus entries naming other services' Kestrel
    /// sections; backend, for example, names authService, filesStore, notificationsService and
    /// swagger. Array order matters: GetServicesOwnScopes takes the first IsOwn match, and the
    /// cache writes sections in this order.
    /// </summary>
    private static readonly Dictionary<ServiceType, ServiceScope[]> _scopesByServices =
        new Dictionary<ServiceType, ServiceScope[]>
        {
            {
                ServiceType.backend, new[]
                {
                    new ServiceScope(ScopeType.AuthProviders, needRuntimeReload: true, isPublic: true),
                    new ServiceScope(ScopeType.CertificateValidCheck),
                    new ServiceScope(ScopeType.ConfigurationCertificate, needRuntimeReload: true),
                    new ServiceScope(ScopeType.CveFeedSettings),
                    new ServiceScope(ScopeType.DatabaseSettings, needRuntimeReload: true),
                    new ServiceScope(ScopeType.DockerSettings, needRuntimeReload: true),
                    new ServiceScope(ScopeType.FileStorageSettings, needRuntimeReload: true),
                    new ServiceScope(ScopeType.InternalCertificate, needRuntimeReload: true),
                    new ServiceScope(ScopeType.InternalCertificateValidCheck),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    new ServiceScope(ScopeType.JwtSettings, needRuntimeReload: true),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.CasgateSettings),
                    new ServiceScope(ScopeType.QueueSettings, needRuntimeReload: true),
                    new ServiceScope(ScopeType.ScanSchedulerSettings, needRuntimeReload: true),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.StorageSettings, needRuntimeReload: true),
                    new ServiceScope(ScopeType.TrackerSettings, needRuntimeReload: true),
                    new ServiceScope(ScopeType.VaultCredentials, needRuntimeReload: true, isPublic: true),
                    new ServiceScope(ScopeType.WatchdogSettings),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.backend), true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.filesStore)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.notificationsService)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.swagger)),
                }
            },
            {
                ServiceType.authService, new[]
                {
                    new ServiceScope(ScopeType.ConfigurationCertificate),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.FileLoggingSettings),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.DatabaseSettings),
                    new ServiceScope(ScopeType.QueueSettings),
                    new ServiceScope(ScopeType.CasgateSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    new ServiceScope(ScopeType.ADSettings),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService), true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.swagger)),
                    new ServiceScope(ScopeType.InternalCertificate, needRuntimeReload: true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                    new ServiceScope(ScopeType.RemoveExpiredTokenSettings),
                    new ServiceScope(ScopeType.AuthCodeSettings),
                    new ServiceScope(ScopeType.AuthProviders),
                    new ServiceScope(ScopeType.AuthProviders, isPublic: true),
                    new ServiceScope(ScopeType.SSOSettings),
                    new ServiceScope(ScopeType.DockerSettings),
                    new ServiceScope(ScopeType.IPAddresses, needRuntimeReload: true),
                }
            },
            {
                ServiceType.swagger, new[]
                {
                    new ServiceScope(ScopeType.ConfigurationCertificate),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.FileLoggingSettings),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.DockerSettings),
                    new ServiceScope(ScopeType.QueueSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.swagger), true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                }
            },
            {
                ServiceType.filesStore, new[]
                {
                    new ServiceScope(ScopeType.ConfigurationCertificate),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.FileLoggingSettings),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.DockerSettings),
                    new ServiceScope(ScopeType.DatabaseSettings),
                    new ServiceScope(ScopeType.QueueSettings),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.filesStore), true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.InternalCertificate, needRuntimeReload: true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                    new ServiceScope(ScopeType.FileStorageSettings),
                    new ServiceScope(ScopeType.StorageSettings),
                }
            },
            {
                ServiceType.notificationsService, new[]
                {
                    new ServiceScope(ScopeType.ConfigurationCertificate),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.FileLoggingSettings),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.DockerSettings),
                    new ServiceScope(ScopeType.DatabaseSettings),
                    new ServiceScope(ScopeType.QueueSettings),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.notificationsService), true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.InternalCertificate, needRuntimeReload: true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                }
            },
            {
                ServiceType.dbTool, new[]
                {
                    new ServiceScope(ScopeType.ConfigurationCertificate),
                    new ServiceScope(ScopeType.DatabaseSettings),
                    new ServiceScope(ScopeType.ADSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.FileLoggingSettings),
                }
            },
            {
                ServiceType.vaultMigrator, new[]
                {
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.FileLoggingSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    new ServiceScope(ScopeType.DatabaseSettings),
                    new ServiceScope(ScopeType.ProxySettings, needRuntimeReload: true),
                    new ServiceScope(ScopeType.TrackerSettings, needRuntimeReload: true),
                    new ServiceScope(ScopeType.ConfigurationCertificate),
                }
            },
        };

    /// <param name="serviceType"/>
    /// <exception cref="ArgumentException">
    /// <paramref name="serviceType"/> is <see cref="ServiceType.None"/>.
    /// </exception>
    public static IReadOnlyCollection<ServiceScope> GetServiceScopes(ServiceType serviceType)
    {
        // default here is ServiceType.None, the first enum member with value 0, so only None is
        // rejected; an undefined numeric value cast to ServiceType passes this check and gets an
        // empty list from the lookup below.
        if (serviceType == default)
        {
            // Passing default as the message gives a null message, so the exception carries the
            // framework's default text plus the parameter name.
            throw new ArgumentException(default, nameof(serviceType));
        }

        // Service types with no table entry get an empty array, not an exception; for example
        // ServiceType.gateway returns no scopes, so the cache service writes a file holding an
        // empty JSON object for it.
        return _scopesByServices.GetValueOrDefault(serviceType, Array.Empty<ServiceScope>());
    }

    /// <summary>
    /// Lists every ScopeType in enum value order except None and Kestrel, apart from the table. It
    /// includes scopes no service lists, such as UpdateBackgroundTasksSettings and
    /// FusServerSettings, and it ignores NoCache. Since Kestrel is dropped, a cache saved for
    /// ServiceType.None holds no "&lt;service&gt;:Kestrel" sections. A new list is built on each
    /// call.
    /// </summary>
    public static IReadOnlyCollection<ScopeType> GetAllScopes() =>
        Enum.GetValues<ScopeType>()
            .Where(x => x is not ScopeType.None and not ScopeType.Kestrel)
            .ToList();

    /// <summary>
    /// For each service type, takes the first scope whose IsOwn is set; later flagged scopes in the
    /// same array are ignored, and service types with none are left out of the dictionary. Keys
    /// cannot collide because they come from the table's own keys. The result is rebuilt on every
    /// call.
    /// </summary>
    public static IReadOnlyDictionary<ServiceType, ServiceScope> GetServicesOwnScopes() =>
        _scopesByServices
            .Select(x => new
            {
                ServiceType = x.Key,
                Scope = x.Value.FirstOrDefault(y => y.IsOwn)
            })
            .Where(x => x.Scope != null)
            .ToDictionary(x => x.ServiceType, y => y.Scope);

    /// <summary>
    /// Builds a Kestrel scope name from the enum member name; for example ServiceType.filesStore
    /// gives "filesStore/Kestrel". ConfigurationCacheService turns the slash into ':', the
    /// configuration path separator, and then reads only the part before it, so the whole top-level
    /// "filesStore" section is cached.
    /// </summary>
    private static string GetKestrelScopeName(ServiceType serviceType) => $"{serviceType}/{ScopeType.Kestrel}";
}
