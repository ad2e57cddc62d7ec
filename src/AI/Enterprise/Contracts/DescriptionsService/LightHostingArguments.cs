/*
 * Builds the command line for starting a process in light mode. The constants hold the flag names,
 * and GetRunArguments writes each flag followed by its value into one string. Both paths are
 * wrapped in double quotes so that spaces inside them stay within a single argument.
 */
using AI.Common.PathUtils;
using Microsoft.Extensions.Logging;
using ConfigurationLogLevel = Messages.Infrastructure.Configuration.LogLevel;

namespace AI.Enterprise.Contracts.DescriptionsService
{
    public static class LightHostingArguments
    {
        public const string LightRun = "--light";
        public const string FeedFolderPath = "--feed-folder";
        public const string Port = "--port";
        public const string LogFilePath = "--log-path";
        public const string LogLevel = "--log-level";

        /// <summary>
        /// Maps the configuration log level onto the logging framework's levels. None and any
        /// unlisted value become Error rather than the framework's None.
        /// </summary>
        private static Microsoft.Extensions.Logging.LogLevel LogLevelConvert(ConfigurationLogLevel logLevel) =>
            logLevel switch
            {
                ConfigurationLogLevel.None        => Microsoft.Extensions.Logging.LogLevel.Error,
                ConfigurationLogLevel.Trace       => Microsoft.Extensions.Logging.LogLevel.Trace,
                ConfigurationLogLevel.Debug       => Microsoft.Extensions.Logging.LogLevel.Debug,
                ConfigurationLogLevel.Info        => Microsoft.Extensions.Logging.LogLevel.Information,
                ConfigurationLogLevel.Warn        => Microsoft.Extensions.Logging.LogLevel.Warning,
                ConfigurationLogLevel.Error       => Microsoft.Extensions.Logging.LogLevel.Error,
                ConfigurationLogLevel.Critical    => Microsoft.Extensions.Logging.LogLevel.Critical,
                _ => Microsoft.Extensions.Logging.LogLevel.Error
            };

        public static string GetRunArguments(int port, SystemPath feedsFolder, SystemPath logPath, ConfigurationLogLevel logLevel)
        {
            // The result begins with a space. For example, port 5000 with Info yields "--port
            // 5000" and ends with "--log-level Information", since the enum prints its name.
            return $" {LightRun} {Port} {port} {FeedFolderPath} \"{feedsFolder}\" {LogFilePath} \"{logPath}\" {LogLevel} {LogLevelConvert(logLevel)}";
        }
    }
}
