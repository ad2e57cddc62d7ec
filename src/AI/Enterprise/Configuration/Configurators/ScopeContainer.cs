/*
 * Maps each service kind to the configuration scopes it works with, all held in one static table
 * built the first time the class is used. Each service's entry is an ordered array of ServiceScope
 * values. Kestrel entries are told apart by a name of the form "service/Kestrel" from
 * GetKestrelScopeName: one for the service itself and one for each other service it lists.
 * GetServiceScopes hands back one service's array, and GetServicesOwnScopes picks the first IsOwn
 * scope from every array. GetAllScopes works from the ScopeType enum alone and never reads the
 * table. The class never changes the table after building it, and its methods need no call order.
 */
using System.Collections.Generic;
using System.Linq;

namespace AI.Enterprise.Configuration.Configurators
{
    /// <summary>
    /// Every member is static, and the table is filled by the static initializer of
    /// _scopesByServices. The first touch of any member therefore builds every service's entry at
    /// once. If building them throws, for example because a service key is listed twice in the
    /// initializer, the error surfaces as a TypeInitializationException on that and every later use
    /// of the class.
    /// </summary>
    public static class ScopeContainer
    {
        /// <summary>
        /// Returns one service's scopes in the exact order the table lists them. The array handed
        /// back is the instance stored in the table, not a copy. A caller that writes into it
        /// changes what every later call returns for that service, and what GetServicesOwnScopes
        /// sees. Callers that need to reorder or filter should work on their own copy.
        /// </summary>
        public static ServiceScope[] GetServiceScopes(ServiceType serviceType)
        {
            // NoService is rejected outright instead of being treated as an unknown key. The table
            // has no entry for it, so without this check it would quietly produce an empty array,
            // the same as any unlisted service.
            if (serviceType == ServiceType.NoService)
            {
                // Raised before any lookup, so NoService never reaches the table or the
                // empty-array fallback below.
                throw new System.ArgumentException(nameof(serviceType));
            }

            // A service with no entry yields a newly allocated empty array rather than null, so
            // callers can loop over the result without a null check. For example, any ServiceType
            // value other than NoService and the sixteen keys in the table comes back with length
            // zero. A hit returns the shared stored array itself.
            return _scopesByServices.TryGetValue(serviceType, out var result) ? result : new ServiceScope[0];
        }

        /// <summary>
        /// Lists every scope kind the ScopeType enum defines, whether or not any service in the
        /// table uses it. The result is rebuilt on every call.
        /// </summary>
        public static ScopeType[] GetAllScopes()
        {
            // NoScope and Kestrel are dropped; in the table, Kestrel only ever appears paired with
            // a per-service name from GetKestrelScopeName, which a bare enum value does not carry.
            // The order follows Enum.GetValues, which sorts by underlying numeric value rather
            // than by declaration order. Adding a new ScopeType member therefore makes it appear
            // here with no other change.
            return System.Enum.GetValues(typeof(ScopeType)).Cast<ScopeType>()
                .Where(x => x != ScopeType.NoScope && x != ScopeType.Kestrel).ToArray();
        }

        /// <summary>
        /// Builds a new dictionary on each call. For each service in the table, it holds the first
        /// ServiceScope whose IsOwn is true, searched in array order. Services where no entry has
        /// IsOwn set are left out entirely rather than mapped to null. Because only the first match
        /// is kept, moving a scope within a service's array can change which one this returns. Keys
        /// cannot collide, since they come straight from the source dictionary.
        /// </summary>
        public static Dictionary<ServiceType, ServiceScope> GetServicesOwnScopes() =>
            _scopesByServices.Select(x => new
                    {Key = x.Key, Value = x.Value.FirstOrDefault(y => y.IsOwn)})
                .Where(x => x.Value != null)
                .ToDictionary(x => x.Key, y => y.Value);
        #region Services

        /// <summary>
        /// Scope table keyed by service; sixteen services are listed. Array order matters, because
        /// GetServiceScopes returns it unchanged and GetServicesOwnScopes takes the first IsOwn
        /// match. The //Common and //Own markers only group lines for readers; no code reads them.
        /// The same ScopeType can be built with different arguments in different services. For
        /// example, JwtSettings gets true for settingsProvider and systemManagement but only the
        /// scope type for authService, so flags belong to a service's entry and not to the scope
        /// type. Kestrel may appear many times in one array with different names; settingsProvider
        /// lists "settingsProvider/Kestrel", "authService/Kestrel" and "gateway/Kestrel". readonly
        /// only fixes the reference, so concurrent readers are fine only while nothing writes into
        /// the dictionary or its arrays.
        /// </summary>
        private static readonly Dictionary<ServiceType, ServiceScope[]> _scopesByServices = new()
        {
            {
                ServiceType.settingsProvider,
                new []
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                    //Own
                    new ServiceScope(ScopeType.JwtSettings, true),
                    new ServiceScope(ScopeType.Logging, true),
                    new ServiceScope(ScopeType.ServiceDiscovery, false),
                    new ServiceScope(ScopeType.DatabaseSettings, true),
                    new ServiceScope(ScopeType.QueueSettings, true),
                    new ServiceScope(ScopeType.Kestrel, false,
                        GetKestrelScopeName(ServiceType.settingsProvider), true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.gateway)),
                    new ServiceScope(ScopeType.InternalCertificate, true),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    new ServiceScope(ScopeType.VaultSettings),
                    new ServiceScope(ScopeType.VaultCredentials, true, null, false, true),
                    new ServiceScope(ScopeType.SplunkSettings, true),
                    new ServiceScope(ScopeType.ElasticSearchSettings, true),
                    new ServiceScope(ScopeType.FileStorageSettings, true),
                    new ServiceScope(ScopeType.AuthProviders, true, null,false , true),
                    new ServiceScope(ScopeType.SSOSettings, true),
                    new ServiceScope(ScopeType.DockerSettings, true),
                    new ServiceScope(ScopeType.StorageSettings, true),
                    new ServiceScope(ScopeType.ScanSchedulerSettings, true),
                }
            },
            {
                ServiceType.authService,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.DatabaseSettings),
                    new ServiceScope(ScopeType.QueueSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    new ServiceScope(ScopeType.ADSettings),
                    //Own
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService), true),

                    new ServiceScope(ScopeType.Kestrel, false,
                        GetKestrelScopeName(ServiceType.settingsProvider)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.gateway)),
                    new ServiceScope(ScopeType.InternalCertificate, true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                    new ServiceScope(ScopeType.RemoveExpiredTokenSettings),
                    new ServiceScope(ScopeType.AuthProviders, false, null,false , true),
                    new ServiceScope(ScopeType.SSOSettings),
                    new ServiceScope(ScopeType.DockerSettings),
                }
            },
            {
                ServiceType.gateway,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.QueueSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    //Own
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.gateway), true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                }
            },
            {
                ServiceType.filesStore,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.QueueSettings),
                    //Own
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.filesStore),
                        true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.settingsProvider)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.projectManagement)),
                    new ServiceScope(ScopeType.InternalCertificate, true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                    new ServiceScope(ScopeType.FileStorageSettings),
                    new ServiceScope(ScopeType.StorageSettings)
                }
            },
            {
                ServiceType.notificationsService,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.QueueSettings),
                    //Own
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.notificationsService),
                        true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.InternalCertificate, true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                }
            },
            {
                ServiceType.projectManagement,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.QueueSettings),
                    new ServiceScope(ScopeType.DatabaseSettings),
                    new ServiceScope(ScopeType.WatchdogSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    //Own
                    new ServiceScope(ScopeType.Kestrel, false,
                        GetKestrelScopeName(ServiceType.projectManagement), true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.InternalCertificate, true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.filesStore)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.descriptionsService)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.gateway)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.settingsProvider)),
                    new ServiceScope(ScopeType.Kestrel, false,
                        GetKestrelScopeName(ServiceType.changeHistoryService)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.scanScheduler)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.licensing)),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings)
                }
            },
            {
                ServiceType.issueTracker,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.DatabaseSettings),
                    new ServiceScope(ScopeType.QueueSettings),
                    //Own
                    new ServiceScope(ScopeType.TrackerSettings, true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.issueTracker),
                        true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.settingsProvider)),

                    new ServiceScope(ScopeType.InternalCertificate, true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                }
            },
            {
                ServiceType.updateServer,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.QueueSettings),
                    new ServiceScope(ScopeType.UpdateBackgroundTasksSettings),
                    new ServiceScope(ScopeType.FusServerSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    //Own
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.updateServer),
                        true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.projectManagement)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.settingsProvider)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.gateway)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.scanScheduler)),
                    new ServiceScope(ScopeType.ProxySettings),
                    new ServiceScope(ScopeType.InternalCertificate, true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                }
            },
            {
                ServiceType.uiApi,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.QueueSettings),
                    //Own
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.uiApi), true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.InternalCertificate, true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                }
            },
            {
                ServiceType.dbTool,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                    new ServiceScope(ScopeType.DatabaseSettings),
                    new ServiceScope(ScopeType.ADSettings),
                    new ServiceScope(ScopeType.Logging),
                }
            },
            {   ServiceType.changeHistoryService,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.QueueSettings),
                    new ServiceScope(ScopeType.DatabaseSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    //Own
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.changeHistoryService),
                        true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.InternalCertificate, true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                }
            },
            {
                ServiceType.systemManagement,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, true),
                    new ServiceScope(ScopeType.JwtSettings, true),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.DatabaseSettings, true),
                    new ServiceScope(ScopeType.QueueSettings, true),
                    new ServiceScope(ScopeType.TrackerSettings, true),
                    new ServiceScope(ScopeType.CertificateValidCheck),
                    new ServiceScope(ScopeType.InternalCertificateValidCheck),
                    //Own
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.systemManagement),
                        true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.Kestrel, false,
                        GetKestrelScopeName(ServiceType.changeHistoryService)),
                    new ServiceScope(ScopeType.Kestrel, false,
                        GetKestrelScopeName(ServiceType.descriptionsService)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.filesStore)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.issueTracker)),
                    new ServiceScope(ScopeType.Kestrel, false,
                        GetKestrelScopeName(ServiceType.notificationsService)),
                    new ServiceScope(ScopeType.Kestrel, false,
                        GetKestrelScopeName(ServiceType.projectManagement)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.scanScheduler)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.settingsProvider)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.updateServer)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.uiApi)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.licensing)),
                    new ServiceScope(ScopeType.ProxySettings, true),
                    new ServiceScope(ScopeType.InternalCertificate, true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                    new ServiceScope(ScopeType.VaultCredentials, true)
                }
            },
            {
                ServiceType.scanScheduler,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.QueueSettings),
                    new ServiceScope(ScopeType.DatabaseSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    //Own
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.scanScheduler),
                        true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.Kestrel, false,
                        GetKestrelScopeName(ServiceType.changeHistoryService)),
                    new ServiceScope(ScopeType.Kestrel, false,
                        GetKestrelScopeName(ServiceType.projectManagement)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.settingsProvider)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.licensing)),
                    new ServiceScope(ScopeType.ScanSchedulerSettings),
                    new ServiceScope(ScopeType.InternalCertificate, true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                }
            },
            {
                ServiceType.descriptionsService,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.QueueSettings),
                    new ServiceScope(ScopeType.DatabaseSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    //Own
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.descriptionsService),
                        true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.settingsProvider)),
                    new ServiceScope(ScopeType.ProxySettings),
                    new ServiceScope(ScopeType.CveFeedSettings),
                    new ServiceScope(ScopeType.InternalCertificate, true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                }
            },
            {
                ServiceType.licensing,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.ServiceDiscovery),
                    new ServiceScope(ScopeType.QueueSettings),
                    new ServiceScope(ScopeType.DatabaseSettings),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    //Own
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.licensing), true),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.authService)),
                    new ServiceScope(ScopeType.Kestrel, false, GetKestrelScopeName(ServiceType.settingsProvider)),
                    new ServiceScope(ScopeType.InternalCertificate, true),
                    new ServiceScope(ScopeType.SplunkSettings),
                    new ServiceScope(ScopeType.ElasticSearchSettings),
                    new ServiceScope(ScopeType.DockerSettings)
                }
            },
            {
                ServiceType.vaultMigrator,
                new[]
                {
                    //Common
                    new ServiceScope(ScopeType.JwtSettings),
                    new ServiceScope(ScopeType.Logging),
                    new ServiceScope(ScopeType.JwtLifetimes),
                    new ServiceScope(ScopeType.DatabaseSettings),
                    //Own
                    new ServiceScope(ScopeType.ProxySettings, true),
                    new ServiceScope(ScopeType.TrackerSettings, true),
                    new ServiceScope(ScopeType.Kestrel, false,
                        GetKestrelScopeName(ServiceType.settingsProvider)),
                    new ServiceScope(ScopeType.ConfigurationCertificate, false),
                }
            }
        };

        #endregion

        /// <summary>
        /// Builds the name that tells Kestrel entries apart: the service enum member's name, a
        /// slash, then the text of ScopeType.Kestrel. For example, ServiceType.licensing gives
        /// "licensing/Kestrel". It is a static method, not a field, so the initializer of
        /// _scopesByServices can call it whatever their textual order. Every named Kestrel entry in
        /// the table takes its name from here, so changing the format renames all of them at once.
        /// </summary>
        private static string GetKestrelScopeName(ServiceType serviceType) => $"{serviceType}/{ScopeType.Kestrel}";
    }
}
