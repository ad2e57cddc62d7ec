/*
 * Settings of a Python scan; SetDefaults creates it with UsePublicAnalysisMethod and
 * DownloadDependencies on, and no DependenciesPath.
 */
namespace Messages.DataContracts.ScanSettings.Settings
{
    public class PythonSettings
    {
        public string CustomParameters { get; set; }
        public bool UsePublicAnalysisMethod { get; set; }
        public bool UseEntryPointAnalysisMethod { get; set; }
        public bool DownloadDependencies { get; set; }
        public string DependenciesPath { get; set; }
    }
}
