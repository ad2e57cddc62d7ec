/*
 * Runs a console scan from parsed command-line parameters and turns the outcome into a process
 * exit code. Prepare must run first: it loads the arguments into the static CommandParameters and
 * strips trailing slashes from the scan target. RunAsync then normalizes the target and other
 * paths in place, picks one BaseScanProcessor operation by testing parameter combinations in a
 * fixed order, and maps cancellation and known errors to exit codes. All state passes through
 * CommandParameters, so each step reads what the step before it wrote.
 */
using AI.Common.Exceptions;
using Messages.DataContracts;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Utilities.Common.Extensions;

namespace AI.Common.BaseScanAgent
{
    public static class ScanConsoleRunner
    {
        /// <summary>
        /// Order matters here: EscapePaths reads ScanTarget, so it only sees a value after Load has
        /// filled CommandParameters from args.
        /// </summary>
        public static void Prepare(string[] args)
        {
            CommandParameters.Load(args);

            CommandParameters.IsConsoleEnabled = true;

            EscapePaths();
        }

        /// <summary>
        /// Returns the operation's own code on success, 100 on cancellation, or the code
        /// GetErrorExitCode maps the exception to; an exception mapped to 1000 is logged and
        /// rethrown instead of returned.
        /// </summary>
        public static async Task<int> RunAsync(BaseScanProcessor baseScanProcessor, bool useSourceRestoring, Action<Exception, string> logError)
        {
            Console.WriteLine("Work started");

            // Every path below assigns exitCode or throws, so this 1000 is only a starting value.
            var exitCode = 1000;

            try
            {
                // Paths are resolved before dispatch because DoWorkAsync reads the updated
                // ScanTarget, ProjectSettingsPath and ReportsFolder from CommandParameters.
                UpdatePathes(useSourceRestoring);
                exitCode = await DoWorkAsync(baseScanProcessor).ConfigureAwait(false);
            }
            catch (Exception ex) when (ex.IsCanceledException())
            {
                exitCode = 100;
            }
            catch (Exception exception)
            {
                // The printed message comes from the deepest inner exception, so the text of any
                // wrapping exception never reaches the console.
                var innerException = GetInnerException(exception);

                Console.WriteLine(innerException.Message);

                exitCode = exception.GetErrorExitCode();

                // Only unmapped errors (code 1000) are passed to logError, and a null logError is
                // skipped.
                if (exitCode == 1000)
                {
                    try
                    {
                        logError?.Invoke(innerException, "Unknown error handled");
                    }
                    catch (Exception logException)
                    {
                        // If the logger itself throws, both the logger's exception and the
                        // original are written to the console so neither is lost.
                        Console.WriteLine("CRITICAL ERROR");
                        Console.WriteLine(logException);
                        Console.WriteLine("==============");
                        Console.WriteLine(innerException);
                    }
                }

                // The bare throw rethrows the original exception with its stack trace, so an
                // unmapped error leaves RunAsync instead of producing an exit code.
                if (exitCode == 1000)
                {
                    throw;
                }
            }

            return exitCode;
        }

        /// <summary>
        /// Rewrites ScanTarget as a full path and adds a trailing slash for directories; a file
        /// target gets no slash.
        /// </summary>
        private static void UpdatePathes(bool useSourceRestoring)
        {
            var scanTarget = CommandParameters.ScanTarget.AsPath();

            if (scanTarget.IsValid())
            {
                scanTarget = scanTarget.ToFull();

                // Without source restoring the target must already exist; with it, the target
                // always gets a trailing slash and its existence is not checked.
                if (!useSourceRestoring)
                {
                    if (!scanTarget.Exists(out var isDirectory, failOnMissing: false))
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
                    scanTarget = scanTarget.EnsureTrailingSlash();
                }
            }

            // An empty target falls back to the process working directory, so running in /work
            // with no target scans /work/.
            if (scanTarget.IsEmpty())
            {
                var currentDirectory = Directory.GetCurrentDirectory().AsPath().ToFull();

                // Running from the agent's own directory is refused unless the run is a settings
                // export, a scan comparison or a scan listing, none of which needs a target.
                if (Path.GetDirectoryName(Assembly.GetEntryAssembly().Location).OrdinalIgnoreCaseEquals(currentDirectory) && !RunWithoutScanTarget())
                {
                    throw new InvalidSettingsException("Can't use agent directory as scan target");
                }

                scanTarget = currentDirectory.EnsureTrailingSlash();
            }

            // Stored back so that DoWorkAsync and the processor calls receive the normalized
            // value.
            CommandParameters.ScanTarget = scanTarget;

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
        /// The checks run in order and the first match wins: report validation, settings file,
        /// project and scan-result ids, listing, comparison, export, then a plain run. With both
        /// ProjectSettingsPath and ProjectId set, for example, only the settings-file run happens.
        /// </summary>
        private static async Task<int> DoWorkAsync(BaseScanProcessor baseScanProcessor)
        {
            if (!ValidateReportSettings())
            {
                return 11;
            }

            // Reports saved locally need a folder, so this returns 9 when Reports is set,
            // SaveReportsOnServer is false and ReportsFolder is blank.
            if (!string.IsNullOrWhiteSpace(CommandParameters.Reports) && !CommandParameters.SaveReportsOnServer && string.IsNullOrWhiteSpace(CommandParameters.ReportsFolder))
            {
                Console.WriteLine(@"Invalid value for the --reports-folder parameter");

                return 9;
            }

            // A settings path that is set but names no existing file returns 8 instead of falling
            // through to the other modes.
            if (!string.IsNullOrWhiteSpace(CommandParameters.ProjectSettingsPath))
            {
                if (File.Exists(CommandParameters.ProjectSettingsPath))
                {
                    return await baseScanProcessor.RunWithSettingsFileAsync(
                        CommandParameters.ScanTarget,
                        CommandParameters.PoliticsPath,
                        CommandParameters.ProjectSettingsPath,
                        CommandParameters.ReportsFolder,
                        CommandParameters.Reports,
                        CommandParameters.SaveReportsOnServer)
                        .ConfigureAwait(false);
                }
                else
                {
                    Console.WriteLine(@"Invalid value for the --project-settings-file parameter. Settings file not exists: " + CommandParameters.ProjectSettingsPath);
                    return 8;
                }
            }

            // Both ids are required; either one alone falls through to the later checks.
            if (CommandParameters.ProjectId.HasValue && CommandParameters.ScanResultId.HasValue)
            {
                return await baseScanProcessor.RunByExistsScanResultAsync(
                    CommandParameters.ScanTarget,
                    CommandParameters.PoliticsPath,
                    CommandParameters.ProjectId.Value,
                    CommandParameters.ScanResultId.Value,
                    CommandParameters.ReportsFolder,
                    CommandParameters.Reports,
                    CommandParameters.SaveReportsOnServer)
                    .ConfigureAwait(false);
            }

            if (CommandParameters.ListScanResults && !string.IsNullOrEmpty(CommandParameters.ProjectName))
            {
                return await baseScanProcessor.RunListScansAsync(CommandParameters.ProjectName)
                                              .ConfigureAwait(false);
            }

            // Comparison needs a project name and both scan result ids; if any is missing the call
            // falls through and ends in the default run.
            if (CommandParameters.CompareScanResults && !string.IsNullOrEmpty(CommandParameters.ProjectName) &&
                CommandParameters.ScanResultId.HasValue && CommandParameters.OtherScanResultId.HasValue)
            {
                return await baseScanProcessor.RunCompareScansAsync(
                           CommandParameters.ProjectName,
                           CommandParameters.ScanResultId.Value,
                           CommandParameters.OtherScanResultId.Value)
                                              .ConfigureAwait(false);
            }

            if (!string.IsNullOrEmpty(CommandParameters.SettingsExportFile) && !string.IsNullOrEmpty(CommandParameters.ProjectName))
            {
                return await baseScanProcessor.RunExportProjectSettingsAsync(CommandParameters.ProjectName, CommandParameters.SettingsExportFile)
                                              .ConfigureAwait(false);
            }

            // Default when no other mode matched: a scan keyed by project name.
            return await baseScanProcessor.RunAsync(
                    CommandParameters.ScanTarget,
                    CommandParameters.PoliticsPath,
                    CommandParameters.ProjectName,
                    CommandParameters.ReportsFolder,
                    CommandParameters.Reports,
                    CommandParameters.SaveReportsOnServer)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Follows the InnerException chain to its last link; an exception with no inner exception
        /// is returned as it is.
        /// </summary>
        private static Exception GetInnerException(Exception exception)
        {
            var innerException = exception;
            var newInnerException = innerException.InnerException;
            while (newInnerException != null)
            {
                innerException = newInnerException;
                newInnerException = innerException.InnerException;
            }

            return innerException;
        }

        private static void EscapePaths()
        {
            CommandParameters.ScanTarget = EscapePath(CommandParameters.ScanTarget);
        }

        /// <summary>
        /// Null or blank input is returned unchanged. Each TrimEnd runs once, in order, so src/
        /// becomes src but src\/ keeps its backslash and becomes src\.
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
        /// True for modes that do not scan, which lets UpdatePathes accept the agent directory as
        /// the fallback target.
        /// </summary>
        private static bool RunWithoutScanTarget()
        {
            return !string.IsNullOrEmpty(CommandParameters.SettingsExportFile) ||
                   CommandParameters.CompareScanResults || CommandParameters.ListScanResults;
        }

        /// <summary>
        /// Prints a message and returns false for an explicit report type that parsed to NotSet, or
        /// for a local reports list with no supported format; DoWorkAsync turns false into exit
        /// code 11.
        /// </summary>
        private static bool ValidateReportSettings()
        {
            // The report-type check is skipped when OnlyWafReportIsRequested returns true for the
            // reports list.
            if (!WafReportHelper.OnlyWafReportIsRequested(CommandParameters.Reports))
            {
                if (CommandParameters.ReportTypeHasBeenSetByUser && CommandParameters.ReportType == ReportType.NotSet)
                {
                    var reportTypes = ((ReportType[])Enum.GetValues(typeof(ReportType))).Where(x => x != ReportType.NotSet).Select(x => x.ToString()).ToArray();
                    Console.WriteLine(@"Invalid value for the --report-type parameter. Supported report types: " + string.Join(", ", reportTypes));
                    return false;
                }
            }

            // Formats are checked only when reports are saved locally; with SaveReportsOnServer
            // true this returns true without checking.
            if (!string.IsNullOrWhiteSpace(CommandParameters.Reports) && !CommandParameters.SaveReportsOnServer)
            {
                // Supported names are every ReportFormatType except All, plus WAF, and they are
                // compared case-insensitively.
                var outputFormats = ((ReportFormatType[])Enum.GetValues(typeof(ReportFormatType))).Where(x => x != ReportFormatType.All).Select(x => x.ToString()).Union(new[] { "WAF" }).ToArray();
                // Fails only when no entry matches: in WAF,foo the WAF entry matches, so the whole
                // list passes. Entries are not trimmed, so a space after a comma stops that entry
                // from matching.
                var formatContainsNotSupported = CommandParameters.Reports.Split(',').All(x => !outputFormats.Any(y => y.Equals(x, StringComparison.OrdinalIgnoreCase)));
                if (formatContainsNotSupported)
                {
                    Console.WriteLine(@"Invalid value for the --reports parameter.  Supported report formats: " + string.Join(", ", outputFormats));
                    return false;
                }

                return true;
            }

            return true;
        }
    }
}
