/*
 * Holds the options shared by both commands, bound by the CommandLineParser library from long
 * names such as --project-name and single letters such as -u or -v. Every value stays a raw string
 * or bool here. CommandParameters.CommonParse later converts ids to Guids, paths to SystemPath and
 * the report type to the enum, so format errors surface there rather than during binding. Options
 * marked Hidden are left out of the generated help text but are still accepted.
 */
using CommandLine;

namespace AI.ScanAgent.Common
{
    public class CommonCommands
    {
        [Option("project-name", HelpText = "Name of the project you want to scan (case-insensitive).")]
        public string ProjectName { get; set; }

        [Option("full-scan", HelpText = "Start a full project scan.")]
        public bool FullScan { get; set; }

        [Option("policies-path", HelpText = "Path to the file with the security policies.")]
        public string PoliticsPath { get; set; }

        [Option("project-settings-file", HelpText = "Path to the file with the project settings")]
        public string ProjectSettingsPath { get; set; }

        [Option("reports-folder", HelpText = "Path to the folder where reports will be stored.")]
        public string ReportsFolder { get; set; }

        /// <summary>
        /// When this is empty but --reports-folder is given, CommonParse falls back to html.
        /// </summary>
        [Option("reports",
            HelpText =
                "Formats for reports generated after scanning. Comma-separated. Options: waf, xml, json, html, and custom.")]
        public string Reports { get; set; }

        [Option("scan-target", HelpText = "Path to the folder or file with the application you want to scan.")]
        public string ScanTarget { get; set; }

        [Option("restore-sources",
            HelpText =
                "Load the application from the server for scanning. " + "Use --scan-target to specify the path to the folder where to save " +
                "the application. All the existing folder contents will be overwritten.", Hidden = true)]
        public bool NeedRestoreSources { get; set; }

        /// <summary>
        /// This is a string rather than the enum, so values that are not names, or that contain
        /// commas, reach CommonParse. They are then kept as a user report name instead of failing
        /// the parse.
        /// </summary>
        [Option("report-type",
            HelpText =
                "Report type. Options: PlainReport, AutoCheck, Nist, Oud4, Owasp, Owaspm, Pcidss, and Sans.")]
        public string ReportTypeStr { get; set; }

        [Option('v', "version", HelpText = "Build version.")]
        public bool Version { get; set; }

        [Option("scan-off",
            HelpText = "Do not scan.")]
        public bool ScanOff { get; set; }

        [Option("list-results",
            HelpText = "Get list of guids of scan results", Hidden = true)]
        public bool ListScanResults { get; set; }

        [Option("nolocalize", HelpText = "Not to use localization", Hidden = true)]
        public bool NoLocalize { get; set; }

        [Option("noclearcache", HelpText = "Clear cache", Hidden = true)]
        public bool NoClearCache { get; set; }

        [Option("debug", HelpText = "Work in debug regime", Hidden = true)]
        public bool IsDebug { get; set; }

        /// <summary>
        /// Defaults to true; CommonParse switches it off whenever --full-scan is also given.
        /// </summary>
        [Option("incremental", Default = true, HelpText = "Start incremental scan if possible", Hidden = true)]
        public bool Incremental { get; set; }
        
        /// <summary>
        /// Used as the scan result id only when --scan-result-id is absent.
        /// </summary>
        [Option("s1", HelpText = "Other scan result id for compare", Hidden = true)]
        public string ShortScanResultId { get; set; }
        
        [Option("s2", HelpText = "Other scan result id for compare", Hidden = true)]
        public string OtherScanResultId { get; set; }

        [Option("service", HelpText = "Run by service", Hidden = true)]
        public bool RunByService { get; set; }

        [Option("ddpython", HelpText = "Download dependencies on Python", Hidden = true)]
        public bool DownloadDependenciesPython { get; set; }

        /// <summary>
        /// Both ids must be Guid text when present; a malformed value makes CommandParameters
        /// return exit code 3.
        /// </summary>
        [Option("project-id", HelpText = "ID of the scanned project.")]
        public string ProjectId { get; set; }
        
        [Option("scan-result-id", HelpText = "ID of the scan result.")]
        public string ScanResultId { get; set; }

        [Option('u', HelpText = "Server URI")] public string ServerUri { get; set; }

        [Option('t', HelpText = "Access token")] public string AccessToken { get; set; }
    }
}
