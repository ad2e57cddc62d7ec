/*
 * Repository contract for global settings. It has asynchronous getters for the file logging,
 * ElasticSearch, syslog, proxy and SSO settings. It has updaters for logger settings, proxy
 * settings, SSO intervals and the whole aggregated settings set. Every method takes a cancellation
 * token.
 */
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.Logging;
using Messages.DataContracts.GlobalSettings;
using AI.Enterprise.Contracts.ServicesSettings.ExternalAuth;

namespace AI.Enterprise.Configuration.Settings;

public interface ISettingsRepository
{
    Task<BuiltinTarget> GetFileLoggingLevelAsync(CancellationToken cancellationToken);
    Task<ElasticSearchTarget> GetElasticSearchSettingsAsync(CancellationToken cancellationToken);
    Task<SyslogTarget> GetSyslogSettingsAsync(CancellationToken cancellationToken);
    Task UpdateLoggerSettingsAsync(LoggerSettings loggerSettings, CancellationToken cancellationToken);
    Task UpdateProxySettingsAsync(ProxySettings proxySettings, CancellationToken cancellationToken);
    Task<ProxySettings> GetProxySettingsAsync(CancellationToken cancellationToken);
    Task UpdateSSOIntervalsAsync(SSOSettings ssoSettings, CancellationToken cancellationToken);
    Task<SSOSettings> GetSSOSettingsAsync(CancellationToken cancellationToken);
    Task UpdateAllSettingsAsync(AggregatedSettings aggregatedSettings, CancellationToken cancellationToken);
}
