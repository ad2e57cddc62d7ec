namespace AI.Common
{
    /// <summary>
    /// The command parameters constants.
    /// <see cref="CommandParameters"/>
    /// </summary>
    public static class CommandParametersConstants
    {
        /// <summary>
        /// The no localize parameter name
        /// </summary>
        public const string NoLocalizeParameterName = "-nolocalize";

        /// <summary>
        /// The noclearcache parameter name
        /// </summary>
        public const string NoClearCacheParameterName = "-noclearcache";

        /// <summary>
        /// The debug parameter name
        /// </summary>
        public const string DebugParameterName = "-debug";

        /// <summary>
        /// The log-level parameter name
        /// </summary>
        public const string LogLevelParameterName = "--log-level";

        /// <summary>
        /// The console parameter name
        /// </summary>
        public const string ConsoleParameterName = "-console";

        /// <summary>
        /// The project name parameter name
        /// </summary>
        public const string ProjectNameParameterName = "--project-name";

        /// <summary>
        /// The full scan parameter name
        /// </summary>
        public const string FullScanParameterName = "--full-scan";

        /// <summary>
        /// The politics path parameter name
        /// </summary>
        public const string PoliticsPathParameterName = "--politics-path";

        /// <summary>
        /// The project settings file parameter name
        /// </summary>
        public const string ProjectSettingsFileParameterName = "--project-settings-file";

        /// <summary>
        /// The policy settings file parameter name
        /// </summary>
        public const string PolicySettingsFileParameterName = "--policy-settings-file";

        /// <summary>
        /// The reports folder parameter name
        /// </summary>
        public const string ReportsFolderParameterName = "--reports-folder";

        /// <summary>
        /// The reports parameter name
        /// </summary>
        public const string ReportsParameterName = "--reports";

        /// <summary>
        /// The status name
        /// </summary>
        public const string StatusName = "--status";

        /// <summary>
        /// The report-type parameter name
        /// </summary>
        public const string ReportTypeParameterName = "--report-type";

        /// <summary>
        /// The save reports on server parameter name
        /// </summary>
        public const string SaveReportsOnServerParameterName = "--save-reports-on-server";
        
        /// <summary>
        /// The sync parameter name
        /// </summary>
        public const string SyncParameterName = "--sync";

        /// <summary>
        /// The scan target parameter name
        /// </summary>
        public const string ScanTargetParameterName = "--scan-target";

        /// <summary>
        /// The create project if not exist parameter name
        /// </summary>
        public const string CreateProjectIfNotExistParameterName = "--create-project";

        /// <summary>
        /// The restore sources parameter name
        /// </summary>
        public const string RestoreSourcesParameterName = "--restore-sources";

        /// <summary>
        /// The project-id parameter name
        /// </summary>
        public const string ProjectIdParameterName = "--project-id";

        /// <summary>
        /// The scan-result-id parameter name
        /// </summary>
        public const string ScanResultIdParameterName = "--scan-result-id";

        /// <summary>
        /// The no-wait parameter name
        /// </summary>
        public const string NoWaitParameterName = "--no-wait";

        /// <summary>
        /// The list scan results parameter name
        /// </summary>
        public const string ListScanResultsName = "--list-results";

        /// <summary>
        /// The compare scan results parameter name
        /// </summary>
        public const string CompareScanResultsName = "--compare-scans";

        /// <summary>
        /// The ShortScanResultId
        /// </summary>
        public const string ShortScanResultId = "--s1";

        /// <summary>
        /// The OtherShortScanResultId
        /// </summary>
        public const string OtherShortScanResultId = "--s2";

        /// <summary>
        /// The key using for run agent from autocheck service
        /// </summary>
        public const string RunnedByService = "--service";

        /// <summary>
        /// The settings export file name
        /// </summary>
        public const string SettingsExportFile = "--settings-export-file";

        /// <summary>
        /// Automatically disable monitoring for source policy.
        /// </summary>
        public const string ScanOff = "--scan-off";

        /// <summary>
        /// Version
        /// </summary>
        public const string Version = "--ver";

        /// <summary>
        /// ServerUri
        /// </summary>
        public const string ServerUri = "-u";

        /// <summary>
        /// AccessToken
        /// </summary>
        public const string AccessToken = "-t";

        /// <summary>
        /// The key using for run agent download python dependencies from autocheck service
        /// </summary>
        public const string DownloadDependenciesPython = "--ddpython";
    }
}
