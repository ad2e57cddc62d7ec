/*
 * Copies the file logging level from the enterprise logger settings into the log options, and null
 * settings leave the options unchanged.
 */
using Messages.Infrastructure.Configuration;
using AI.Domain.Logging;

namespace AI.Enterprise.Models.Extensions
{
    public static class LogOptionsExtensions
    {
        public static void UpdateByEnterpriseSettings(this LogOptions logOptions, LoggerSettings settings)
        {
            if (settings == null)
                return;
            logOptions.LogLevel = settings.FileLoggingLevel;
        }
    }
}
