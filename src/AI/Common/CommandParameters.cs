/*
 * Turns command-line arguments into process-wide static settings. LoadAgent or LoadAisa runs one
 * shared parser into AgentCommands or AisaCommands, copies the entry-specific options, and then
 * CommonParse copies the shared ones and derives Incremental, the scan result ids and the report
 * choice. Each returns 0 on success, 1 when help was shown, 2 to 4 for parser errors from
 * HandleErrors, or 3 when an id is not a Guid. Only a successful parse writes fields, and Reports
 * and ReportType change only when their options are given, so otherwise values from an earlier
 * call or the initializers remain.
 */
using System;
using System.Linq;
using AI.ScanAgent.Common.Services;
using CommandLine;
using CommandLine.Text;
using Messages.DataContracts;
using Utilities.Common.Extensions;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AI.ScanAgent.Test")]

namespace AI.Common
{
    public static class CommandParameters
    {
        public static bool IsBinaryEnabled;
        public static bool Version;
        public static bool IsConsoleEnabled;
        public static bool IsDebug;
        public static bool NeedRestoreSources;
        public static bool NoClearCache;
        public static bool NoLocalize;
        public static string PoliticsPath;
        public static string LogLevel;
        public static string ProjectName;
        public static string ProjectSettingsPath;
        public static string PolicySettingsPath;

        /// <summary>
        /// True by default; CommonParse replaces it with the incremental option and forces false
        /// when --full-scan is given.
        /// </summary>
        public static bool Incremental = true;
        /// <summary>
        /// Stays HTML unless --report-type is given; --reports-folder without --reports also resets
        /// it to HTML.
        /// </summary>
        public static ReportType ReportType = ReportType.HTML;

        // console
        public static bool Status;
        /// <summary>
        /// Comma-separated report formats; keeps its previous value, initially null, when neither
        /// --reports nor --reports-folder is given.
        /// </summary>
        public static string Reports;
        public static bool CreateProjectIfNotExist;
        public static string ReportsFolder;

        // agent console
        public static bool SaveReportsOnServer;
        public static string ScanTarget;
        public static bool SynchronizeWithOtherInstances;

        /// <summary>
        /// Null when the matching option is empty, otherwise the parsed Guid.
        /// </summary>
        public static Guid? ProjectId;
        public static Guid? ScanResultId;
        public static bool NoWait;
        public static bool ListScanResults;
        public static bool CompareScanResults;
        public static Guid? OtherScanResultId;

        public static bool RunByService;

        public static string SettingsExportFile;
        public static string UserReportName;
        /// <summary>
        /// Set only when --report-type is non-blank, marking ReportType as chosen on the command
        /// line rather than left at its default.
        /// </summary>
        public static bool ReportTypeHasBeenSetByUser;
        public static bool ScanOff;
        public static bool DownloadDependenciesPython;
       
        public static int LoadAgent(string[] args)
        {
            return ParseIds(() => AgentParse(args, ArgParser));
        }

        public static int LoadAisa(string[] args)
        {
            return ParseIds(() => AisaParse(args, ArgParser));
        }

        /// <summary>
        /// An id option that is no Guid fails the parse as an invalid argument (3).
        /// </summary>
        private static int ParseIds(Func<int> parse)
        {
            try
            {
                // A FormatException here comes from a Guid conversion in CommonParse, and fields
                // assigned before the failing conversion keep their new values.
                return parse();
            }
            catch (FormatException e)
            {
                Console.WriteLine(@"Parsing failed");
                Console.WriteLine(e.Message);
                return 3;
            }
        }

        /// <summary>
        /// Shared by both entry points. With HelpWriter null the library prints nothing itself, so
        /// HandleErrors writes help and errors; AutoVersion off lets --version reach the Version
        /// property as an ordinary option, and unknown arguments become errors instead of being
        /// skipped.
        /// </summary>
        private static Parser ArgParser = new Parser(parser =>
        {
            parser.EnableDashDash = true;
            parser.IgnoreUnknownArguments = false;
            parser.CaseInsensitiveEnumValues = true;
            parser.AutoHelp = true;
            parser.AutoVersion = false;
            parser.HelpWriter = null;
        });

        private static int AisaParse(string[] args, Parser parser)
        {
            int parserExitCode = 0;
            var parserResult = parser.ParseArguments<AisaCommands>(args);
            parserResult
                .WithParsed(parameter =>
                {
                    CreateProjectIfNotExist = parameter.CreateProjectIfNotExist;
                    Status = parameter.Status;
                    NoWait = parameter.NoWait;
                    PolicySettingsPath = parameter.PolicySettingsPath;
                    LogLevel = parameter.LogLevel;
                    
                    CommonParse(parameter);
                })
                .WithNotParsed(errors => parserExitCode = HandleErrors(errors, parserResult));
            return parserExitCode;
        }

        private static int AgentParse(string[] args, Parser parser)
        {
            int parserExitCode = 0;
            var parserResult = parser.ParseArguments<AgentCommands>(args);
            parserResult
                .WithParsed(parameter =>
                {
                    SaveReportsOnServer = parameter.SaveReportsOnServer;
                    SynchronizeWithOtherInstances = parameter.SynchronizeWithOtherInstances;
                    SettingsExportFile = parameter.SettingsExportFile;
                    CommonParse(parameter);
                })
                .WithNotParsed(errors => parserExitCode = HandleErrors(errors, parserResult));
            return parserExitCode;
        }

        private static void CommonParse(CommonCommands parameter)
        {
            Version = parameter.Version;
            NoLocalize = parameter.NoLocalize;
            NoClearCache = parameter.NoClearCach;
            IsDebug = parameter.IsDebug;
            // --full-scan overrides --incremental: with the default incremental true, true &&
            // !true gives false.
            Incremental = parameter.Incremental && !parameter.FullScan;
            NeedRestoreSources = parameter.NeedRestoreSources;
            ScanOff = parameter.ScanOff;
            DownloadDependenciesPython = parameter.DownloadDependenciesPython;
            RunByService = parameter.RunByService;
            ListScanResults = parameter.ListScanResults;
            CompareScanResults = parameter.CompareScanResults;
            // new Guid throws FormatException on malformed text, which ParseIds turns into exit
            // code 3.
            OtherScanResultId = string.IsNullOrEmpty(parameter.OtherScanResultId) ? (Guid?) null : new Guid(parameter.OtherScanResultId);
            if (!string.IsNullOrEmpty(parameter.ShortScanResultId))
            {
                // The ScanResultId assignment below keeps this value unless the long option is
                // also given.
                ScanResultId = new Guid(parameter.ShortScanResultId);
            }
            ProjectName = parameter.ProjectName;
            ProjectSettingsPath = parameter.ProjectSettingsPath;
            PoliticsPath = parameter.PoliticsPath;
            ReportsFolder = parameter.ReportsFolder;
            ScanTarget = parameter.ScanTarget;
            ProjectId = string.IsNullOrEmpty(parameter.ProjectId) ? (Guid?) null : new Guid(parameter.ProjectId);
            // With neither --scan-result-id nor --s1 the id becomes null, even if an earlier call
            // set it; --s1 A with --scan-result-id B gives B.
            ScanResultId = !string.IsNullOrEmpty(parameter.ScanResultId) ? new Guid(parameter.ScanResultId) : string.IsNullOrEmpty(parameter.ShortScanResultId) ? (Guid?) null : ScanResultId;

            // A blank --reports with a --reports-folder falls back to HTML output; with neither,
            // Reports and ReportType keep their current values.
            if (!string.IsNullOrWhiteSpace(parameter.Reports))
            {
                Reports = parameter.Reports;
            }
            else if (!string.IsNullOrWhiteSpace(parameter.ReportsFolder))
            {
                Reports = "html";
                ReportType = ReportType.HTML;
            }

            if (!string.IsNullOrWhiteSpace(parameter.ReportTypeStr))
            {
                var strValue = parameter.ReportTypeStr;
                // A comma means several types, so the whole string is kept as a custom name:
                // "xml,html" gives Custom with UserReportName "xml,html".
                if (!strValue.IsNullOrWhiteSpace() && strValue.Contains(','))
                {
                    ReportType = ReportType.Custom;
                }
                else
                {
                    // Case-insensitive match against ReportType; a name that is not a member falls
                    // back to Custom and is stored as UserReportName.
                    ReportType = Enum.TryParse(strValue, true, out ReportType e) ? e : ReportType.Custom;
                }
                
                if (ReportType == ReportType.Custom)
                {
                    UserReportName = strValue;
                }
                ReportTypeHasBeenSetByUser = true;
            }
        }

        /// <summary>
        /// A help request prints the generated help at 80 columns and returns 1. Otherwise errors
        /// are printed and traced in order, and the first missing-value error returns 2 and the
        /// first unknown-option error returns 3, so later errors are not printed; if neither
        /// occurs, 4. For example, a bad-format error followed by an unknown option prints both and
        /// returns 3.
        /// </summary>
        private static int HandleErrors<T>(System.Collections.Generic.IEnumerable<Error> errors, ParserResult<T> parserResult)
        {
            if (errors.IsHelp())
            {
                Console.WriteLine(HelpText.AutoBuild(parserResult, h =>
                {
                    h.AutoHelp = true;
                    h.AutoVersion = false;
                    return HelpText.DefaultParsingErrorsHandler(parserResult, h);
                }, 80));
                return 1;
            }

            Console.WriteLine(@"Parsing failed");
            System.Diagnostics.Trace.WriteLine(@"Parsing failed");
            foreach (var error in errors)
            {
                System.Diagnostics.Trace.WriteLine(error);
                Console.WriteLine(error);
                if (error.Tag == ErrorType.MissingValueOptionError)
                {
                    Console.WriteLine("Some of console option values were missed");
                    return 2;
                }

                if (error.Tag == ErrorType.UnknownOptionError)
                {
                    Console.WriteLine("Unknown argument");
                    return 3;
                }
            }

            return 4;
        }
    }
}
