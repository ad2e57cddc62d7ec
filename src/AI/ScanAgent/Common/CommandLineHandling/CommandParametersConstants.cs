/*
 * Gathers the command-line option spellings as string constants, so that matching and messages
 * share one spelling. Single-dash and double-dash forms are both used, and the dashes are part of
 * each value. Because they are const, the values are copied into every referencing assembly at
 * compile time, so a changed spelling takes effect only after those assemblies are rebuilt.
 */
namespace AI.ScanAgent.Common.CommandLineHandling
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
        public const string ShortScanResultId = "--s1";
        public const string OtherShortScanResultId = "--s2";
        /// <summary>
        /// The constant name RunnedByService differs from its value --service, so search by value
        /// when tracing this option.
        /// </summary>
        public const string RunnedByService = "--service";
        public const string SettingsExportFile = "--settings-export-file";
        public const string ScanOff = "--scan-off";
        public const string Version = "--ver";
        /// <summary>
        /// The server URI and access token use one-letter single-dash spellings, unlike the longer
        /// double-dash names above.
        /// </summary>
        public const string ServerUri = "-u";
        public const string AccessToken = "-t";
        public const string DownloadDependenciesPython = "--ddpython";
    }
}
