/*
 * Turns command-line arguments into process-wide static settings that the rest of the program
 * reads after loading. LoadAgent and LoadAisa parse with one shared, preconfigured Parser into
 * AgentCommands or AisaCommands. On success, the command-specific values are copied first and
 * CommonParse then fills the shared fields. On failure, HandleErrors prints help or the errors and
 * chooses the exit code. ParseIds wraps both paths so that a malformed Guid becomes an exit code
 * rather than an exception. Fields are assigned only on a successful parse, so after a failure
 * they keep their defaults or earlier values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI.Common.PathUtils;
using AI.Domain.Report.Enums;
using CommandLine;
using CommandLine.Text;
using Utilities.Common.Extensions;

namespace AI.ScanAgent.Common
{
    public static class CommandParameters
    {
        public static bool IsBinaryEnabled;
        public static bool Version;
        public static bool IsConsoleEnabled;
        public static bool IsDebug;
        /// <summary>
        /// Starts true so incremental scanning is assumed until CommonParse recomputes it from the
        /// incremental and full-scan options.
        /// </summary>
        public static bool Incremental = true;
        public static bool NeedRestoreSources;
        public static bool NoClearCache;
        public static bool NoLocalize;
        public static SystemPath PoliticsPath;
        public static string LogLevel;
        public static string ProjectName;
        public static SystemPath ProjectSettingsPath;
        public static SystemPath PolicySettingsPath;
        public static bool Status;
        public static string Reports;
        public static bool CreateProjectIfNotExist;
        public static SystemPath ReportsFolder;
        public static bool SaveReportsOnServer;
        public static SystemPath ScanTarget;
        public static bool SynchronizeWithOtherInstances;
        public static Guid? ProjectId;
        public static Guid? ScanResultId;
        public static bool NoWait;
        public static bool ListScanResults;
        public static Guid? OtherScanResultId;
        public static bool RunByService;
        public static string SettingsExportFile;
        /// <summary>
        /// PlainReport is the default; CommonParse replaces it only when a reports folder or a
        /// report type is given.
        /// </summary>
        public static ReportType ReportType = ReportType.PlainReport;
        public static string UserReportName;
        public static bool ReportTypeHasBeenSetByUser;
        public static bool ScanOff;
        public static string ServerUri;
        public static string AccessToken;
        public static bool DownloadDependenciesPython;

        /// <summary>
        /// Returns 0 on success. A non-zero value comes from HandleErrors: 1 for help, 2 for a
        /// missing value, 3 for an unknown option (or, from ParseIds, a malformed id), 4 for
        /// anything else.
        /// </summary>
        public static int LoadAgent(string[] args)
            => ParseIds(() => AgentParse(args, ArgParser));

        /// <summary>
        /// Returns the same exit codes as LoadAgent, but binds AisaCommands and so accepts the
        /// AISA-only options.
        /// </summary>
        public static int LoadAisa(string[] args)
            => ParseIds(() => AisaParse(args, ArgParser));

        /// <summary>
        /// An id option that is no Guid fails the parse as an invalid argument.
        /// </summary>
        private static int ParseIds(Func<int> parse)
        {
            // Only FormatException is caught here; any other exception from parsing propagates to
            // the caller. A Guid failure can happen after some fields are already assigned, so
            // those earlier values remain set.
            try
            {
                return parse();
            }
            catch (FormatException e)
            {
                Console.WriteLine("Parsing failed");
                Console.WriteLine(e.Message);
                return ParserExitCodes.InvalidArgument;
            }
        }

        private static int AisaParse(string[] args, Parser parser)
        {
            // The library runs exactly one of the WithParsed and WithNotParsed callbacks, so the
            // code stays Ok unless the not-parsed branch replaces it.
            int parserExitCode = ParserExitCodes.Ok;
            var parserResult = parser.ParseArguments<AisaCommands>(args);
            parserResult.WithParsed(parameter =>
            {
                CreateProjectIfNotExist = parameter.CreateProjectIfNotExist;
                Status = parameter.Status;
                NoWait = parameter.NoWait;
                PolicySettingsPath = parameter.PolicySettingsPath.AsPath();
                LogLevel = parameter.LogLevel;
                CommonParse(parameter);
            }).WithNotParsed(errors =>
            {
                parserExitCode = HandleErrors(errors.ToList(), parserResult);
            });
            return parserExitCode;
        }

        private static int AgentParse(string[] args, Parser parser)
        {
            int parserExitCode = ParserExitCodes.Ok;
            var parserResult = parser.ParseArguments<AgentCommands>(args);
            parserResult.WithParsed(parameter =>
            {
                SaveReportsOnServer = parameter.SaveReportsOnServer;
                SynchronizeWithOtherInstances = parameter.SynchronizeWithOtherInstances;
                SettingsExportFile = parameter.SettingsExportFile;
                CommonParse(parameter);
            }).WithNotParsed(errors =>
            {
                parserExitCode = HandleErrors(errors.ToList(), parserResult);
            });
            return parserExitCode;
        }

        /// <summary>
        /// Copies options shared by both commands. Any non-empty id string that is not a valid Guid
        /// makes the Guid constructor throw a FormatException, which ParseIds turns into an exit code.
        /// </summary>
        private static void CommonParse(CommonCommands parameter)
        {
            Version = parameter.Version;
            NoLocalize = parameter.NoLocalize;
            NoClearCache = parameter.NoClearCache;
            IsDebug = parameter.IsDebug;
            // The full-scan option overrides the incremental default: with --full-scan the result
            // is false even though Incremental defaults to true.
            Incremental = parameter.Incremental && parameter.FullScan == false;
            NeedRestoreSources = parameter.NeedRestoreSources;
            ScanOff = parameter.ScanOff;
            DownloadDependenciesPython = parameter.DownloadDependenciesPython;
            RunByService = parameter.RunByService;
            ListScanResults = parameter.ListScanResults;
            OtherScanResultId = string.IsNullOrEmpty(parameter.OtherScanResultId)
                ? null
                : new Guid(parameter.OtherScanResultId);
            if (string.IsNullOrEmpty(parameter.ShortScanResultId) == false)
            {
                ScanResultId = new Guid(parameter.ShortScanResultId);
            }
            ProjectName = parameter.ProjectName;
            ProjectSettingsPath = parameter.ProjectSettingsPath.AsPath();
            PoliticsPath = parameter.PoliticsPath.AsPath();
            ReportsFolder = parameter.ReportsFolder.AsPath();
            ScanTarget = parameter.ScanTarget.AsPath();
            ProjectId = string.IsNullOrEmpty(parameter.ProjectId) ? null : new Guid(parameter.ProjectId);
            ScanResultId = string.IsNullOrEmpty(parameter.ScanResultId)
                ? (string.IsNullOrEmpty(parameter.ShortScanResultId) ? null : ScanResultId)
                : new Guid(parameter.ScanResultId);
            // Reports changes only when a value is given. With only --reports-folder, it falls
            // back to html with a plain report. With neither option, it keeps its previous value.
            if (!string.IsNullOrWhiteSpace(parameter.Reports))
            {
                Reports = parameter.Reports;
            }
            else if (!string.IsNullOrWhiteSpace(parameter.ReportsFolder))
            {
                Reports = "html";
                ReportType = ReportType.PlainReport;
            }

            if (!string.IsNullOrWhiteSpace(parameter.ReportTypeStr))
            {
                var reportType = parameter.ReportTypeStr;
                
                // Without this check, Enum.TryParse would accept "Owasp,Sans" as a combined flag
                // value. Any comma therefore forces Unknown. Parsing ignores case, so "owasp"
                // gives Owasp, while "owasp,sans" or "my-template" gives Unknown and is kept as
                // UserReportName.
                var reportTypeHasMoreThanOneParameter = reportType.IsNullOrWhiteSpace() == false && reportType.Contains(',');
                ReportType = reportTypeHasMoreThanOneParameter ? ReportType.Unknown :
                    Enum.TryParse(reportType, true, out ReportType reportTypeParsed) ? reportTypeParsed : ReportType.Unknown;
                
                if (ReportType == ReportType.Unknown)
                {
                    UserReportName = reportType;
                }

                // Set even when the value was unknown, because the user still chose something and
                // the name is kept in UserReportName.
                ReportTypeHasBeenSetByUser = true;
            }

            // Copied as given, so both stay null when -u or -t is absent.
            ServerUri = parameter.ServerUri;
            AccessToken = parameter.AccessToken;
        }

        /// <summary>
        /// Help takes precedence: when the errors amount to a help request, only the help text is
        /// printed and exit code 1 is returned.
        /// </summary>
        private static int HandleErrors<T>(IReadOnlyCollection<Error> errors, ParserResult<T> parserResult)
        {
            if (errors.IsHelp())
            {
                Console.WriteLine(HelpText.AutoBuild(parserResult, h =>
                {
                    h.AutoHelp = true;
                    // The parser's built-in version handling is off, so the Version option
                    // declared in CommonCommands is bound as an ordinary flag.
                    h.AutoVersion = false;
                    return HelpText.DefaultParsingErrorsHandler(parserResult, h);
                }, 80));
                return ParserExitCodes.HelpRequested;
            }

            Console.WriteLine("Parsing failed");
            System.Diagnostics.Trace.WriteLine("Parsing failed");
            // Returns on the first missing-value or unknown-option error. Other errors are printed
            // and skipped. For [UnknownOption, MissingValue], only the first is handled and 3 is
            // returned; a list with neither kind ends at 4.
            foreach (var error in errors)
            {
                System.Diagnostics.Trace.WriteLine(error.ToString());
                Console.WriteLine(error.ToString());

                if (error.Tag == ErrorType.MissingValueOptionError)
                {
                    Console.WriteLine("Some of console option values were missed");
                    return ParserExitCodes.MissedOptionValue;
                }

                if (error.Tag == ErrorType.UnknownOptionError)
                {
                    Console.WriteLine("Unknown argument");
                    return ParserExitCodes.InvalidArgument;
                }
            }

            return ParserExitCodes.UnknownError;
        }

        /// <summary>
        /// HelpWriter is null so the library prints nothing itself and HandleErrors controls all
        /// output. With unknown arguments not ignored, a misspelled option becomes an
        /// UnknownOptionError and yields exit code 3. Because dash-dash is enabled, a "--" argument
        /// ends option parsing.
        /// </summary>
        private static readonly Parser ArgParser = new Parser(parser =>
        {
            parser.EnableDashDash = true;
            parser.IgnoreUnknownArguments = false;
            parser.CaseInsensitiveEnumValues = true;
            parser.AutoHelp = true;
            parser.AutoVersion = false;
            parser.HelpWriter = null;
        });
    }
}
