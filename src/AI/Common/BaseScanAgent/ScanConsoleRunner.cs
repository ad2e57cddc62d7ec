/*
 * Drives a console scan run. PrepareAgent or PrepareAisa load the arguments into the static
 * CommandParameters and, on a zero result, switch console mode on and trim trailing slashes from
 * the scan target. RunAsync then turns the target, settings and reports paths into absolute paths
 * and picks one operation of the given BaseScanProcessor from the parameter combination. It maps
 * any exception to an exit code and reports the code through the processor's progress log. All
 * state is shared through CommandParameters, so a prepare method must run before RunAsync, and
 * DoWorkAsync reads the values that UpdatePaths has just rewritten.
 */
namespace AI.Common.BaseScanAgent
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;

    using AI.Common.Exceptions;
    using AI.Scan.Common.Constants;

    using Messages.DataContracts;
    using Messages.Exceptions;

    using Microsoft.Extensions.Logging;

    using Utilities.Common;
    using Utilities.Common.Extensions;

    /// <summary>
    /// The scan console runner.
    /// </summary>
    public static class ScanConsoleRunner
    {
        /// <summary>
        /// Prepare agent for run.
        /// </summary>
        /// <param name="args">Console args.</param>
        /// <returns>Exit code.</returns>
        public static int PrepareAgent(string[] args)
        {
            // A non-zero result from loading the arguments is returned unchanged, and the common
            // preparation is skipped.
            var operationResult = CommandParameters.LoadAgent(args);
            if (operationResult == 0)
            {
                PrepareCommon();
            }

            return operationResult;
        }

        /// <summary>
        /// Prepare aisa for run.
        /// </summary>
        /// <param name="args">Console args.</param>
        /// <returns>Exit code.</returns>
        public static int PrepareAisa(string[] args)
        {
            // Same flow as PrepareAgent, but with the Aisa argument set.
            var operationResult = CommandParameters.LoadAisa(args);
            if (operationResult == 0)
            {
                PrepareCommon();
            }

            return operationResult;
        }
        
        /// <summary>
        /// Enables console output. Unless only the version was requested, it strips trailing
        /// slashes from the scan target, e.g. C:\src\ becomes C:\src.
        /// </summary>
        public static void PrepareCommon()
        {
            CommandParameters.IsConsoleEnabled = true;

            if (!CommandParameters.Version)
            {
                EscapePaths();
            }
        }

        /// <summary>
        /// Run current console application.
        /// </summary>
        /// <param name="baseScanProcessor">
        /// The base Scan Processor.
        /// </param>
        /// <param name="useSourceRestoring">
        /// The use Source Restoring.
        /// </param>
        /// <returns>
        /// The Exit code from <see cref="ExitCode"/>.
        /// </returns>
        public static async Task<int> RunAsync(BaseScanProcessor baseScanProcessor, bool useSourceRestoring, ILogger logger = null)
        {
            int currentCode;
            Console.WriteLine("Running");

            // UpdatePaths runs inside the try, so its MyDirectoryNotFoundException and
            // InvalidSettingsException pass through the same handlers as failures from the
            // selected operation.
            try
            {
                UpdatePaths(useSourceRestoring, logger);
                currentCode = await DoWorkAsync(baseScanProcessor).ConfigureAwait(false);
            }
            catch (Exception ex) when (ex.IsCanceledException())
            {
                // Cancellation is matched before every other handler and maps to ScanCanceled.
                currentCode = (int)ExitCode.ScanCanceled;
            }
            catch (InvalidServerUriException invalidSettingsException)
            {
                currentCode = (int)ExitCode.InvalidServerUrl;
                // This is the only handler that writes its message to Trace instead of the
                // console.
                Trace.WriteLine(invalidSettingsException.Message);
            }
            catch (UnauthorizedAccessException)
            {
                // Any UnauthorizedAccessException maps to InvalidToken, including one raised by
                // file or directory access.
                currentCode = (int)ExitCode.InvalidToken;
            }
            catch (Exception ex) when (ex.TryGetExceptionOfType(out EnvironmentExitException envException))
            {
                // The exit code carried by an EnvironmentExitException, located through
                // TryGetExceptionOfType, is used as is and skips the generic mapping below.
                currentCode = envException.ExitCode;
            }
            catch (Exception ex)
            {
                // Only the innermost exception's message is printed, but the exit code below is
                // still derived from the outer exception.
                var actualException = GetInnerException(ex);
                if (!actualException.Message.IsNullOrEmpty())
                {
                    Console.WriteLine(actualException.Message);
                }

                currentCode = ex.GetErrorExitCode();

                if (currentCode == AI.Common.Exceptions.ExceptionExtensions.UnknownExitCode)
                {
                    try
                    {
                        // Logging an unknown error is guarded. If the logger itself throws, both
                        // exceptions are written to the console between the CRITICAL ERROR line
                        // and the separator line.
                        logger?.LogError(actualException, "Unknown error");
                    }
                    catch (Exception innerException)
                    {
                        Console.WriteLine("CRITICAL ERROR");
                        Console.WriteLine(innerException);
                        Console.WriteLine("==============");
                        Console.WriteLine(actualException);
                    }
                }

                if (currentCode == AI.Common.Exceptions.ExceptionExtensions.UnknownExitCode)
                {
                    // An unknown code is rethrown after logging, so the exception reaches the
                    // caller and GetExitCodeInfo and the return below are skipped. Every known
                    // code falls through to reporting.
                    throw;
                }
            }

            GetExitCodeInfo(currentCode, baseScanProcessor);
            return currentCode;
        }

        /// <summary>
        /// Reports an exit code to the processor's progress log with a fixed message and level. A
        /// code without a matching case produces no log entry.
        /// </summary>
        private static void GetExitCodeInfo(int exitcode, BaseScanProcessor baseScanProcessor)
        {
            // ExitCode values, DefaultExitCodes constants and UnknownExitCode share one switch, so
            // all of them must stay distinct or the switch will not compile. Levels: Success logs
            // Information; NonCriticalError and both policy violation codes log Warning; license,
            // certificate, password, core not found, Unauthorized, InitialFailure and unknown log
            // Critical; the rest log Error.
            switch (exitcode)
            {
                case (int)ExitCode.Success:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The task is completed without errors", LogLevel.Information);
                    break;
                case (int)ExitCode.FailedToFindSource:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The folder or file to scan is not found", LogLevel.Error);
                    break;
                case (int)ExitCode.InvalidLicense:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid license", LogLevel.Critical);
                    break;
                case (int)ExitCode.ProjectNotFound:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The project to scan is not found", LogLevel.Error);
                    break;
                case (int)ExitCode.InvalidProject:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid project settings", LogLevel.Error);
                    break;
                case (int)ExitCode.NonCriticalError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Non-critical error", LogLevel.Warning);
                    break;
                case (int)ExitCode.FailedToSendMail:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Failed to send the email", LogLevel.Error);
                    break;
                case (int)ExitCode.InvalidFilePath:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid path to the project settings file", LogLevel.Error);
                    break;
                case (int)ExitCode.FailedToFindReportsPath:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid path to the report folder", LogLevel.Error);
                    break;
                case (int)ExitCode.ViolationOfTheScanPolicy:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The scan policy is violated", LogLevel.Warning);
                    break;
                case (int)ExitCode.FailedToFindReportType:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid report settings", LogLevel.Error);
                    break;
                case (int)ExitCode.FailedToLoadCertificate:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The certificate is not found", LogLevel.Critical);
                    break;
                case (int)ExitCode.QueueExpired:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The scan task is removed from the queue", LogLevel.Error);
                    break;
                case (int)ExitCode.FailedToConnectWithProxy:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Failed to pass authentication for autocheck", LogLevel.Error);
                    break;
                case (int)ExitCode.FailedToFindProxyUrl:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid autocheck proxy server", LogLevel.Error);
                    break;
                case (int)ExitCode.FailedToFindAutoCheckHost:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid autocheck host", LogLevel.Error);
                    break;
                case (int)ExitCode.FailedToFindPolicies:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid policies", LogLevel.Error);
                    break;
                case (int)ExitCode.CoreFailure:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Core failure", LogLevel.Error);
                    break;
                case (int)ExitCode.CoreNotFound:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The core is not found", LogLevel.Critical);
                    break;
                case (int)ExitCode.UnpackFailure:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The recoverable sources are not found", LogLevel.Error);
                    break;
                case (int)ExitCode.LifeTimeExpired:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Agent lifetime timeout", LogLevel.Error);
                    break;
                case (int)ExitCode.ClientUpdateFailure:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Update error", LogLevel.Error);
                    break;
                case (int)ExitCode.FailedToLoadPassword:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Incorrect certificate password", LogLevel.Critical);
                    break;
                case (int)ExitCode.ServerCertificateIsNotAvailable:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The server certificate is not found", LogLevel.Error);
                    break;
                case (int)ExitCode.FailedToConnectWithServer:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid server URL", LogLevel.Error);
                    break;
                case (int)ExitCode.ScheduleRunning:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The scheduler service is running", LogLevel.Error);
                    break;
                case (int)ExitCode.WrongVersion:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The application version is out of date", LogLevel.Error);
                    break;
                case (int)ExitCode.NoActiveAgent:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: No active scan agents", LogLevel.Error);
                    break;
                case (int)ExitCode.Unauthorized:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid access token", LogLevel.Critical);
                    break;
                case (int)ExitCode.ScanPolicyFileIsNotFound:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The file with the policy settings does not exist", LogLevel.Error);
                    break;
                case (int)ExitCode.ScanAlreadyRun:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Another scan for this project is already running", LogLevel.Error);
                    break;
                case (int)ExitCode.SourcesRefreshError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: An error occurred while refreshing the sources", LogLevel.Error);
                    break;
                case (int)ExitCode.ScanPolicyIsViolatedNotCritical:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Non-critical error. The scan policy is violated", LogLevel.Warning);
                    break;
                case DefaultExitCodes.Common.InitialFailure:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Failed to initialize the application", LogLevel.Critical);
                    break;
                case DefaultExitCodes.Core.AlreadyStarted:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The process is already started", LogLevel.Error);
                    break;
                case (int)ExitCode.Canceled:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Scan canceled", LogLevel.Error);
                    break;
                // Reached only when DoWorkAsync returns this code as a value, because an unknown
                // code coming from an exception is rethrown in RunAsync.
                case AI.Common.Exceptions.ExceptionExtensions.UnknownExitCode:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Unknown error", LogLevel.Critical);
                    break;
            }
        }

        /// <summary>
        /// Update the paths for console runs when settings like project name or politics are used.
        /// </summary>
        /// <param name="useSourceRestoring">
        /// The use Source Restoring.
        /// </param>
        private static void UpdatePaths(bool useSourceRestoring, ILogger logger)
        {
            // Only a path that passes IsValid is made absolute and checked. Otherwise the value
            // goes straight to the empty check below.
            var path = CommandParameters.ScanTarget.AsPath();
            if (path.IsValid())
            {
                path = path.ToFull();
                // Without source restoring, the target must already exist: a directory gets a
                // trailing slash and a file keeps its name. With restoring, existence is not
                // checked and a trailing slash is always added.
                if (!useSourceRestoring)
                {
                    if (!path.Exists(out var isDirectory))
                    {
                        throw new MyDirectoryNotFoundException(path);
                    }

                    if (isDirectory)
                    {
                        path = path.EnsureTrailingSlash();
                    }
                }
                else
                {
                    path = path.EnsureTrailingSlash();
                }
            }
            
            // An empty target falls back to the current directory with a trailing slash. The
            // exception is when that directory is the entry assembly's folder and the operation
            // needs a target; then the run throws.
            if (path.IsEmpty())
            {
                var currentDirectory = Directory.GetCurrentDirectory().AsPath().ToFull();
                var agentFileLocation = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

                if (agentFileLocation.OrdinalIgnoreCaseEquals(currentDirectory) && !RunWithoutScanTarget())
                {
                    throw new InvalidSettingsException("Can't use agent directory as scan target");
                }

                path = currentDirectory.EnsureTrailingSlash();
            }

            // Operations listed in RunWithoutScanTarget keep their original value, so the fallback
            // directory is never written back for them.
            if (!RunWithoutScanTarget())
            {
                logger?.LogTrace($"Scan target path is setup as '{path}'");
                CommandParameters.ScanTarget = path;
            }

            // The settings file and reports folder are made absolute here, so File.Exists and the
            // processor calls in DoWorkAsync get full paths.
            if (!string.IsNullOrWhiteSpace(CommandParameters.ProjectSettingsPath))
            {
                CommandParameters.ProjectSettingsPath = CommandParameters.ProjectSettingsPath.AsPath().ToFull();
            }

            if (!string.IsNullOrWhiteSpace(CommandParameters.ReportsFolder))
            {
                CommandParameters.ReportsFolder = CommandParameters.ReportsFolder.AsPath().ToFull();
            }
        }

        /// <summary>
        /// Validates the report options, then runs the first operation that matches, in this order:
        /// settings file, status query, policy update, rerun of an existing result, list, compare,
        /// settings export, and finally a plain scan. For example, --status with both a project id
        /// and a scan result id runs the status query, not the rerun branch below.
        /// </summary>
        private static async Task<int> DoWorkAsync(BaseScanProcessor baseScanProcessor)
        {
            if (!ValidateReportSettings())
            {
                return (int)ExitCode.FailedToFindReportType;
            }

            // A report template that fails to initialise gives the same exit code as invalid
            // report settings.
            if (!await baseScanProcessor.InitReportTemplateAsync())
            {
                return (int)ExitCode.FailedToFindReportType;
            }

            // Asking for any local report output needs a reports folder unless reports are saved
            // on the server. That covers formats in --reports, a user report name, or a report
            // type set by the user.
            if ((!string.IsNullOrWhiteSpace(CommandParameters.Reports) || !string.IsNullOrWhiteSpace(CommandParameters.UserReportName) || CommandParameters.ReportTypeHasBeenSetByUser)
                && !CommandParameters.SaveReportsOnServer && string.IsNullOrWhiteSpace(CommandParameters.ReportsFolder))
            {
                baseScanProcessor.ScanProgressLogAction($"Invalid value for the {CommandParametersConstants.ReportsFolderParameterName} parameter", LogLevel.Error);
                return (int)ExitCode.FailedToFindReportsPath;
            }

            // Once a settings file path is given, no later branch runs. Either the file drives the
            // run, or the run ends with InvalidFilePath.
            if (!string.IsNullOrWhiteSpace(CommandParameters.ProjectSettingsPath))
            {
                if (File.Exists(CommandParameters.ProjectSettingsPath))
                {
                    return await baseScanProcessor.RunWithSettingsFileAsync(CommandParameters.ScanTarget, CommandParameters.PoliticsPath, CommandParameters.ProjectSettingsPath, CommandParameters.ReportsFolder, CommandParameters.Reports, CommandParameters.SaveReportsOnServer).ConfigureAwait(false);
                }

                baseScanProcessor.ScanProgressLogAction($"Invalid value for the {CommandParametersConstants.ProjectSettingsFileParameterName} parameter. Settings file not exists: {CommandParameters.ProjectSettingsPath}", LogLevel.Error);
                return (int)ExitCode.InvalidFilePath;
            }

            if (CommandParameters.Status && CommandParameters.ProjectId.HasValue && CommandParameters.ScanResultId.HasValue)
            {
                return await baseScanProcessor.GetScanInfoAsync(CommandParameters.ProjectId.Value, CommandParameters.ScanResultId.Value);
            }

            // A policy update needs the project name, the policy file and --scan-off together.
            // Without --scan-off, the run falls through to the branches below.
            if (!string.IsNullOrWhiteSpace(CommandParameters.ProjectName) && !string.IsNullOrWhiteSpace(CommandParameters.PolicySettingsPath) && CommandParameters.ScanOff)
            {
                if (File.Exists(CommandParameters.PolicySettingsPath))
                {
                    return await baseScanProcessor.UpdatePolicyAsync(CommandParameters.ProjectName, CommandParameters.PolicySettingsPath);
                }

                baseScanProcessor.ScanProgressLogAction($"Invalid value for the {CommandParametersConstants.PolicySettingsFileParameterName} parameter. Policy settings file does not exist: {CommandParameters.PolicySettingsPath}", LogLevel.Error);
                return (int)ExitCode.ScanPolicyFileIsNotFound;
            }

            // Without --status, a project id together with a scan result id reruns that existing
            // result.
            if (CommandParameters.ProjectId.HasValue && CommandParameters.ScanResultId.HasValue)
            {
                return await baseScanProcessor.RunByExistsScanResultAsync(CommandParameters.ScanTarget, CommandParameters.PoliticsPath, CommandParameters.ProjectId.Value, CommandParameters.ScanResultId.Value, CommandParameters.ReportsFolder, CommandParameters.Reports, CommandParameters.SaveReportsOnServer).ConfigureAwait(false);
            }

            if (CommandParameters.ListScanResults && !string.IsNullOrEmpty(CommandParameters.ProjectName))
            {
                return await baseScanProcessor.RunListScansAsync(CommandParameters.ProjectName).ConfigureAwait(false);
            }

            if (CommandParameters.CompareScanResults && !string.IsNullOrEmpty(CommandParameters.ProjectName) && CommandParameters.ScanResultId.HasValue && CommandParameters.OtherScanResultId.HasValue)
            {
                return await baseScanProcessor.RunCompareScansAsync(CommandParameters.ProjectName, CommandParameters.ScanResultId.Value, CommandParameters.OtherScanResultId.Value).ConfigureAwait(false);
            }

            if (!string.IsNullOrEmpty(CommandParameters.SettingsExportFile) && !string.IsNullOrEmpty(CommandParameters.ProjectName))
            {
                return await baseScanProcessor.RunExportProjectSettingsAsync(CommandParameters.ProjectName, CommandParameters.SettingsExportFile).ConfigureAwait(false);
            }

            // Default when no other operation matched. The scan uses the project name and may
            // create the project, depending on CreateProjectIfNotExist.
            return await baseScanProcessor.RunAsync(CommandParameters.ScanTarget, CommandParameters.PoliticsPath, CommandParameters.ProjectName, CommandParameters.ReportsFolder, CommandParameters.Reports, CommandParameters.SaveReportsOnServer, CommandParameters.CreateProjectIfNotExist).ConfigureAwait(false);
        }

        /// <summary>
        /// Follows InnerException links down to the deepest exception. An exception without an
        /// inner exception is returned as itself.
        /// </summary>
        private static Exception GetInnerException(Exception exception)
        {
            var result = exception;

            var innerException = result.InnerException;
            while (innerException != null)
            {
                result = innerException;

                innerException = result.InnerException;
            }

            return result;
        }

        private static void EscapePaths()
        {
            CommandParameters.ScanTarget = EscapePath(CommandParameters.ScanTarget);
        }

        /// <summary>
        /// Null, empty or whitespace paths are returned unchanged. Backslashes are trimmed before
        /// slashes, so dir/\ becomes dir, while dir\/ becomes dir\.
        /// </summary>
        private static string EscapePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return path;
            }

            return path.TrimEnd('\\').TrimEnd('/');
        }

        /// <summary>
        /// True for the modes that need no local scan target: export, status, compare, list, a
        /// policy update with --scan-off, or --scan-off with a settings file and an empty target.
        /// &amp;&amp; binds tighter than ||, so each &amp;&amp;-joined clause counts as one
        /// alternative.
        /// </summary>
        private static bool RunWithoutScanTarget()
        {
            return !string.IsNullOrEmpty(CommandParameters.SettingsExportFile)
                || CommandParameters.Status
                || CommandParameters.CompareScanResults
                || CommandParameters.ListScanResults
                || !string.IsNullOrEmpty(CommandParameters.PolicySettingsPath) && CommandParameters.ScanOff
                || CommandParameters.ScanOff && !string.IsNullOrEmpty(CommandParameters.ProjectSettingsPath) && string.IsNullOrEmpty(CommandParameters.ScanTarget);
        }

        /// <summary>
        /// Checks --reports only when reports are not saved on the server. On failure it prints the
        /// reason to the console and returns false.
        /// </summary>
        private static bool ValidateReportSettings()
        {
            if (!string.IsNullOrWhiteSpace(CommandParameters.Reports) && !CommandParameters.SaveReportsOnServer)
            {
                // These are case-insensitive substring checks, so a format name inside a longer
                // entry also counts as a match.
                var isScanProgress = CommandParameters.Reports.Contains(ReportFormatType.ScanProgress.ToString(), StringComparison.OrdinalIgnoreCase);
                var isVulnerabilityStatistic = CommandParameters.Reports.Contains(ReportFormatType.VulnerabilityStatistic.ToString(), StringComparison.OrdinalIgnoreCase);

                // ScanProgress and VulnerabilityStatistic cannot be requested together.
                if (isScanProgress && isVulnerabilityStatistic)
                {
                    Console.WriteLine($"Invalid value for the {CommandParametersConstants.ReportsParameterName} parameter.");
                    return false;
                }

                var isOnlyScanProgress = isScanProgress && !isVulnerabilityStatistic;
                var isOnlyVulnerabilityStatistic = isVulnerabilityStatistic && !isScanProgress;
                
                var hasUserReportName = !string.IsNullOrWhiteSpace(CommandParameters.UserReportName);

                // ScanProgress alone requires a user report name. For example, --reports
                // ScanProgress with no name fails.
                if (isOnlyScanProgress && !hasUserReportName)
                {
                    Console.WriteLine($"Invalid value for the {CommandParametersConstants.ReportTypeParameterName} parameter.");
                    return false;
                }

                // VulnerabilityStatistic alone is rejected when the user set both a report type
                // and a report name.
                if (CommandParameters.ReportTypeHasBeenSetByUser && hasUserReportName && isOnlyVulnerabilityStatistic)
                {
                    Console.WriteLine($"Invalid combination of values for {CommandParametersConstants.ReportTypeParameterName} and {CommandParametersConstants.ReportsParameterName}.");
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(CommandParameters.Reports) && !CommandParameters.SaveReportsOnServer)
            {
                // The known formats are every ReportFormatType name plus WAF.
                var outputFormats = ((ReportFormatType[])Enum.GetValues(typeof(ReportFormatType)))
                    .Select(x => x.ToString())
                    .Union(new[] { "WAF" })
                    .ToArray();

                // Fails only when none of the comma-separated entries matches a known format.
                // Entries are not trimmed, so "WAF,foo" passes but "foo, WAF" fails, because "
                // WAF" keeps its leading space.
                if (CommandParameters.Reports.Split(',').All(x => !outputFormats.Any(y => y.Equals(x, StringComparison.OrdinalIgnoreCase))))
                {
                    Console.WriteLine($"Invalid value for the {CommandParametersConstants.ReportsParameterName} parameter.  Supported report formats: {string.Join(", ", outputFormats)}");
                    return false;
                }
            }

            return true;
        }
    }
}
