/*
 * Builds typed settings objects from IConfiguration and decrypts secret values through
 * ISettingsCryptoProvider as they are read. Database and queue settings take credentials from
 * encrypted UserName and Password keys, and JWT settings take an encrypted Key. Logging settings
 * from three sections are merged into one LoggerSettings, with log levels mapped between the
 * Microsoft and domain enums. Authentication providers are read from the children of AuthProviders
 * and bound by scheme into OpenId, SAML2 or LDAP settings, which are decrypted only on request.
 * Where a secret is read, a missing value makes the getter throw rather than return partial
 * settings.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using AI.Domain;
using AI.Domain.ExternalAuth.Enums;
using AI.Domain.Logging;
using AI.Domain.SettingsProvider;
using AI.Enterprise.Common;
using AI.Enterprise.Configuration.Extensions;
using AI.Enterprise.Contracts.ServicesSettings;
using AI.Enterprise.Contracts.ServicesSettings.Auth;
using AI.Enterprise.Contracts.ServicesSettings.ExternalAuth;
using AI.Enterprise.Contracts.ServicesSettings.Logging;
using Microsoft.Extensions.Configuration;
using AI.Domain.ExternalAuth.Vendor;

#endregion

namespace AI.Enterprise.Configuration.Providers
{
    /// <summary>
    ///     Class provide configuration settings from appsetings files
    /// </summary>
    public class CustomConfigurationProvider : ICustomConfigurationProvider
    {
        private readonly IConfiguration _configuration;
        private readonly ISettingsCryptoProvider _cryptoProvider = null;

        public CustomConfigurationProvider(IConfiguration configuration, ISettingsCryptoProvider cryptoProvider)
        {
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            _cryptoProvider = cryptoProvider ?? throw new ArgumentNullException(nameof(cryptoProvider));
        }

        /// <summary>
        ///     Returns part of configuration containing Database Connection string
        /// </summary>
        public string GetDatabaseConnectionString()
        {
            var configurationSection = _configuration.GetDatabaseSection();

            return GetDatabaseConnectionString(configurationSection);
        }

        /// <summary>
        ///     Returns part of configuration containing Database Connection string
        /// </summary>
        public string GetDatabaseConnectionString(IConfigurationSection section)
        {
            var connectionString = section.GetDatabaseConnectionString();
            // An absent or empty ConnectionString fails with a NullReferenceException that carries
            // a message.
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new NullReferenceException("Database connection string element not set");
            }

            // The check is ordinal, case-sensitive and needs both markers. A string that has both
            // is returned untouched, and the section's UserName and Password keys are not read.
            if (connectionString.Contains("Username=") && connectionString.Contains("Password="))
            {
                return connectionString;
            }

            // Otherwise both encrypted credentials must exist in the same section; they are
            // decrypted and prepended, so "Host=db;Database=app" with UserName u and Password p
            // becomes "Username=u;Password=p;Host=db;Database=app".
            var credentials = GetCredentials(section);
            return $"Username={credentials.Username};Password={credentials.Password};{connectionString}";
        }

        public QueueSettings GetQueueSettings()
        {
            return GetQueueSettings(_configuration.GetQueueSettingsSection());
        }

        public QueueSettings GetQueueSettings(IConfigurationSection section)
        {
            var result = new QueueSettings();
            section.Bind(result);

            // Bind filled the plain fields and copied UserName and Password as stored; these are
            // overwritten with decrypted values, and a missing key for either throws
            // NullReferenceException.
            var credentials = GetCredentials(section);
            result.UserName = credentials.Username;
            result.Password = credentials.Password;

            return result;
        }

        /// <summary>
        ///     Returns part of configuration describing how account token security should be handled by jwt token processor
        /// </summary>
        public JwtSettings GetJwtSettings()
        {
            var result = new JwtSettings();
            var configurationSection = _configuration.GetJwtSettingsSection();
            configurationSection.Bind(result);

            // Bind copied the encrypted Key unchanged; it is replaced with the decrypted value,
            // and a missing Key throws.
            result.Key = GetDecryptedSettingValue(configurationSection, nameof(result.Key));

            return result;
        }

        public Dictionary<string, TimeSpan> GetJwtLifeTimes()
        {
            var result = new Dictionary<string, TimeSpan>();
            var configurationSection = _configuration.GetSection("JwtLifeTimes");
            // Each child key becomes a dictionary entry whose TimeSpan is parsed from text such as
            // "00:30:00"; an absent section gives an empty dictionary.
            configurationSection.Bind(result);

            return result;
        }

        public SplunkSettings GetSplunkSettings()
        {
            var result = new SplunkSettings();
            _configuration.GetSplunkSettingsSection().Bind(result);
            return result;
        }

        public ElasticSearchSettings GetElasticSearchSettings()
        {
            var result = new ElasticSearchSettings();
            _configuration.GetElasticSearchSettingsSection().Bind(result);
            return result;
        }

        /// <summary>
        /// The text log level of each section goes through MapToLogLevel, so a missing or
        /// unrecognised level becomes LogLevel.None for that target.
        /// </summary>
        public LoggerSettings GetLogSettingsAggregate()
        {
            var fileLoggingSettings = GetFileLoggingSettings();
            var elasticSearchSettings = GetElasticSearchSettings();
            var splunkSettings = GetSplunkSettings();

            var result = new LoggerSettings
            {
                FileLoggingLevel = MapToLogLevel(fileLoggingSettings.LogLevel),
                ElasticSearchTarget = new ElasticSearchTarget
                {
                    Host = elasticSearchSettings.Host,
                    Port = elasticSearchSettings.Port,
                    IsEnabled = elasticSearchSettings.IsEnabled,
                    IsStructured = elasticSearchSettings.IsStructured,
                    LogLevel = MapToLogLevel(elasticSearchSettings.LogLevel)
                },
                SplunkTarget = new SplunkTarget
                {
                    Host = splunkSettings.Host,
                    Port = splunkSettings.Port,
                    IsEnabled = splunkSettings.IsEnabled,
                    IsStructured = splunkSettings.IsStructured,
                    LogLevel = MapToLogLevel(splunkSettings.LogLevel)
                }
            };

            FillExtraFields(result.ElasticSearchTarget.ExtraFields);
            FillExtraFields(result.SplunkTarget.ExtraFields);

            return result;
        }

        private void FillExtraFields(IDictionary<string, string> extraFields)
        {
            // An existing AppName entry is kept; only when none is present is the ApiName value
            // added.
            if (!extraFields.ContainsKey("AppName"))
            {
                extraFields.Add("AppName", _configuration.GetApiName());
            }
        }

        public FileLoggingSettings GetFileLoggingSettings()
        {
            var result = new FileLoggingSettings();
            _configuration.GetFileLoggingSettingsSection().Bind(result);
            return result;
        }

        public FileStorageSettings GetFileStorageSettings()
        {
            var result = new FileStorageSettings();
            _configuration.GetFileStorageSettingsSection().Bind(result);
            return result;
        }

        public ScanSchedulerSettings GetScanSchedulerSettings()
        {
            var result = new ScanSchedulerSettings();
            _configuration.GetScanSchedulerSettingsSection().Bind(result);
            return result;
        }

        public SSOSettings GetSSOSettings()
        {
            var result = new SSOSettings();
            _configuration.GetSSOSettingsSection().Bind(result);
            return result;
        }

        /// <summary>
        /// Pairs each Microsoft log level with the domain level of the same severity; Information,
        /// Warning and Critical correspond to Info, Warn and Fatal.
        /// </summary>
        private static readonly Dictionary<Microsoft.Extensions.Logging.LogLevel, LogLevel> _logLevelMapper =
            new Dictionary<Microsoft.Extensions.Logging.LogLevel, LogLevel>()
            {
                { Microsoft.Extensions.Logging.LogLevel.None, LogLevel.None },
                { Microsoft.Extensions.Logging.LogLevel.Trace, LogLevel.Trace },
                { Microsoft.Extensions.Logging.LogLevel.Debug, LogLevel.Debug },
                { Microsoft.Extensions.Logging.LogLevel.Information, LogLevel.Info },
                { Microsoft.Extensions.Logging.LogLevel.Warning, LogLevel.Warn },
                { Microsoft.Extensions.Logging.LogLevel.Error, LogLevel.Error },
                { Microsoft.Extensions.Logging.LogLevel.Critical, LogLevel.Fatal }
            };

        /// <summary>
        /// Inverse of _logLevelMapper; editing one without the other breaks the round trip between
        /// the two enums.
        /// </summary>
        private static readonly Dictionary<LogLevel, Microsoft.Extensions.Logging.LogLevel> _microsoftLogLevelMapper =
            new Dictionary<LogLevel, Microsoft.Extensions.Logging.LogLevel>()
            {
                { LogLevel.None, Microsoft.Extensions.Logging.LogLevel.None },
                { LogLevel.Trace, Microsoft.Extensions.Logging.LogLevel.Trace },
                { LogLevel.Debug, Microsoft.Extensions.Logging.LogLevel.Debug },
                { LogLevel.Info, Microsoft.Extensions.Logging.LogLevel.Information },
                { LogLevel.Warn, Microsoft.Extensions.Logging.LogLevel.Warning },
                { LogLevel.Error, Microsoft.Extensions.Logging.LogLevel.Error },
                { LogLevel.Fatal, Microsoft.Extensions.Logging.LogLevel.Critical }
            };
        
        public LogLevel MapToLogLevel(string level)
        {
            // This TryParse overload is case-sensitive and also accepts numbers. "Warning" gives
            // Warn and "2" parses as Information and gives Info, while "warning" or "Info" fail
            // and give None. A number outside the enum parses but is not in the map, so it also
            // gives None.
            if (!string.IsNullOrEmpty(level) && Enum.TryParse(level, out Microsoft.Extensions.Logging.LogLevel result))
            {
                return _logLevelMapper.TryGetValue(result, out var val) ? val : LogLevel.None;
            }

            return LogLevel.None;
        }
        
        public Microsoft.Extensions.Logging.LogLevel MapToMsLogLevel(LogLevel? level)
        {
            // A null level is looked up as the domain enum's zero value, and any level not in the
            // map gives None.
            return _microsoftLogLevelMapper.TryGetValue(level.GetValueOrDefault(), out var val) ? val : Microsoft.Extensions.Logging.LogLevel.None;
        }

        #region Auth Providers Settings

        /// <summary>
        /// Binds every child of the top-level AuthProviders section, each keyed by provider id. A
        /// child whose Scheme is not OpenId, Saml2 or LDAP throws ArgumentOutOfRangeException,
        /// which aborts the whole call instead of skipping that entry.
        /// </summary>
        public IReadOnlyCollection<AuthProviderConfigurationSettings> GetAuthProvidersSettings(bool decrypt = false)
        {
            var result = new List<AuthProviderConfigurationSettings>();

            var auths = _configuration.GetChildren()
                .Where(x => x.Key == "AuthProviders")
                .SelectMany(x => x.GetChildren());

            foreach (var auth in auths)
            {
                var val = BindAuthProvider(auth, decrypt);

                if (val != null)
                {
                    result.Add(val);
                }
            }

            return result;
        }

        public AuthProviderConfigurationSettings GetAuthProviderSettings(Guid providerId, bool decrypt = false)
        {
            // Keys are compared with ordinal ==, so the child must be named exactly as
            // Guid.ToString() formats the id: lowercase with hyphens. No match gives null through
            // BindAuthProvider.
            var auth = _configuration.GetChildren()
                .Where(x => x.Key == "AuthProviders")
                .SelectMany(x => x.GetChildren())
                .FirstOrDefault(x => x.Key == providerId.ToString());

            return BindAuthProvider(auth, decrypt);
        }

        #endregion


        /// <summary>
        /// The gateway address is the swagger service endpoint, resolved by GetServiceUri with the
        /// caller's HTTP preference.
        /// </summary>
        public string GetGatewayUrl(bool httpPreferred) =>
            _configuration.GetServiceUri(ServiceType.swagger, httpPreferred);

        #region Private

        private AuthProviderConfigurationSettings BindAuthProvider(IConfigurationSection section, bool decrypt)
        {
            if (section == null)
            {
                return null;
            }

            var result = new AuthProviderConfigurationSettings();
            // Binding the whole provider section reads Scheme and the common fields; the switch
            // then fills Settings with a scheme-specific object bound from the Settings child.
            section.Bind(result);

            switch (result.Scheme)
            {
                case AuthProviderScheme.OpenId:
                    result.Settings = GetOpenIdSettings(section, decrypt);
                    break;
                case AuthProviderScheme.Saml2:
                    result.Settings = GetSaml2Settings(section, decrypt);
                    break;
                case AuthProviderScheme.LDAP:
                    result.Settings = GetLdapSettings(section, decrypt);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return result;
        }

        private OpenIdConfigurationSettings GetOpenIdSettings(IConfigurationSection parent, bool decrypt = false)
        {
            var result = new OpenIdConfigurationSettings();

            var child = parent.GetSection("Settings");

            child.Bind(result);

            // Decryption happens only when requested and only for non-blank values, so callers
            // passing false receive the stored text as configured.
            if (decrypt)
            {
                if (!string.IsNullOrWhiteSpace(result.ClientId))
                {
                    result.ClientId = _cryptoProvider.Decrypt(result.ClientId, _configuration);
                }

                if (!string.IsNullOrWhiteSpace(result.ClientSecret))
                {
                    result.ClientSecret = _cryptoProvider.Decrypt(result.ClientSecret, _configuration);
                }
            }

            return result;
        }

        private Saml2ConfigurationSettings GetSaml2Settings(IConfigurationSection parent,
            bool decrypt = false)
        {
            var result = new Saml2ConfigurationSettings();

            var child = parent.GetSection("Settings");

            child.Bind(result);

            // Same rule as for OpenId: only a non-blank password is decrypted, and only on
            // request.
            if (decrypt)
            {
                if (!string.IsNullOrWhiteSpace(result.SigningCertificatePassword))
                {
                    result.SigningCertificatePassword = _cryptoProvider.Decrypt(result.SigningCertificatePassword,
                        _configuration);
                }
            }

            return result;
        }

        private LdapConfigurationSettings GetLdapSettings(IConfigurationSection parent,
            bool decrypt = false)
        {
            var result = new LdapConfigurationSettings();

            var child = parent.GetSection("Settings");

            child.Bind(result);

            // Both the root DN and the root password count as secrets here, each decrypted only
            // when non-blank.
            if (decrypt)
            {
                if (!string.IsNullOrWhiteSpace(result.RootUserDn))
                {
                    result.RootUserDn = _cryptoProvider.Decrypt(result.RootUserDn, _configuration);
                }

                if (!string.IsNullOrWhiteSpace(result.RootUserPassword))
                {
                    result.RootUserPassword = _cryptoProvider.Decrypt(result.RootUserPassword, _configuration);
                }
            }

            return result;
        }

        #endregion

        #region Common

        private CredentialSettings GetCredentials(IConfigurationSection settingsSection)
        {
            // Reads UserName and the key named by CredentialSettings.Password from the same
            // section; both must be present, and both are decrypted.
            var login = GetDecryptedSettingValue(settingsSection, "UserName");

            var password = GetDecryptedSettingValue(settingsSection, nameof(CredentialSettings.Password));

            return new CredentialSettings(login, password);
        }

        /// <summary>
        /// A null section throws ArgumentNullException, and an absent or empty value throws
        /// NullReferenceException naming the setting. The whole configuration is passed to Decrypt
        /// along with the raw value.
        /// </summary>
        private string GetDecryptedSettingValue(IConfigurationSection configSection, string settingName)
        {
            if (configSection == null)
            {
                throw new ArgumentNullException(nameof(configSection));
            }

            var encryptedValue = configSection[settingName];

            if (string.IsNullOrEmpty(encryptedValue))
            {
                throw new NullReferenceException($"{settingName} is empty");
            }

            var decryptedValue = _cryptoProvider.Decrypt(encryptedValue, _configuration);
            return decryptedValue;
        }

        #endregion
    }
}
