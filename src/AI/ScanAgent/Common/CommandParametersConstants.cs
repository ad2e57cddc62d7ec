/*
 * Holds the command-line option names as plain strings. Long names use a double dash, as in
 * --project-id, and single letters use one, as in -u and -t. Keeping the spellings here lets code
 * that builds or inspects argument lists refer to a name instead of repeating the literal.
 */
namespace AI.ScanAgent.Common
{
    public static class CommandParametersConstants
    {
        public const string NoLocalizeParameterName = "-nolocalize";
        public const string NoClearCacheParameterName = "-noclearcache";
        public const string DebugParameterName = "-debug";
        public const string LogLevelParameterName = "--log-level";
        public const string ConsoleParameterName = "-console";
        public const string ProjectNameParameterName = "--project-name";
        public const string FullScanParameterName = "--full-scan";
        public const string PoliticsPathParameterName = "--politics-path";
        public const string ProjectSettingsFileParameterName = "--project-settings-file";
        public const string PolicySettingsFileParameterName = "--policy-settings-file";
        public const string ReportsFolderParameterName = "--reports-folder";
        public const string ReportsParameterName = "--reports";
        public const string StatusName = "--status";
        public const string ReportTypeParameterName = "--report-type";
        public const string SaveReportsOnServerParameterName = "--save-reports-on-server";
        public const string SyncParameterName = "--sync";
        public const string ScanTargetParameterName = "--scan-target";
        public const string CreateProjectIfNotExistParameterName = "--create-project";
        public const string RestoreSourcesParameterName = "--restore-sources";
        public const string ProjectIdParameterName = "--project-id";
        public const string ScanResultIdParameterName = "--scan-result-id";
        public const string NoWaitParameterName = "--no-wait";
        public const string ListScanResultsName = "--list-results";
        public const string CompareScanResultsName = "--compare-scans";
        /// <summary>
        /// --s1 binds CommonCommands.ShortScanResultId, which CommandParameters stores as
        /// ScanResultId when --scan-result-id is absent.
        /// </summary>
        public const string ShortScanResultId = "--s1";
        /// <summary>
        /// --s2 binds CommonCommands.OtherScanResultId, which CommandParameters parses into its own
        /// OtherScanResultId Guid.
        /// </summary>
        public const string OtherShortScanResultId = "--s2";
        public const string RunnedByService = "--service";
        public const string SettingsExportFile = "--settings-export-file";
        public const string ScanOff = "--scan-off";
        public const string Version = "--ver";
        /// <summary>
        /// -u and -t are the single-letter options that CommonCommands declares for the server URI
        /// and the access token.
        /// </summary>
        public const string ServerUri = "-u";
        public const string AccessToken = "-t";
        public const string DownloadDependenciesPython = "--ddpython";
    }
}
