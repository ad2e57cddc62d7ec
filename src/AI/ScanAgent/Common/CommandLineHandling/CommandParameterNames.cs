/*
 * Keeps command-line switch spellings as string constants, grouped by feature. CmdOptions declares
 * its own alias strings and does not reference these constants, so changing a value here does not
 * change what that parser accepts, and the reverse also holds. Some constants, such as Console,
 * StatusName, NoWait, CreateProjectIfNotExist and CompareScans, have no matching option in
 * CmdOptions.
 */
namespace AI.ScanAgent.Common.CommandLineHandling
{
    public static class CommandParameterNames
    {
        public const string AgentId = "--agent-id";

        /// <summary>
        /// These three, along with Console, ServerUri and AccessToken, use a single leading dash;
        /// the rest use two.
        /// </summary>
        public const string NoLocalize = "-nolocalize";
        public const string NoClearCache = "-noclearcache";
        public const string Debug = "-debug";

        public const string LogLevel = "--log-level";
        public const string Console = "-console";

        public const string ProjectName = "--project-name";
        public const string FullScan = "--full-scan";

        public const string PoliticsPath = "--politics-path";
        public const string ProjectSettingsFile = "--project-settings-file";
        public const string PolicySettingsFile = "--policy-settings-file";

        public const string ReportsFolder = "--reports-folder";
        public const string Reports = "--report";
        public const string StatusName = "--status";
        public const string GenerateWafPatch = "--waf-patch";

        public const string SaveReportsOnServer = "--save-reports-on-server";

        public const string Sync = "--sync";

        public const string ScanTarget = "--scan-target";
        public const string CreateProjectIfNotExist = "--create-project";
        public const string RestoreSources = "--restore-sources";

        public const string ProjectId = "--project-id";
        public const string ScanResultId = "--scan-result-id";
        public const string NoWait = "--no-wait";

        public const string ListResults = "--list-results";
        public const string CompareScans = "--compare-scans";
        public const string ShortScanResultId = "--s1";
        public const string OtherShortScanResultId = "--s2";

        public const string Service = "--service";

        public const string SettingsExportFile = "--settings-export-file";
        public const string ScanOff = "--scan-off";

        public const string Version = "--ver";

        /// <summary>
        /// These match the -u and -t aliases that CmdOptions registers.
        /// </summary>
        public const string ServerUri = "-u";
        public const string AccessToken = "-t";

        public const string DownloadDependenciesPython = "--ddpython";
        public const string ReportAdditionalData = "--report-additional-data";
    }
}
