using System;
using System.Collections.Generic;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.SettingsProvider;
using AI.Logging.Contracts;
using Microsoft.Extensions.Configuration;

namespace AI.Enterprise.Configuration
{
    /// <summary>
    /// Contract for reading typed settings from configuration. The overloads without a section
    /// argument read the provider's default section. Those taking an IConfigurationSection read
    /// from the section passed in.
    /// </summary>
    public interface ICustomConfigurationProvider
    {
        /// <summary>
        /// Gets database connection string.
        /// </summary>
        string GetDatabaseConnectionString();

        /// <summary>
        /// Gets database connection string.
        /// </summary>
        string GetDatabaseConnectionString(IConfigurationSection section);

        /// <summary>
        /// Gets message queue settings.
        /// </summary>
        QueueSettings GetQueueSettings();

        
        /// <summary>
        /// Gets message queue settings.
        /// </summary>
        QueueSettings GetQueueSettings(IConfigurationSection section);

        /// <summary>
        /// Gets JWT settings.
        /// </summary>
        JwtSettings GetJwtSettings();

        /// <summary>
        /// Gets JWT lifetime settings.
        /// </summary>
        Dictionary<string, TimeSpan> GetJwtLifeTimes();

        /// <summary>
        /// Gets Logging settings.
        /// </summary>
        LoggingSettings GetLoggingSettings();

        /// <summary>
        /// Gets Splunk log settings.
        /// </summary>
        SplunkSettings GetSplunkSettings();

        /// <summary>
        /// Gets ElasticSearch settings.
        /// </summary>
        ElasticSearchSettings GetElasticSearchSettings();

        /// <summary>
        /// Gets Log settings
        /// </summary>
        LogSettings GetLogSettingsAggregate();

        /// <summary>
        /// Maps string value to LogLevel.
        /// </summary>
        LogLevel MapToLogLevel(string level);

        /// <summary>
        /// Maps LogLevel to ms LogLevel
        /// </summary>
        Microsoft.Extensions.Logging.LogLevel MapToMsLogLevel(LogLevel? level);
        
        /// <summary>
        /// Gets File storage settings.
        /// </summary>
        FileStorageSettings GetFileStorageSettings();
        
        /// <summary>
        /// Gets Scan scheduler settings.
        /// </summary>
        ScanSchedulerSettings GetScanSchedulerSettings();

        /// <summary>
        /// Gets SSO settings.
        /// </summary>
        SSOSettings GetSSOSettings();

        /// <summary>
        /// Returns every configured auth provider. When decrypt is false, stored values come back
        /// as they are held in configuration, still encrypted.
        /// </summary>
        IEnumerable<AuthProviderWithSettings> GetAuthProvidersSettings(bool decrypt = false);

        /// <summary>
        /// Returns a single provider by its id. The decrypt flag has the same meaning as in
        /// GetAuthProvidersSettings.
        /// </summary>
        AuthProviderWithSettings GetAuthProviderSettings(Guid providerId, bool decrypt = false);

        /// <summary>
        /// The httpPreferred flag chooses which gateway URL the caller prefers when more than one
        /// scheme is configured.
        /// </summary>
        string GetGatewayUrl(bool httpPreferred);
    }
}
