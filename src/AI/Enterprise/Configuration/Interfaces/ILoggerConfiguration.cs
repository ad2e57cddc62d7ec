/*
 * Asynchronously returns aggregated logger settings and takes a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.Logging;

namespace AI.Enterprise.Configuration.Interfaces;

public interface ILoggerConfiguration
{
    Task<LoggerSettings> GetAggregatedLogSettingsAsync(CancellationToken cancellationToken);
}
