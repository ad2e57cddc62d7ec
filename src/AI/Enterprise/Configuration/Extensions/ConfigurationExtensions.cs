/*
 * Reads named values and sections from an IConfiguration, binds typed certificate and
 * service-discovery settings, and resolves a service's endpoint URI. Endpoint lookup goes through
 * GetServiceUri, which tries HTTPS, HTTP and generic URI keys built by
 * KestrelEndpointHttpsPathsKeeper, in an order set by the HTTP preference. GetServicePort parses
 * that result, and GetCurrentServiceUri retries it with the service type parsed from ApiName. No
 * accessor keeps state, so each call sees the configuration as it is at that moment.
 */
#nullable enable

#region Using Directives

using System;
using System.Diagnostics;
using AI.Enterprise.Contracts.ServicesSettings;
using AI.Enterprise.Contracts.ServicesSettings.Certificate;
using Microsoft.Extensions.Configuration;

#endregion

namespace AI.Enterprise.Configuration.Extensions
{
    public static class ConfigurationExtensions
    {
        public static ServiceType GetServiceType(this IConfiguration configuration)
        {
            // When ApiName is missing or names no ServiceType member, TryParse fails and the
            // enum's zero value is returned instead of an error. The match is case-sensitive, and
            // a numeric string is also accepted.
            Enum.TryParse(GetApiName(configuration), out ServiceType serviceType);
            return serviceType;
        }

        public static string GetServiceTypeAsString(this IConfiguration configuration)
        {
            return GetServiceType(configuration).ToString();
        }

        public static string GetApiName(this IConfiguration configuration)
        {
            // Returns null when the key is absent, which GetServiceType turns into the enum's zero
            // value.
            return configuration["ApiName"];
        }

        /// <summary>
        /// Consul's address from the ConsulSettings section; null when Consul is not configured.
        /// </summary>
        public static string? GetConsulUri(this IConfiguration configuration)
        {
            return configuration.GetSection(nameof(ConsulSettings)).Get<ConsulSettings>()?.Uri;
        }

        /// <summary>
        /// Consul's access token; a missing or malformed token gives Guid.Empty.
        /// </summary>
        public static Guid GetConsulToken(this IConfiguration configuration)
        {
            Guid.TryParse(configuration.GetSection(nameof(ConsulSettings)).Get<ConsulSettings>()?.Token, out var token);
            return token;
        }

        public static string? GetApplicationName(this IConfiguration configuration)
        {
            return configuration["ApplicationName"];
        }

        public static IConfigurationSection GetDatabaseSection(this IConfiguration configuration)
        {
            return configuration.GetSection("DatabaseSettings");
        }

        public static string GetDatabaseConnectionString(this IConfigurationSection configuration)
        {
            return configuration["ConnectionString"];
        }

        public static IConfigurationSection GetQueueSettingsSection(this IConfiguration configuration)
        {
            return configuration.GetSection("QueueSettings");
        }

        /// <summary>
        /// Returns section with JwtSettings value.
        /// </summary>
        public static IConfigurationSection GetJwtSettingsSection(this IConfiguration configuration)
        {
            return configuration.GetSection("JwtSettings");
        }

        /// <summary>
        ///     Returns part of configuration describing what urls would consul client use to maintain microservices
        /// </summary>
        public static ServiceDiscoverySettings GetServiceDiscoverySettings(this IConfiguration configuration)
        {
            var result = new ServiceDiscoverySettings();
            var configurationSection = configuration.GetSection("ServiceDiscovery");
            // Bind only sets properties whose keys exist, so a missing ServiceDiscovery section
            // yields an instance with its constructor defaults rather than null.
            configurationSection.Bind(result);
            return result;
        }

        /// <summary>
        /// Returns the first non-empty value among up to four keys for serviceType. With
        /// httpIsPreferred false the order is HTTPS, HTTP, then the generic URI key; with true it
        /// is HTTP, HTTPS, then the generic key. If none is set, the last lookup's result is
        /// returned, which is null when that key is absent.
        /// </summary>
        public static string GetServiceUri(this IConfiguration configuration,
            ServiceType serviceType = ServiceType.None, bool httpIsPreferred = false)
        {
            // Starting from empty rather than null lets the IsNullOrEmpty check below go on to the
            // HTTPS key when HTTP is not preferred.
            var uri = string.Empty;

            if (httpIsPreferred)
            {
                uri = configuration[KestrelEndpointHttpsPathsKeeper.GetHttpUriConfigPath(serviceType)];
            }

            if (string.IsNullOrEmpty(uri))
            {
                uri = configuration[KestrelEndpointHttpsPathsKeeper.GetHttpsUriConfigPath(serviceType)];
            }

            // Skipped when HTTP was preferred, because the HTTP key was already tried first;
            // otherwise HTTP is the fallback after HTTPS.
            if (string.IsNullOrEmpty(uri) && !httpIsPreferred)
            {
                uri = configuration[KestrelEndpointHttpsPathsKeeper.GetHttpUriConfigPath(serviceType)];
            }

            if (string.IsNullOrEmpty(uri))
            {
                uri = configuration[KestrelEndpointHttpsPathsKeeper.GetUriConfigPath(serviceType)];
            }

            return uri;
        }

        public static int? GetServicePort(this IConfiguration configuration,
            ServiceType serviceType = ServiceType.None)
        {
            var uri = GetServiceUri(configuration, serviceType, false);

            // A null URI throws ArgumentNullException and a relative or malformed one throws
            // UriFormatException; both are traced and become a null port instead of propagating.
            try
            {
                var bString = new Uri(uri);
                return bString.Port;
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
            }

            return default(int?);
        }

        /// <summary>
        /// Looks first under the keys for ServiceType.None, and only when that yields nothing under
        /// the keys for the type parsed from ApiName.
        /// </summary>
        public static string GetCurrentServiceUri(this IConfiguration configuration)
        {
            var uri = GetServiceUri(configuration, ServiceType.None, false);

            if (string.IsNullOrEmpty(uri))
            {
                var serviceType = GetServiceType(configuration);

                uri = GetServiceUri(configuration, serviceType, false);
            }

            return uri;
        }

        public static CertificateSettings GetConfigurationCertificateSettings(this IConfiguration configuration)
        {
            var result = new CertificateSettings();
            // Binds into a fresh instance, so a missing section gives default property values, not
            // null.
            var configCertificateSection = configuration.GetSection($"ConfigurationCertificate");
            configCertificateSection.Bind(result);
            return result;
        }

        public static CertificateSettings GetSSlCertificateSettings(this IConfiguration configuration)
        {
            // GetValue<bool> gives false for an absent key, so ConfigurationCertificate is used
            // unless UseInternalCertificate is explicitly true.
            var isUseInternalCertificate = configuration.GetValue<bool>("UseInternalCertificate");

            var result = new CertificateSettings();

            var certificateSection =
                configuration.GetSection(isUseInternalCertificate
                    ? "InternalCertificate"
                    : "ConfigurationCertificate");

            certificateSection.Bind(result);

            return result;
        }

        public static bool GetUseInternalCertificateSettings(this IConfiguration configuration)
        {
            return configuration.GetValue<bool>("UseInternalCertificate");
        }

        /// <summary>
        ///     Returns section with Splunk Settings value.
        /// </summary>
        public static IConfigurationSection GetSplunkSettingsSection(this IConfiguration configuration)
        {
            return configuration.GetSection("SplunkSettings");
        }

        /// <summary>
        ///     Returns section with Elastic Settings value.
        /// </summary>
        public static IConfigurationSection GetElasticSearchSettingsSection(this IConfiguration configuration)
        {
            return configuration.GetSection("ElasticSearchSettings");
        }

        /// <summary>
        ///     Returns section with File Logger Settings value.
        /// </summary>
        public static IConfigurationSection GetFileLoggingSettingsSection(this IConfiguration configuration)
        {
            return configuration.GetSection("FileLoggingSettings");
        }
        
        /// <summary>
        ///     Returns section with File Storage Settings value.
        /// </summary>
        public static IConfigurationSection GetFileStorageSettingsSection(this IConfiguration configuration)
        {
            return configuration.GetSection("FileStorageSettings");
        }

        /// <summary>
        ///     Returns section with Scan Scheduler Settings value.
        /// </summary>
        public static IConfigurationSection GetScanSchedulerSettingsSection(this IConfiguration configuration)
        {
            return configuration.GetSection("ScanSchedulerSettings");
        }
        
        /// <summary>
        ///     Returns section with SSO Settings value.
        /// </summary>
        public static IConfigurationSection GetSSOSettingsSection(this IConfiguration configuration)
        {
            return configuration.GetSection("SSOSettings");
        }
        
        public static IConfigurationSection GetAuthProviderSettingsSection(this IConfiguration configuration, Guid providerId)
        {
            // Guid.ToString() writes 32 hex digits in hyphenated groups; configuration key lookup
            // ignores case, so the id matches however its letters are cased in the source.
            return configuration.GetSection($"AuthProviders:{providerId}:Settings");
        }
    }
}
