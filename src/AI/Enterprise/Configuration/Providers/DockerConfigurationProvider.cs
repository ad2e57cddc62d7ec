/*
 * Wraps another ICustomConfigurationProvider and puts the host from IDockerSettingsStore into the
 * database connection string, the queue settings and the gateway URL; all other calls pass
 * straight through. Each such call blocks on GetSettingsAsync, so a changed host is seen the next
 * time settings are requested. Only the overloads that take a section apply the host override; the
 * parameterless database and queue getters are forwarded unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AI.Domain.ExternalAuth.Vendor;
using AI.Domain.Logging;
using AI.Domain.SettingsProvider;
using AI.Enterprise.Configuration.Interfaces;
using AI.Enterprise.Contracts.ServicesSettings;
using AI.Enterprise.Contracts.ServicesSettings.Auth;
using AI.Enterprise.Contracts.ServicesSettings.ExternalAuth;
using AI.Enterprise.Contracts.ServicesSettings.Logging;

#nullable enable
using Microsoft.Extensions.Configuration;

namespace AI.Enterprise.Configuration.Providers;

public sealed class DockerConfigurationProvider : ICustomConfigurationProvider
{
    private readonly IDockerSettingsStore _store;
    private readonly ICustomConfigurationProvider _wrapped;

    public DockerConfigurationProvider(ICustomConfigurationProvider wrapped, IDockerSettingsStore store)
    {
        _wrapped = wrapped;
        _store = store;
    }

    public string GetDatabaseConnectionString() => _wrapped.GetDatabaseConnectionString();

    public string GetDatabaseConnectionString(IConfigurationSection section)
    {
        var fromAppSettings = _wrapped.GetDatabaseConnectionString(section);
        var settings = _store.GetSettingsAsync().GetAwaiter().GetResult();
        // Rewrites every Host=value; pair whose value consists of letters, digits, underscores,
        // hyphens or dots. With store host pg, "Host=db-1.local;Database=app" becomes
        // "Host=pg;Database=app". A Host pair at the end with no trailing semicolon does not match
        // and is left unchanged.
        return Regex.Replace(fromAppSettings, @"Host=(\w|-|\.)+;", "Host=" + settings.Host + ";");
    }

    public QueueSettings GetQueueSettings() => _wrapped.GetQueueSettings();

    public QueueSettings GetQueueSettings(IConfigurationSection section)
    {
        var fromAppSettings = _wrapped.GetQueueSettings(section);
        var settings = _store.GetSettingsAsync().GetAwaiter().GetResult();
        // Only Host is replaced; credentials and other fields keep the wrapped provider's values.
        fromAppSettings.Host = settings.Host;

        return fromAppSettings;
    }

    public JwtSettings GetJwtSettings() => _wrapped.GetJwtSettings();

    public Dictionary<string, TimeSpan> GetJwtLifeTimes() => _wrapped.GetJwtLifeTimes();

    public FileLoggingSettings GetFileLoggingSettings() => _wrapped.GetFileLoggingSettings();

    public SplunkSettings GetSplunkSettings() => _wrapped.GetSplunkSettings();

    public ElasticSearchSettings GetElasticSearchSettings() => _wrapped.GetElasticSearchSettings();

    public LoggerSettings GetLogSettingsAggregate() => _wrapped.GetLogSettingsAggregate();

    public LogLevel MapToLogLevel(string level) => _wrapped.MapToLogLevel(level);

    public Microsoft.Extensions.Logging.LogLevel MapToMsLogLevel(LogLevel? level) => _wrapped.MapToMsLogLevel(level);

    public FileStorageSettings GetFileStorageSettings() => _wrapped.GetFileStorageSettings();

    public ScanSchedulerSettings GetScanSchedulerSettings() => _wrapped.GetScanSchedulerSettings();

    public SSOSettings GetSSOSettings() => _wrapped.GetSSOSettings();

    public IReadOnlyCollection<AuthProviderConfigurationSettings> GetAuthProvidersSettings(bool decrypt = false) =>
        _wrapped.GetAuthProvidersSettings(decrypt);

    public AuthProviderConfigurationSettings? GetAuthProviderSettings(Guid providerId, bool decrypt = false) =>
        _wrapped.GetAuthProviderSettings(providerId, decrypt);

    public string GetGatewayUrl(bool httpPreferred)
    {
        var settings = _store.GetSettingsAsync().GetAwaiter().GetResult();
        // HTTP uses the store's HttpPort and HTTPS uses its PublicApiAndUiPort.
        return httpPreferred
            ? MakeUriString(Uri.UriSchemeHttp, settings.Host, 80, settings.HttpPort)
            : MakeUriString(Uri.UriSchemeHttps, settings.Host, 443, settings.PublicApiAndUiPort);
    }

    private static string MakeUriString(string scheme, string host, ushort defaultPort, ushort port)
        => port != defaultPort ? $"{scheme}://{host}:{port}" : $"{scheme}://{host}";
}
