/*
 * Defines the spelling of each command-line switch as a string constant; a few use a single dash
 * and the rest a double dash.
 */
namespace AI.Common
{
    /// <summary>
    /// Because these are const, their values are copied into every assembly that reads them at
    /// compile time, so changing one means recompiling those assemblies.
    /// </summary>
    public static class CommandParametersConstants
    {
        public const string NoLocalizeParameterName = @"-nolocalize";
        public const string NoClearCacheParameterName = @"-noclearcache";
        public const string DebugParameterName = @"-debug";
        public const string ConsoleParameterName = @"-console";
        public const string ProjectNameParameterName = @"--project-name";
        public const string FullScanParameterName = @"--full-scan";
        public const string PoliticsPathParameterName = @"--politics-path";
        public const string ProjectSettingsFileParameterName = @"--project-settings-file";
        /// <summary>
        /// ScanConsoleRunner's error messages spell --reports-folder, --reports, --report-type and
        /// --project-settings-file as literals, so renaming those switches here leaves the messages
        /// unchanged.
        /// </summary>
        public const string ReportsFolderParameterName = @"--reports-folder";
        public const string ReportsParameterName = @"--reports";
        public const string ReportTypeParameterName = @"--report-type";
        public const string SaveReportsOnServerParameterName = @"--save-reports-on-server";
        public const string NoAiParameterName = @"--no-ai";
        public const string SyncParameterName = @"--sync";
        public const string ScanTargetParameterName = @"--scan-target";
        public const string RestoreSourcesParameterName = @"--restore-sources";
        public const string ProjectIdParameterName = @"--project-id";
        public const string ScanResultIdParameterName = @"--scan-result-id";
        public const string NoWaitParameterName = @"--no-wait";
        public const string ListScanResultsName = @"--list-results";
        public const string CompareScanResultsName = @"--compare-scans";
        public const string ShortScanResultId = @"--s1";
        public const string OtherShortScanResultId = @"--s2";
        public const string RunnedByService = @"--service";
        public const string SettingsExportFile = @"--settings-export-file";
        public const string ScanOff = @"--scan-off";
        public const string Version = @"--version";
    }
}
