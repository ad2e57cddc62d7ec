using System;
using System.Threading;
using SettingsFileService = AI.Domain.Logic.Implementations.SettingsFileService;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.Localization;
using AI.ScanAgent.Common;
using AI.ScanAgent.Common.BaseScanAgent;
using AI.ScanAgent.Common.Options;
using AI.ScanAgent.Common.Services;
using Microsoft.Extensions.Logging;

namespace AI.ScanAgent
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var exitCode = ScanConsoleRunner.PrepareAgent(args);
            if (exitCode != ParserExitCodes.Ok)
            {
                return exitCode;
            }

            return Run();
        }

        /// <summary>
        /// Runs the task of the parsed command line (CommandParameters): -v prints the component
        /// versions, any other task runs against the server. The console client's start
        /// (src/AI/Aisa) runs its command line here too. With --sync it waits for the other
        /// instances first. BuildInfo.IsUpdatesSuppressed keeps the self-update host
        /// (Common/UpdateHost) off.
        /// </summary>
        public static int Run()
        {
            if (CommandParameters.Version)
            {
                foreach (var version in new VersionProvider().GetComponentVersions().Values)
                {
                    Console.WriteLine(version);
                }

                return ParserExitCodes.Ok;
            }

            if (!TryGetLogLevel(CommandParameters.LogLevel, out var logLevel))
            {
                Console.WriteLine($"Exitcode {ExitCodes.InvalidLogLevel}: {ExitCodes.GetDescription(ExitCodes.InvalidLogLevel)}");
                return ExitCodes.InvalidLogLevel;
            }

            using var loggerFactory = LoggerFactory.Create(builder => builder
                .AddSimpleConsole(options => options.SingleLine = true)
                .SetMinimumLevel(logLevel));
            var logger = loggerFactory.CreateLogger(CurrentApplication.AgentName);
            var localization = new AppLocalization(logger);
            var mapper = AiprojSettingsFileMapper.Create();
            var connectSettings = new ServerConnectSettings
            {
                ApiUrl = CommandParameters.ServerUri,
                AccessToken = CommandParameters.AccessToken,
                AgentName = CurrentApplication.AgentName
            };

            using var mutex = CommandParameters.SynchronizeWithOtherInstances ? new Mutex(false, ScanConsoleHelper.SchedulerMutexName) : null;
            try
            {
                mutex?.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // The instance that held it ended without releasing it; it is now this one's.
            }

            try
            {
                var processor = new ScanProcessor(localization, logger, mapper, new SettingsFileService(logger, mapper), connectSettings);
                try
                {
                    return ScanConsoleRunner.RunAsync(processor, CommandParameters.NeedRestoreSources, logger).GetAwaiter().GetResult();
                }
                finally
                {
                    processor.DisposeAsync().AsTask().GetAwaiter().GetResult();
                }
            }
            finally
            {
                mutex?.ReleaseMutex();
            }
        }

        /// <summary>
        /// The level of --log-level (none, trace, debug, info, warning, error or critical); without
        /// it, Information, or Debug with --debug.
        /// </summary>
        private static bool TryGetLogLevel(string name, out LogLevel logLevel)
        {
            logLevel = name?.ToLowerInvariant() switch
            {
                null => CommandParameters.IsDebug ? LogLevel.Debug : LogLevel.Information,
                "none" => LogLevel.None,
                "trace" => LogLevel.Trace,
                "debug" => LogLevel.Debug,
                "info" => LogLevel.Information,
                "warning" => LogLevel.Warning,
                "error" => LogLevel.Error,
                "critical" => LogLevel.Critical,
                _ => (LogLevel)(-1)
            };
            return logLevel >= LogLevel.Trace;
        }
    }
}
