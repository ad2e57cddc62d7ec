/*
 * Plain mutable holder with one property per option in CmdOptions, under matching names, for
 * carrying parsed command-line values. It has no logic, validation or defaults of its own, so each
 * property starts at its type's default.
 */
using System.Collections.Generic;

namespace AI.ScanAgent.Common.CommandLineHandling
{
    public class CmdState
    {
        public string AgentId { get; set; }
        public bool SynchronizeWithOtherInstances { get; set; }
        public bool SaveReportsOnServer { get; set; }
        public string SettingsExportFile { get; set; }
        public string LogLevel { get; set; }
        public string ProjectName { get; set; }
        public bool FullScan { get; set; }
        public string PoliticsPath { get; set; }
        public string ProjectSettingsPath { get; set; }
        public string ReportsFolder { get; set; }
        public string ScanTarget { get; set; }
        public bool NeedRestoreSources { get; set; }
        /// <summary>
        /// A read-only collection of the --report values; a parsed string[] can be assigned
        /// directly because arrays implement this interface.
        /// </summary>
        public IReadOnlyCollection<string> Reports { get; set; }
        public bool GenerateWafPatch { get; set; }
        public bool Version { get; set; }
        public bool ScanOff { get; set; }
        public bool ListScanResults { get; set; }
        public bool NoLocalize { get; set; }
        public bool NoClearCache { get; set; }
        public bool IsDebug { get; set; }
        /// <summary>
        /// Starts false here even though the --incremental option defaults to true, so the value
        /// has to be copied from the parse result.
        /// </summary>
        public bool Incremental { get; set; }
        public string ShortScanResultId { get; set; }
        public string OtherScanResultId { get; set; }
        public bool RunByService { get; set; }
        public bool DownloadDependenciesPython { get; set; }
        public string ProjectId { get; set; }
        public string ScanResultId { get; set; }
        public string ServerUri { get; set; }
        public string AccessToken { get; set; }
        public string ReportAdditionalData { get; set; }
    }
}
