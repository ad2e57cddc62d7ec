/*
 * Settings bundle for SettingsRepository.UpdateAllSettingsAsync, where each non-empty string is
 * stored unchanged as a row's JSON Data.
 */
namespace AI.Enterprise.Configuration.Settings;

public sealed class AggregatedSettings
{
    public string? ProxySettings { get; set; }

    public string? BuiltinLoggerSettings { get; set; }

    public string? ElasticLoggerSettings { get; set; }
    
    public string? SyslogLoggerSettings { get; set; }
    
    public IDictionary<Guid, string?>? AuthProviderSettings { get; set; }

    public string? AuthProviderIntervalsSettings { get; set; }
}
