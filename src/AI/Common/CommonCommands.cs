/*
 * Options shared by both entry points; AgentCommands and AisaCommands inherit them, and
 * CommandParameters.CommonParse copies them into static fields. Ids arrive as text and become
 * Guids only there, so a malformed id ends the load with exit code 3 instead of a parser error.
 * Options marked Hidden still parse but are left out of the generated help.
 */
using System;
using CommandLine;
using Messages.DataContracts;
#pragma warning disable 1591

namespace AI.Common
{
    public class CommonCommands
    {
        [Option("project-name", Default = "", HelpText = "Name of the project you want to scan (case-insensitive).")]
        public string ProjectName { get; set; }

        /// <summary>
        /// Takes precedence over --incremental: CommonParse sets Incremental to false whenever this
        /// is given.
        /// </summary>
        [Option("full-scan", Default = false, HelpText = "Start a full project scan.")]
        public bool FullScan { get; set; }

        [Option("policies-path", Default = "", HelpText = "Path to the file with the security policies.")]
        public string PoliticsPath { get; set; }

        [Option("project-settings-file", Default = "", HelpText = "Path to the file with the project settings")]
        public string ProjectSettingsPath { get; set; }

        [Option("reports-folder", Default = "", HelpText = "Path to the folder where reports will be stored.")]
        public string ReportsFolder { get; set; }

        /// <summary>
        /// Kept as raw text; when it is blank but --reports-folder is set, CommonParse falls back
        /// to "html".
        /// </summary>
        [Option("reports", Default = "", HelpText = "Formats for reports generated after scanning. Comma-separated. Options: waf, xml, html, and custom.")]
        public string Reports { get; set; }

        [Option("scan-target", Default = "",
            HelpText = "Path to the folder or file with the application you want to scan.")]
        public string ScanTarget { get; set; }

        [Option("restore-sources", Default = false,
            HelpText =
                "Load the application from the server for scanning. Use --scan-target to specify the path to the folder where to save the application. All the existing folder contents will be overwritten.",
            Hidden = true)]
        public bool NeedRestoreSources { get; set; }

        /// <summary>
        /// Free text rather than the enum, so a comma-separated list or a name that is not a
        /// ReportType member can be kept as a custom report name.
        /// </summary>
        [Option("report-type", Default = "", HelpText = "Report type.")]
        public string ReportTypeStr { get; set; }

        /// <summary>
        /// Works as a plain option because the parser's AutoVersion is off, and CommonParse copies
        /// it into CommandParameters.Version.
        /// </summary>
        [Option('v', "version", Default = false, 
            HelpText = "Build version.")]
        public bool Version { get; set; }

        [Option("scan-off", Default = false, HelpText = "Do not scan.")]
        public bool ScanOff { get; set; }

        [Option("compare-scans", Default = false, HelpText = "Compare scan results", Hidden = true)]
        public bool CompareScanResults { get; set; }

        [Option("list-results", Default = false, HelpText = "Get list of guids of scan results", Hidden = true)]
        public bool ListScanResults { get; set; }


        [Option("nolocalize", Default = false, HelpText = "Not to use localization", Hidden = true)]
        public bool NoLocalize { get; set; }


        [Option("noclearcache", Default = false, HelpText = "Clear cache", Hidden = true)]
        public bool NoClearCach { get; set; }

        [Option("debug", Default = false, HelpText = "Work in debug regime", Hidden = true)]
        public bool IsDebug { get; set; }

        /// <summary>
        /// Defaults to true; CommonParse combines it with --full-scan, which wins.
        /// </summary>
        [Option("incremental", Default = true, HelpText="Start incremental scan if possible", Hidden = true)]
        public bool Incremental { get; set; }

        /// <summary>
        /// CommonParse uses --s1 as ScanResultId when --scan-result-id is empty, and --s2 fills
        /// OtherScanResultId.
        /// </summary>
        [Option("s1", Default = "", HelpText= "Other scan result id for compare", Hidden = true)]
        public string ShortScanResultId { get; set; }

        [Option("s2", Default = "", HelpText = "Other scan result id for compare", Hidden = true)]
        public string OtherScanResultId { get; set; }

        [Option("service", Default = false, HelpText = "Run by service", Hidden = true)]
        public bool RunByService { get; set; }

        [Option("ddpython", Default = false, HelpText = "Download dependencies on Python", Hidden = true)]
        public bool DownloadDependenciesPython { get; set; }
        
        
        /// <summary>
        /// CommonParse converts a non-empty value with new Guid, and a malformed one makes the load
        /// return 3.
        /// </summary>
        [Option("project-id", Default = "", HelpText = "ID of the scanned project.")]
        public string ProjectId { get; set; }

        [Option("scan-result-id", Default = "", HelpText = "ID of the scan result.")]
        public string ScanResultId { get; set; }
    }
}
