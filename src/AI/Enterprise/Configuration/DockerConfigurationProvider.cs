/*
 * Decorates another settings provider, replacing host names with the host held in the Docker
 * settings stored in Consul. Most members pass straight through to the wrapped provider. Only the
 * section-based database and queue getters and GetGatewayUrl read the stored settings and rewrite
 * the host. Each of those calls fetches the settings from Consul again and blocks the caller until
 * the read completes.
 */
using AI.Enterprise.Configuration.Interfaces;
using AI.Enterprise.Contracts.SettingsProvider;
using AI.Logging.Contracts;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AI.Enterprise.Configuration
{
    public sealed class DockerConfigurationProvider : ICustomConfigurationProvider
    {
        private readonly ICustomConfigurationProvider _wrapped;
        private readonly IDockerSettingsStore _store;

        public DockerConfigurationProvider(ICustomConfigurationProvider wrapped, IDockerSettingsStore store)
        {
            _wrapped = wrapped;
            _store = store;
        }
        public string GetDatabaseConnectionString()
        {
            // Goes straight to the wrapped provider, so this overload returns the configured host
            // unchanged; only the section overload rewrites it.
            return _wrapped.GetDatabaseConnectionString();
        }

        public string GetDatabaseConnectionString(IConfigurationSection section)
        {
            var connectionString = _wrapped.GetDatabaseConnectionString(section);

            var dockerSettings = _store.GetSettingsAsync().GetAwaiter().GetResult();

            // Replaces every Host=value; segment, e.g.
            // Username=u;Password=p;Host=db-01.local;Port=5432 becomes
            // Username=u;Password=p;Host=<docker host>;Port=5432. A Host value at the very end
            // with no trailing semicolon, or one holding other characters such as a colon, is left
            // as it was.
            return Regex.Replace(connectionString, @"Host=(\w|-|\.)+;", "Host=" + dockerSettings.Host + ";");
        }

        public QueueSettings GetQueueSettings()
        {
            // Pass-through: the Docker host is not applied here.
            return _wrapped.GetQueueSettings();
        }

        public QueueSettings GetQueueSettings(IConfigurationSection section)
        {
            var queueSettings = _wrapped.GetQueueSettings(section);

            var dockerSettings = _store.GetSettingsAsync().GetAwaiter().GetResult();
            // Host is overwritten whatever the bound section held.
            queueSettings.Host = dockerSettings.Host;
            return queueSettings;
        }

        public JwtSettings GetJwtSettings()
        {
            return _wrapped.GetJwtSettings();
        }

        public Dictionary<string, TimeSpan> GetJwtLifeTimes()
        {
            return _wrapped.GetJwtLifeTimes();
        }

        public LoggingSettings GetLoggingSettings()
        {
            return _wrapped.GetLoggingSettings();
        }

        public SplunkSettings GetSplunkSettings()
        {
            return _wrapped.GetSplunkSettings();
        }

        public ElasticSearchSettings GetElasticSearchSettings()
        {
            return _wrapped.GetElasticSearchSettings();
        }

        public LogSettings GetLogSettingsAggregate()
        {
            return _wrapped.GetLogSettingsAggregate();
        }
        public AI.Logging.Contracts.LogLevel MapToLogLevel(string level)
        {
            return _wrapped.MapToLogLevel(level);
        }

        public Microsoft.Extensions.Logging.LogLevel MapToMsLogLevel(AI.Logging.Contracts.LogLevel? level)
        {
            return _wrapped.MapToMsLogLevel(level);
        }

        public FileStorageSettings GetFileStorageSettings()
        {
            return _wrapped.GetFileStorageSettings();
        }

        public ScanSchedulerSettings GetScanSchedulerSettings()
        {
            return _wrapped.GetScanSchedulerSettings();
        }

        public SSOSettings GetSSOSettings()
        {
            return _wrapped.GetSSOSettings();
        }

        public IEnumerable<AuthProviderWithSettings> GetAuthProvidersSettings(bool decrypt = false)
        {
            return _wrapped.GetAuthProvidersSettings(decrypt);
        }

        public AuthProviderWithSettings GetAuthProviderSettings(Guid providerId, bool decrypt = false)
        {
            return _wrapped.GetAuthProviderSettings(providerId, decrypt);
        }

        public string GetGatewayUrl(bool httpPreferred)
        {
            var baseUri = _wrapped.GetGatewayUrl(httpPreferred);

            var dockerSettings = _store.GetSettingsAsync().GetAwaiter().GetResult();
            return Regex.Replace(baseUri, @"http(s)?://(\w|-|\.)+(:\d+)?", $"http$1://{dockerSettings.Host}$3");
        }
    }
}
