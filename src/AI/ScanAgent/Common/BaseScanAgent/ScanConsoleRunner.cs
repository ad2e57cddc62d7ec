/*
 * Turns a parsed command line into one scan-processor operation and a process exit code.
 * PrepareAgent or PrepareAisa first loads the arguments into the static CommandParameters and
 * turns console mode on. RunAsync then makes the paths held there absolute, lets DoWorkAsync pick
 * a single processor call based on which parameters are set, and converts thrown exceptions into
 * exit codes. Every outcome except a rethrown unknown error is reported through the processor's
 * ScanProgressLogAction, with a severity chosen per code. Because all inputs live in static
 * CommandParameters, a Prepare call must succeed before RunAsync, and UpdatePaths must run before
 * DoWorkAsync reads the paths.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using AI.Common.PathUtils;
using AI.Domain.Exceptions;
using AI.Domain.Report.Enums;
using AI.ScanAgent.Common.CommandLineHandling;
using AI.ScanAgent.Common.Exceptions;
using Messages.Exceptions;
using Microsoft.Extensions.Logging;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace AI.ScanAgent.Common.BaseScanAgent
{
    public static partial class ScanConsoleRunner
    {
        /// <summary>
        /// Runs CommandParameters.LoadAgent on args and passes its result code through
        /// PrepareCommon.
        /// </summary>
        public static int PrepareAgent(string[] args)
        {
            return PrepareCommon(CommandParameters.LoadAgent(args));
        }

        /// <summary>
        /// The console client's command line (AisaCommands), prepared as the agent's.
        /// </summary>
        public static int PrepareAisa(string[] args)
        {
            return PrepareCommon(CommandParameters.LoadAisa(args));
        }

        /// <summary>
        /// A non-Ok loader result is returned unchanged and leaves console mode and ScanTarget
        /// untouched; on Ok, the same Ok value is returned after the adjustments below.
        /// </summary>
        private static int PrepareCommon(int prepareCommandLineResult)
        {
            if (prepareCommandLineResult != ParserExitCodes.Ok )
            {
                return prepareCommandLineResult;
            }

            CommandParameters.IsConsoleEnabled = true;

            if (!CommandParameters.Version)
            {
                // Trailing slashes are stripped here, and UpdatePaths later appends exactly one
                // for directories, so "C:\src\\" becomes "C:\src" now and "C:\src\" after
                // UpdatePaths if it is a directory. When Version is set, the target stays exactly
                // as parsed.
                CommandParameters.ScanTarget = CommandParameters.ScanTarget.TrimTrailingSlashes();
            }

            return prepareCommandLineResult;
        }

        /// <summary>
        /// Catch clauses are tried in order: cancellation first, then the two specific exception
        /// types, then any exception from which TryGetExceptionOfType extracts an
        /// EnvironmentExitException carrying its own code, and finally everything else. Path
        /// resolution runs inside the try, so a MyDirectoryNotFoundException or
        /// InvalidSettingsException thrown by UpdatePaths also becomes an exit code.
        /// </summary>
        public static async Task<int> RunAsync(BaseScanProcessor baseScanProcessor, bool useSourceRestoring, ILogger? logger = null)
        {
            int exitcode = -1;
            EnvironmentExitException? exitEx = null;

            Console.WriteLine("Running");

            try
            {
                UpdatePaths(useSourceRestoring, logger);

                exitcode = await DoWorkAsync(baseScanProcessor);
            }
            catch (Exception e) when (e.IsCanceledException())
            {
                exitcode = ExitCodes.Cancelled;
            }
            catch (InvalidServerUriException e)
            {
                exitcode = ExitCodes.ServerUriIsInvalid;
                Trace.WriteLine(e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                exitcode = ExitCodes.AccessTokenIsInvalid;
            }
            catch (Exception e) when (e.TryGetExceptionOfType(ref exitEx))
            {
                // The filter sets exitEx only when it returns true, so the null-forgiving access
                // here relies on that clause having matched.
                exitcode = exitEx!.ExitCode;
            }
            catch (Exception e)
            {
                // The deepest inner exception supplies the logged message, while the exit code
                // below comes from the outer exception e.
                var innerEx = GetInnerException(e);

                if (!innerEx.Message.IsNullOrEmpty())
                {
                    logger?.LogError(innerEx.Message);
                }

                exitcode = e.GetErrorExitCode();

                if (exitcode == ExitCodes.UnknownError)
                {
                    try
                    {
                        // Logging is guarded because the logger itself may throw; if it does, both
                        // the logging failure and the original exception go to the console so
                        // neither is lost.
                        logger?.LogError(innerEx, "Unknown error");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("CRITICAL ERROR");
                        Console.WriteLine(ex);
                        Console.WriteLine("==============");
                        Console.WriteLine(innerEx);
                    }
                }

                // Unknown errors propagate to the caller with their original stack, so
                // GetExitCodeInfo is skipped and no exit code is returned for them; every other
                // code goes on to reporting.
                if (exitcode is ExitCodes.UnknownError)
                {
                    throw;
                }
            }

            // Reports the final code through the processor before returning it, so the returned
            // value is the one that was logged.
            GetExitCodeInfo(exitcode, baseScanProcessor);
            return exitcode;
        }

        /// <summary>
        /// Logs one fixed message per recognized exit code at its severity; for example,
        /// ServerUriIsInvalid from the catch in RunAsync logs "Exitcode &lt;n&gt;: Invalid server
        /// URL" at Error. Codes without a case produce no message, and the method returns nothing
        /// despite its name.
        /// </summary>
        private static void GetExitCodeInfo(int exitcode, BaseScanProcessor baseScanProcessor)
        {
            switch (exitcode)
            {
                case ExitCodes.Ok:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The task is completed without errors", LogLevel.Information);
                    break;
                case ExitCodes.DirectoryNotFound:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The folder or file to scan is not found", LogLevel.Error);
                    break;
                case ExitCodes.InvalidLicense:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid license", LogLevel.Critical);
                    break;
                case ExitCodes.ProjectNotFound:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The project to scan is not found", LogLevel.Error);
                    break;
                case ExitCodes.InvalidProjectSettings:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid project settings", LogLevel.Error);
                    break;
                case ExitCodes.NotCriticalErrorReceived:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Non-critical error", LogLevel.Warning);
                    break;
                case ExitCodes.EmailSendingError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Failed to send the email", LogLevel.Error);
                    break;
                case ExitCodes.ProjectFileNotExists:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid path to the project settings file", LogLevel.Error);
                    break;
                case ExitCodes.InvalidReportsFolder:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid path to the report folder", LogLevel.Error);
                    break;
                // Policy violation is logged as Warning rather than Error, the same as
                // NotCriticalErrorReceived and FailedPoliciesAndNotCriticalError.
                case ExitCodes.PoliticApproved:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The scan policy is violated", LogLevel.Warning);
                    break;
                case ExitCodes.InvalidReportSettings:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid report settings", LogLevel.Error);
                    break;
                case ExitCodes.CertificateNotFound:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The certificate is not found", LogLevel.Critical);
                    break;
                case ExitCodes.ScanRemoved:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The scan task is removed from the queue", LogLevel.Error);
                    break;
                case ExitCodes.InvalidAutocheckAuthentication:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Failed to pass authentication for autocheck", LogLevel.Error);
                    break;
                case ExitCodes.InvalidAutocheckProxy:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid autocheck proxy server", LogLevel.Error);
                    break;
                case ExitCodes.InvalidAutocheckHost:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid autocheck host", LogLevel.Error);
                    break;
                case ExitCodes.InvalidPolicies:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid policies", LogLevel.Error);
                    break;
                case ExitCodes.CriticalCoreError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Core failure", LogLevel.Error);
                    break;
                case ExitCodes.CoreNotFound:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The core is not found", LogLevel.Critical);
                    break;
                case ExitCodes.RecoverableSourcesNotFound:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The recoverable sources are not found", LogLevel.Error);
                    break;
                case ExitCodes.LifetimeTimeout:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Agent lifetime timeout", LogLevel.Error);
                    break;
                case ExitCodes.UpdateError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Update error", LogLevel.Error);
                    break;
                case ExitCodes.CertificatePasswordIsNotCorrect:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Incorrect certificate password", LogLevel.Critical);
                    break;
                case ExitCodes.ServerCertificateNotFound:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The server certificate is not found", LogLevel.Error);
                    break;
                case ExitCodes.ServerUriIsInvalid:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid server URL", LogLevel.Error);
                    break;
                case ExitCodes.SchedulerServiceIsRunning:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The scheduler service is running", LogLevel.Error);
                    break;
                case ExitCodes.VersionIsOutdated:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The application version is out of date", LogLevel.Error);
                    break;
                case ExitCodes.ScanAgentsNotFound:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: No active scan agents", LogLevel.Error);
                    break;
                case ExitCodes.AccessTokenIsInvalid:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid access token", LogLevel.Critical);
                    break;
                case ExitCodes.PolicySettingsFileNotExists:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The file with the policy settings does not exist", LogLevel.Error);
                    break;
                case ExitCodes.ProjectScanIsAlreadyRunning:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Another scan for this project is already running", LogLevel.Error);
                    break;
                case ExitCodes.FailedRefreshSources:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: An error occurred while refreshing the sources", LogLevel.Error);
                    break;
                case ExitCodes.InvalidProjectSettingsVersion:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid .aiproj settings file version", LogLevel.Error);
                    break;
                case ExitCodes.NoScanModules:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: No scan modules selected", LogLevel.Error);
                    break;
                case ExitCodes.FailedPoliciesAndNotCriticalError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Non-critical error. The scan policy is violated", LogLevel.Warning);
                    break;
                case ExitCodes.FalseInitKeeper:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Failed to initialize the application", LogLevel.Critical);
                    break;
                case ExitCodes.InvalidBlackBoxSettings:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid BlackBox settings", LogLevel.Error);
                    break;
                case ExitCodes.InvalidLogLevel:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid log level", LogLevel.Error);
                    break;
                case ExitCodes.InvalidConfiguration:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The appSettings.json file content is incorrect or the file is missing", LogLevel.Error);
                    break;
                case ExitCodes.InvalidProgrammingLanguage:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Failed to determine the programming language", LogLevel.Error);
                    break;
                case ExitCodes.RunAnotherProcessFailed:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The process is already started", LogLevel.Error);
                    break;
                // Cancellation is mapped in RunAsync from any exception for which
                // IsCanceledException is true, and it is logged at Error level.
                case ExitCodes.Cancelled:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Scan canceled", LogLevel.Error);
                    break;
                // For UnknownError, the generic catch in RunAsync rethrows instead of reaching
                // this point, so this message appears only when that code comes from another path,
                // such as a processor return value or an EnvironmentExitException.
                case ExitCodes.UnknownError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Unknown error", LogLevel.Critical);
                    break;
            }
        }
        
        /// <summary>
        /// Makes CommandParameters.ScanTarget an absolute path, falling back to the current working
        /// directory when none is given, and makes the project settings and reports paths absolute.
        /// It throws when the target does not exist or when the fallback would be the agent's own
        /// directory.
        /// </summary>
        private static void UpdatePaths(bool useSourceRestoring, ILogger? logger = null)
        {
            SystemPath scanTarget = CommandParameters.ScanTarget;

            // A target for which IsValid is false skips resolution and the existence check
            // entirely.
            if (scanTarget.IsValid())
            {
                scanTarget = scanTarget.GetFullPath();

                // Without source restoring, the target must already exist; a file keeps its path
                // as is, while a directory gets a trailing slash.
                if (!useSourceRestoring)
                {
                    if (!SystemPathTools.Exists(scanTarget, out bool isDirectory))
                    {
                        throw new MyDirectoryNotFoundException(scanTarget);
                    }

                    if (isDirectory)
                    {
                        scanTarget = scanTarget.EnsureTrailingSlash();
                    }
                }
                else
                {
                    // With source restoring, the existence check is skipped and a slash is always
                    // appended, so the target is treated as a directory.
                    scanTarget = scanTarget.EnsureTrailingSlash();
                }
            }

            // Example: with no --scan-target, running from /home/u/src gives "/home/u/src/", but
            // running from the directory that holds the entry assembly throws, unless the
            // requested operation needs no scan target.
            if (scanTarget.IsEmpty())
            {
                var workingDirectory = SystemPath.GetCurrentDirectory().GetFullPath();
                var agentDirectory = SystemPathTools.AsPath(Assembly.GetEntryAssembly().Location).GetDirectoryPath();

                if (agentDirectory.Equals(workingDirectory) && !RunWithoutScanTarget())
                {
                    throw new InvalidSettingsException("Can't use agent directory as scan target");
                }

                scanTarget = workingDirectory.EnsureTrailingSlash();
            }

            // For operations that need no target, the stored ScanTarget stays as parsed, so the
            // working-directory fallback computed above is discarded.
            if (!RunWithoutScanTarget())
            {
                logger?.LogTrace("Scan target path is setup as '{}'", scanTarget);
                CommandParameters.ScanTarget = scanTarget;
            }

            // These two paths are made absolute unconditionally, before DoWorkAsync checks that
            // the settings file exists and that a reports folder is present.
            CommandParameters.ProjectSettingsPath = CommandParameters.ProjectSettingsPath.GetFullPath();
            CommandParameters.ReportsFolder = CommandParameters.ReportsFolder.GetFullPath();
        }

        /// <summary>
        /// Picks one operation from CommandParameters. The checks run in a fixed order and the
        /// first matching branch returns, so a project settings file wins over --status, the policy
        /// update, an existing scan result, listing and export, and the plain scan runs only when
        /// nothing earlier matched.
        /// </summary>
        private static async Task<int> DoWorkAsync(BaseScanProcessor baseScanProcessor)
        {
            // The || short-circuits, so report templates are initialized only after
            // ValidateReportSettings succeeds, and either failure yields InvalidReportSettings.
            if (!ValidateReportSettings() || !await baseScanProcessor.InitReportTemplatesAsync())
            {
                return ExitCodes.InvalidReportSettings;
            }

            // Any requested report, user report name or explicitly set report type needs a reports
            // folder unless reports are saved on the server. This message is logged in addition to
            // the one GetExitCodeInfo adds for InvalidReportsFolder.
            if (!string.IsNullOrWhiteSpace(CommandParameters.Reports) || !string.IsNullOrWhiteSpace(CommandParameters.UserReportName) || CommandParameters.ReportTypeHasBeenSetByUser)
            {
                if (!CommandParameters.SaveReportsOnServer && CommandParameters.ReportsFolder.IsEmpty())
                {
                    baseScanProcessor.ScanProgressLogAction("Invalid value for the --reports-folder parameter", LogLevel.Error);
                    return ExitCodes.InvalidReportsFolder;
                }
            }

            if (!CommandParameters.ProjectSettingsPath.IsEmpty())
            {
                if (!CommandParameters.ProjectSettingsPath.FileExists())
                {
                    baseScanProcessor.ScanProgressLogAction($"Invalid value for the --project-settings-file parameter. Settings file not exists: {CommandParameters.ProjectSettingsPath}", LogLevel.Error);
                    return ExitCodes.ProjectFileNotExists;
                }

                return await baseScanProcessor
                    .RunWithSettingsFileAsync(CommandParameters.ScanTarget, CommandParameters.PoliticsPath, CommandParameters.ProjectSettingsPath,
                                              CommandParameters.ReportsFolder, CommandParameters.Reports, CommandParameters.SaveReportsOnServer);
            }

            // When both ids are set but Status is not, this branch is skipped and
            // RunByExistsScanResultAsync below runs instead of the status query.
            if (CommandParameters.Status && CommandParameters.ProjectId != null && CommandParameters.ScanResultId != null)
            {
                return await baseScanProcessor.GetScanInfoAsync(CommandParameters.ProjectId.Value, CommandParameters.ScanResultId.Value);
            }

            // Policy settings are uploaded only in ScanOff mode with a project name; without
            // ScanOff, the same parameters fall through to the later branches.
            if (!string.IsNullOrWhiteSpace(CommandParameters.ProjectName) && !CommandParameters.PolicySettingsPath.IsEmpty() && CommandParameters.ScanOff)
            {
                if (!CommandParameters.PolicySettingsPath.FileExists())
                {
                    baseScanProcessor.ScanProgressLogAction($"Invalid value for the --policy-settings-file parameter. Policy settings file does not exist: {CommandParameters.PolicySettingsPath}", LogLevel.Error);
                    return ExitCodes.PolicySettingsFileNotExists;
                }

                return await baseScanProcessor.UpdatePolicyAsync(CommandParameters.ProjectName, CommandParameters.PolicySettingsPath);
            }

            if (CommandParameters.ProjectId != null && CommandParameters.ScanResultId != null)
            {
                // Both ids were checked for null in the condition, so the null-forgiving operators
                // hold.
                return await baseScanProcessor.RunByExistsScanResultAsync(CommandParameters.ScanTarget, CommandParameters.PoliticsPath, CommandParameters.ProjectId!.Value,
                                                                          CommandParameters.ScanResultId!.Value, CommandParameters.ReportsFolder, CommandParameters.Reports, CommandParameters.SaveReportsOnServer);
            }

            if (CommandParameters.ListScanResults && !string.IsNullOrEmpty(CommandParameters.ProjectName))
            {
                return await baseScanProcessor.RunListScansAsync(CommandParameters.ProjectName!);
            }

            if (!string.IsNullOrEmpty(CommandParameters.SettingsExportFile) && !string.IsNullOrEmpty(CommandParameters.ProjectName))
            {
                return await baseScanProcessor.RunExportProjectSettingsAsync(CommandParameters.ProjectName!, SystemPathTools.AsPath(CommandParameters.SettingsExportFile));
            }

            // Default path: a run on ScanTarget, passing the CreateProjectIfNotExist flag through
            // to the processor.
            return await baseScanProcessor.RunAsync(CommandParameters.ScanTarget, CommandParameters.PoliticsPath, CommandParameters.ProjectName, CommandParameters.ReportsFolder,
                                                    CommandParameters.Reports, CommandParameters.SaveReportsOnServer, CommandParameters.CreateProjectIfNotExist);
        }

        /// <summary>
        /// Follows InnerException links to the deepest one and returns the argument itself when it
        /// has none. For an AggregateException only the first inner exception is followed, because
        /// InnerException exposes just that one.
        /// </summary>
        private static Exception GetInnerException(Exception exception)
        {
            var inner = exception;
            var innerException = inner.InnerException;

            while (innerException != null)
            {
                inner = innerException;
                innerException = inner.InnerException;
            }

            return inner;
        }

        /// <summary>
        /// True for operations that do not scan a target: settings export, status, listing results,
        /// policy upload in ScanOff mode, or ScanOff with a project settings file and no target.
        /// Since &amp;&amp; binds tighter than ||, each ScanOff clause is evaluated as a unit. When
        /// UpdatePaths calls this, CommandParameters.ScanTarget still holds the command-line value,
        /// not the resolved local one.
        /// </summary>
        private static bool RunWithoutScanTarget()
        {
            return !string.IsNullOrEmpty(CommandParameters.SettingsExportFile) ||
                   CommandParameters.Status ||
                   CommandParameters.ListScanResults ||
                   !CommandParameters.PolicySettingsPath.IsEmpty() && CommandParameters.ScanOff ||
                   CommandParameters.ScanOff && !CommandParameters.ProjectSettingsPath.IsEmpty() && CommandParameters.ScanTarget.IsEmpty();
        }
    }
}
