/*
 * Reads typed settings objects from an IConfiguration tree and decrypts the secret values in them.
 * Most getters find a section through extension methods, bind it onto a new settings object and
 * return it. Database, queue and JWT settings also pass their credentials or key through
 * GetDecryptedSettingValue, which rejects blank values before calling the crypto provider. Auth
 * providers are listed under the AuthProviders section, bound per scheme and decrypted only on
 * request. Two static tables translate between the logging library's levels and
 * Microsoft.Extensions.Logging levels.
 */
using AI.Enterprise.Contracts.SettingsProvider;
using AI.Enterprise.Configuration.Extensions;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using AI.Logging.Contracts;
using Microsoft.Extensions.Logging;
using AI.Enterprise.Contracts;
using Newtonsoft.Json;
using System.Security.Cryptography;

namespace AI.Enterprise.Configuration
{
    /// <summary>
    /// Implements the settings interface straight from configuration; DockerConfigurationProvider
    /// wraps an instance of it to rewrite hosts.
    /// </summary>
    public class CustomConfigurationProvider : ICustomConfigurationProvider
    {
        private readonly IConfiguration _configuration;
        private readonly ISettingsCryptoProvider _cryptoProvider;

       
        public CustomConfigurationProvider(IConfiguration configuration, ISettingsCryptoProvider cryptoProvider)
        {
            // Both dependencies are required, so a null argument fails here rather than at the
            // first settings read.
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            _cryptoProvider = cryptoProvider ?? throw new ArgumentNullException(nameof(cryptoProvider));
        }

        public string GetDatabaseConnectionString()
        {
            var section = _configuration.GetDatabaseSection();
            return GetDatabaseConnectionString(section);
        }
        /// <summary>
        /// Prepends decrypted credentials to the configured string. Example: UserName decrypts to
        /// app, Password to pw and the string is Host=db;Port=5432, so the result is
        /// Username=app;Password=pw;Host=db;Port=5432. A missing or empty string throws
        /// NullReferenceException, and so do empty credential values.
        /// </summary>
        public string GetDatabaseConnectionString(IConfigurationSection section)
        {
            var connStr = section.GetDatabaseConnectionString();

            if (string.IsNullOrEmpty(connStr))
            {
                throw new NullReferenceException("Database connection string element not set");
            }

            // add credentials
            var credentials = GetCredentials(section);

            var connectionString = $"Username={credentials.Username};Password={credentials.Password};{connStr}";
            return connectionString;
        }

        public QueueSettings GetQueueSettings()
        {
            var queueSettingsSection = _configuration.GetQueueSettingsSection();
            return GetQueueSettings(queueSettingsSection);
        }

        public QueueSettings GetQueueSettings(IConfigurationSection section)
        {
            // Binding fills the host and other plain fields; any UserName and Password bound from
            // the section are then replaced with decrypted values, so the encrypted text is not
            // returned.
            var queueSettings = new QueueSettings();
            // bind host
            section.Bind(queueSettings);

            // add credentials
            var credentials = GetCredentials(section);
            queueSettings.UserName = credentials.Username;
            queueSettings.Password = credentials.Password;

            return queueSettings;
        }

        public JwtSettings GetJwtSettings()
        {
            var jwtSettings = new JwtSettings();
            var jwtSection = _configuration.GetJwtSettingsSection();
            jwtSection.Bind(jwtSettings);

            // Bind copies the encrypted Key first; here it is overwritten with the decrypted
            // value, and an empty Key throws.
            jwtSettings.Key = GetDecryptedSettingValue(jwtSection, nameof(jwtSettings.Key));

            return jwtSettings;
        }

        public Dictionary<string, TimeSpan> GetJwtLifeTimes()
        {
            var jwtLifeTimes = new Dictionary<string, TimeSpan>();
            // Each child key becomes a dictionary entry and its value is converted to TimeSpan,
            // e.g. Access: 00:15:00 gives a 15-minute entry; a missing section leaves the
            // dictionary empty.
            _configuration.GetSection("JwtLifeTimes").Bind(jwtLifeTimes);

            return jwtLifeTimes;
        }

        public SplunkSettings GetSplunkSettings()
        {
            // Plain bindings like this one do no decryption, so every value in these sections
            // reaches the caller as stored.
            var splunkSettings = new SplunkSettings();
            var settingsSection = _configuration.GetSplunkSettingsSection();
            settingsSection.Bind(splunkSettings);

            return splunkSettings;
        }

        public ElasticSearchSettings GetElasticSearchSettings()
        {
            var elasticSearchSettings = new ElasticSearchSettings();
            var settingsSection = _configuration.GetElasticSearchSettingsSection();
            settingsSection.Bind(elasticSearchSettings);

            return elasticSearchSettings;
        }

        public LogSettings GetLogSettingsAggregate()
        {
            var logSettings = new LogSettings();
            var loggingSettings = GetLoggingSettings();

            // A missing LogLevel or Default, or a name that does not parse, gives LogLevel.None.
            logSettings.Level = MapToLogLevel(loggingSettings.LogLevel?.Default);
            logSettings.Targets.Add(GetSplunkSettings());
            logSettings.Targets.Add(GetElasticSearchSettings());
            // Tags every target with the API name unless the target's settings already hold an
            // AppName, so a configured value wins.
            foreach (var item in logSettings.Targets)
            {
                if (!item.ExtraFields.ContainsKey("AppName"))
                    item.ExtraFields.Add("AppName", _configuration.GetApiName());
            }

            return logSettings;
        }

        public LoggingSettings GetLoggingSettings()
        {
            var logSettings = new LoggingSettings();
            var settingsSection = _configuration.GetLoggingSettingsSection();
            settingsSection.Bind(logSettings);

            return logSettings;
        }
        public FileStorageSettings GetFileStorageSettings()
        {
            var fileStorageSettings = new FileStorageSettings();
            var settingsSection = _configuration.GetFileStorageSettingsSection();
            settingsSection.Bind(fileStorageSettings);

            return fileStorageSettings;
        }

        public ScanSchedulerSettings GetScanSchedulerSettings()
        {
            var scanSchedulerSettings = new ScanSchedulerSettings();
            var settingsSection = _configuration.GetScanSchedulerSettingsSection();
            settingsSection.Bind(scanSchedulerSettings);

            return scanSchedulerSettings;
        }

        public SSOSettings GetSSOSettings()
        {
            var ssoSettings = new SSOSettings();
            var settingsSection = _configuration.GetSSOSettingsSection();
            settingsSection.Bind(ssoSettings);

            return ssoSettings;
        }

        public IEnumerable<AuthProviderWithSettings> GetAuthProvidersSettings(bool decrypt = false)
        {
            var allProviders = new List<AuthProviderWithSettings>();

            // The top-level key must match exactly and case-sensitively; each child of
            // AuthProviders is one provider entry.
            var topConfigSections = _configuration.GetChildren().Where(x => x.Key == "AuthProviders");
            var configSections = topConfigSections.SelectMany(x => x.GetChildren());
            foreach (var configSection in configSections)
            {
                // An entry with an unknown scheme throws from BindAuthProvider, which stops the
                // whole listing instead of skipping that entry.
                var item = BindAuthProvider(configSection, decrypt);
                if (item != null)
                {
                    allProviders.Add(item);
                }
            }

            return allProviders;
        }
        public AuthProviderWithSettings GetAuthProviderSettings(Guid providerId, bool decrypt = false)
        {
            // Same lookup as GetAuthProvidersSettings, but only one entry is bound, so a bad
            // scheme in another entry does not affect this call.
            var topConfigSections = _configuration.GetChildren().Where(x => x.Key == "AuthProviders");
            var configSections = topConfigSections.SelectMany(x => x.GetChildren());
            // Child keys are compared with the Guid's default lowercase hyphenated form, so an
            // entry keyed in upper case or without hyphens is not found and the method returns
            // null.
            var configSection = configSections.FirstOrDefault(x => x.Key == providerId.ToString());

            var provider = BindAuthProvider(configSection, decrypt);
            return provider;
        }

        public string GetGatewayUrl(bool httpPreferred)
        {
            var url = _configuration.GetServiceUri(ServiceType.gateway, httpPreferred);
            return url;
        }

        /// <summary>
        /// Binds the common fields first so Scheme is known, then binds the nested Settings
        /// subsection into the class for that scheme. A null section returns null; any scheme other
        /// than the three handled throws ArgumentOutOfRangeException.
        /// </summary>
        private AuthProviderWithSettings BindAuthProvider(IConfigurationSection section, bool decrypt)
        {
            if (section == null)
            {
                return null;
            }

            var item = new AuthProviderWithSettings();
            section.Bind(item);
            switch (item.Scheme)
            {
                case AuthProviderScheme.OpenIdConnect:
                    item.Settings = GetOpenIdSettings(section, decrypt);
                    break;
                case AuthProviderScheme.Saml2:
                    item.Settings = GetSaml2Settings(section, decrypt);
                    break;
                case AuthProviderScheme.Ldap:
                    item.Settings = GetLdapSettings(section, decrypt);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return item;
        }

        private OpenIdSettings GetOpenIdSettings(IConfigurationSection parent, bool decrypt = false)
        {
            var settings = new OpenIdSettings();
            parent.GetSection("Settings").Bind(settings);

            // With decrypt false the encrypted ClientId and ClientSecret are returned as stored;
            // blank values are never sent to the crypto provider.
            if (decrypt)
            {
                if (!string.IsNullOrWhiteSpace(settings.ClientId))
                {
                    settings.ClientId = _cryptoProvider.Decrypt(settings.ClientId, _configuration);
                }

                if (!string.IsNullOrWhiteSpace(settings.ClientSecret))
                {
                    settings.ClientSecret = _cryptoProvider.Decrypt(settings.ClientSecret, _configuration);
                }
            }

            return settings;
        }

        private Saml2Settings GetSaml2Settings(IConfigurationSection parent, bool decrypt = false)
        {
            var settings = new Saml2Settings();
            parent.GetSection("Settings").Bind(settings);

            if (decrypt)
            {
                // Only the signing certificate password is decrypted; the other SAML2 fields are
                // returned as bound.
                if (!string.IsNullOrWhiteSpace(settings.SigningCertificatePassword))
                {
                    settings.SigningCertificatePassword = _cryptoProvider.Decrypt(settings.SigningCertificatePassword, _configuration);
                }
            }

            return settings;
        }

        private LdapSettings GetLdapSettings(IConfigurationSection parent, bool decrypt = false)
        {
            var settings = new LdapSettings();
            parent.GetSection("Settings").Bind(settings);

            if (decrypt)
            {
                // Both the root user DN and its password are decrypted, each only when it is not
                // blank.
                if (!string.IsNullOrWhiteSpace(settings.RootUserDn))
                {
                    settings.RootUserDn = _cryptoProvider.Decrypt(settings.RootUserDn, _configuration);
                }
                if (!string.IsNullOrWhiteSpace(settings.RootUserPassword))
                {
                    settings.RootUserPassword = _cryptoProvider.Decrypt(settings.RootUserPassword, _configuration);
                }
            }

            return settings;
        }
        private CredentialSettings GetCredentials(IConfigurationSection settingsSection)
        {
            var userName = GetDecryptedSettingValue(settingsSection, "UserName");
            var password = GetDecryptedSettingValue(settingsSection, "Password");

            var credentials = new CredentialSettings(userName, password);
            return credentials;
        }

        /// <summary>
        /// Shared by the credentials and the JWT key. A null section throws ArgumentNullException
        /// and a null or empty value throws NullReferenceException naming the setting, so a
        /// misconfiguration fails at read time and no empty secret goes to the crypto provider.
        /// </summary>
        private string GetDecryptedSettingValue(IConfigurationSection configSection, string settingName)
        {
            if (configSection == null) {
                throw new ArgumentNullException(nameof(configSection));
            }

            var settingValue = configSection[settingName];
            if (string.IsNullOrEmpty(settingValue))
            {
                throw new NullReferenceException(settingName + " is empty");
            }

            // The configuration is passed along, though SettingsCertificateCryptoProvider does not
            // read it.
            return _cryptoProvider.Decrypt(settingValue, _configuration);
        }

        /// <summary>
        /// Maps Microsoft levels onto the logging library's levels; two names differ: Information
        /// becomes Info and Critical becomes Fatal.
        /// </summary>
        private static Dictionary<Microsoft.Extensions.Logging.LogLevel, AI.Logging.Contracts.LogLevel> _logLevelMapper = new Dictionary<Microsoft.Extensions.Logging.LogLevel, AI.Logging.Contracts.LogLevel>()
        {
            { Microsoft.Extensions.Logging.LogLevel.None,       AI.Logging.Contracts.LogLevel.None },
            { Microsoft.Extensions.Logging.LogLevel.Trace,      AI.Logging.Contracts.LogLevel.Trace },
            { Microsoft.Extensions.Logging.LogLevel.Debug,      AI.Logging.Contracts.LogLevel.Debug },
            { Microsoft.Extensions.Logging.LogLevel.Information,AI.Logging.Contracts.LogLevel.Info },
            { Microsoft.Extensions.Logging.LogLevel.Warning,    AI.Logging.Contracts.LogLevel.Warning },
            { Microsoft.Extensions.Logging.LogLevel.Error,      AI.Logging.Contracts.LogLevel.Error },
            { Microsoft.Extensions.Logging.LogLevel.Critical,   AI.Logging.Contracts.LogLevel.Fatal },
        };

        /// <summary>
        /// Parses a Microsoft level name case-sensitively, e.g. Information gives Info and Critical
        /// gives Fatal, while information, an unknown name or null gives None. Numeric text also
        /// parses, so 3 gives Warning, while 42 parses but has no mapping and gives None.
        /// </summary>
        public AI.Logging.Contracts.LogLevel MapToLogLevel(string level)
        {
            Microsoft.Extensions.Logging.LogLevel msLogLevel;
            if (!string.IsNullOrEmpty(level))
            {
                var result = Enum.TryParse<Microsoft.Extensions.Logging.LogLevel>(level, out msLogLevel);
                return result && _logLevelMapper.ContainsKey(msLogLevel) ? _logLevelMapper[msLogLevel] : AI.Logging.Contracts.LogLevel.None;
            }
            return AI.Logging.Contracts.LogLevel.None;
        }

        /// <summary>
        /// Reverse of _logLevelMapper, used by MapToMsLogLevel.
        /// </summary>
        private static Dictionary<AI.Logging.Contracts.LogLevel, Microsoft.Extensions.Logging.LogLevel> _mslogLevelMapper = new Dictionary<AI.Logging.Contracts.LogLevel, Microsoft.Extensions.Logging.LogLevel>()
        {
            { AI.Logging.Contracts.LogLevel.None,       Microsoft.Extensions.Logging.LogLevel.None },
            { AI.Logging.Contracts.LogLevel.Trace,      Microsoft.Extensions.Logging.LogLevel.Trace },
            { AI.Logging.Contracts.LogLevel.Debug,      Microsoft.Extensions.Logging.LogLevel.Debug },
            { AI.Logging.Contracts.LogLevel.Info,       Microsoft.Extensions.Logging.LogLevel.Information },
            { AI.Logging.Contracts.LogLevel.Warning,    Microsoft.Extensions.Logging.LogLevel.Warning },
            { AI.Logging.Contracts.LogLevel.Error,      Microsoft.Extensions.Logging.LogLevel.Error },
            { AI.Logging.Contracts.LogLevel.Fatal,      Microsoft.Extensions.Logging.LogLevel.Critical },
        };

        /// <summary>
        /// Null and any level absent from the table both give Microsoft's None.
        /// </summary>
        public Microsoft.Extensions.Logging.LogLevel MapToMsLogLevel(AI.Logging.Contracts.LogLevel? level)
        {
            if (level.HasValue) {
                return _mslogLevelMapper.ContainsKey(level.Value) ? _mslogLevelMapper[level.Value] : Microsoft.Extensions.Logging.LogLevel.None;
            }
            return Microsoft.Extensions.Logging.LogLevel.None;
        }
    }
}
