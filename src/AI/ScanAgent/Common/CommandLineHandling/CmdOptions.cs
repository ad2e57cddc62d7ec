/*
 * Declares the scan agent's command-line options for System.CommandLine and attaches blank-value
 * validation to the string-valued ones. The constructor creates each option with its alias and
 * help text, then calls AddValidatorsForStringOptions. Each string option and the report list gets
 * a validator that stores an error on the parse result when the option is supplied with an empty
 * or whitespace value. Boolean options get no validator. The options are exposed as public fields
 * for the caller that builds the command.
 */
using System.CommandLine;
using System.CommandLine.Parsing;
using System.Linq;
using Utilities.Common.Extensions;

namespace AI.ScanAgent.Common.CommandLineHandling
{
    public class CmdOptions
    {
        public CmdOptions()
        {
            AgentIdOption = new Option<string>("--agent-id", "Agent registration id.");
            SynchronizeWithOtherInstancesOption = new Option<bool>("--sync",
                "Synchronize with other instances of the scan agent application. All instances are queued.");
            // IsHidden leaves the option out of the generated help text while it still parses
            // normally.
            SaveReportsOnServerOption = new Option<bool>("--save-reports-on-server",
                "Save reports on the server. Use with --reports.")
            { IsHidden = true };
            SettingsExportFileOption = new Option<string>("--settings-export-file",
                "Export the project settings as a JSON file to a specified path.");
            LogLevelOption = new Option<string>("--log-level", "Override log level.");
            ProjectNameOption = new Option<string>("--project-name",
                "Name of the project you want to scan (case-insensitive).");
            FullScanOption = new Option<bool>("--full-scan", "Start a full project scan.");
            PoliticsPathOption = new Option<string>("--policies-path", "Path to the file with the security policies.");
            ProjectSettingsPathOption = new Option<string>("--project-settings-file",
                "Path to the file with the project settings");
            ReportsFolderOption = new Option<string>("--reports-folder", "Path to the folder where reports will be stored.");
            ScanTargetOption = new Option<string>("--scan-target",
                "Path to the folder or file with the application you want to scan.");
            NeedRestoreSourcesOption = new Option<bool>("--restore-sources",
                "Load the application from the server for scanning. Use --scan-target to specify the path to the folder where to save the application. All the existing folder contents will be overwritten.") { IsHidden = true };
            // AllowMultipleArgumentsPerToken lets one --report take several space-separated
            // values, so "--report HTML JSON" yields the array ["HTML", "JSON"] instead of
            // requiring --report before each value.
            ReportsOption = new Option<string[]>("--report",
                "Reports to be generated after scanning. In case of multiple selection, the values must be separated by a space. Possible values: PlainReport, HTML, XML, JSON, MD, Sarif, AutoCheck, Nist, Oud4, Owasp, Owaspm, Pcidss, Sans, and custom report names.")
            {
                AllowMultipleArgumentsPerToken = true
            };
            GenerateWafPatchOption = new Option<bool>("--waf-patch", "Generate WAF Patch.");
            // Two aliases, so both -v and --version set this one flag.
            VersionOption = new Option<bool>(new[] { "-v", "--version" }, "Build version.");
            ScanOffOption = new Option<bool>("--scan-off", "Do not scan.");
            ListScanResultsOption = new Option<bool>("--list-results", "Get list of guids of scan results")
            { IsHidden = true };
            NoLocalizeOption = new Option<bool>("--nolocalize", "Not to use localization")
            { IsHidden = true };
            NoClearCacheOption = new Option<bool>("--noclearcache", "Clear cache")
            { IsHidden = true };
            IsDebugOption = new Option<bool>("--debug", "Work in debug regime")
            { IsHidden = true };
            // The factory sets the default to true, so incremental scanning stays on unless the
            // command line passes --incremental false.
            IncrementalOption = new Option<bool>("--incremental", () => true, "Start incremental scan if possible")
            { IsHidden = true };
            ShortScanResultIdOption = new Option<string>("--s1", "Other scan result id for compare")
            { IsHidden = true };
            OtherScanResultIdOption = new Option<string>("--s2", "Other scan result id for compare")
            { IsHidden = true };
            RunByServiceOption = new Option<bool>("--service", "Run by service")
            { IsHidden = true };
            DownloadDependenciesPythonOption = new Option<bool>("--ddpython", "Download dependencies on Python")
            { IsHidden = true };
            ProjectIdOption = new Option<string>("--project-id", "ID of the scanned project.");
            ScanResultIdOption = new Option<string>("--scan-result-id", "ID of the scan result.");
            // Single-dash short names with no long alias; their validators below still reject a
            // blank value.
            ServerUriOption = new Option<string>("-u", "Server URI");
            AccessTokenOption = new Option<string>("-t", "Access token");
            ReportAdditionalDataOption = new Option<string>("--report-additional-data", "Report additional data");
            // Must run after every option field is assigned, because it calls AddValidator on each
            // field and would dereference null if called earlier.
            AddValidatorsForStringOptions();
        }

        /// <summary>
        /// Every validator uses the same pattern: read the parsed value, and if it was given but
        /// blank, set ErrorMessage on the OptionResult so parsing reports an error. Each lambda
        /// reads its option field through this when it runs, not when it is attached.
        /// </summary>
        private void AddValidatorsForStringOptions()
        {
            AgentIdOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(AgentIdOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            SettingsExportFileOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(SettingsExportFileOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            LogLevelOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(LogLevelOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            ProjectNameOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(ProjectNameOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            PoliticsPathOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(PoliticsPathOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            ProjectSettingsPathOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(ProjectSettingsPathOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            ReportsFolderOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(ReportsFolderOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            ScanTargetOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(ScanTargetOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            // The report list is checked as a whole with the IsNullOrEmpty extension instead of
            // IsNotNullAndEmpty, so individual entries are not tested for whitespace here.
            ReportsOption.AddValidator((result) =>
            {
                if (result.GetValueForOption(ReportsOption).IsNullOrEmpty())
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            ShortScanResultIdOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(ShortScanResultIdOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            OtherScanResultIdOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(OtherScanResultIdOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            ProjectIdOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(ProjectIdOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            ScanResultIdOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(ScanResultIdOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            ServerUriOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(ServerUriOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            AccessTokenOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(AccessTokenOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
            ReportAdditionalDataOption.AddValidator((result) =>
            {
                if (IsNotNullAndEmpty(result.GetValueForOption(ReportAdditionalDataOption)))
                {
                    result.ErrorMessage = GetEmptyOptionError(result);
                }
            });
        }

        /// <summary>
        /// Builds the message from the option's Name, so all validators share one wording.
        /// </summary>
        private string GetEmptyOptionError(OptionResult result)
        {
            return $"{result.Option.Name} must not be empty or whitespace";
        }

        /// <summary>
        /// True only for a value that is present but blank: null gives false, "" and "   " give
        /// true, "abc" gives false. Because null gives false, a null value passes validation.
        /// </summary>
        private bool IsNotNullAndEmpty(string line)
        {
            return line is not null && string.IsNullOrWhiteSpace(line);
        }

        /// <summary>
        /// Public mutable fields set once by the constructor; replacing one later changes what the
        /// validator lambdas read, but not which option carries each validator.
        /// </summary>
        public Option<string> AgentIdOption;
        public Option<bool> SynchronizeWithOtherInstancesOption;
        public Option<bool> SaveReportsOnServerOption;
        public Option<string> SettingsExportFileOption;
        public Option<string> LogLevelOption;
        public Option<string> ProjectNameOption;
        public Option<bool> FullScanOption;
        public Option<string> PoliticsPathOption;
        public Option<string> ProjectSettingsPathOption;
        public Option<string> ReportsFolderOption;
        public Option<string> ScanTargetOption;
        public Option<bool> NeedRestoreSourcesOption;
        /// <summary>
        /// An array because the option accepts several values per token.
        /// </summary>
        public Option<string[]> ReportsOption;
        public Option<bool> GenerateWafPatchOption;
        public Option<bool> VersionOption;
        public Option<bool> ScanOffOption;
        public Option<bool> ListScanResultsOption;
        public Option<bool> NoLocalizeOption;
        public Option<bool> NoClearCacheOption;
        public Option<bool> IsDebugOption;
        public Option<bool> IncrementalOption;
        public Option<string> ShortScanResultIdOption;
        public Option<string> OtherScanResultIdOption;
        public Option<bool> RunByServiceOption;
        public Option<bool> DownloadDependenciesPythonOption;
        public Option<string> ProjectIdOption;
        public Option<string> ScanResultIdOption;
        public Option<string> ServerUriOption;
        public Option<string> AccessTokenOption;
        public Option<string> ReportAdditionalDataOption;
    }
}
