/*
 * Settings of a Java scan: Java parameters and version, whether user packages with the given
 * prefixes are unpacked, and a dependencies path. SetDefaults creates it with
 * UsePublicAnalysisMethod and DownloadDependencies on.
 */
using AI.Domain.ScanSettings.Enums;

namespace Messages.DataContracts.ScanSettings.Settings
{
    public class JavaSettings
    {
        public string JavaParameters { get; set; }
        public JavaVersions JavaVersion { get; set; }
        public bool UnpackUserPackages { get; set; }
        public string UserPackagePrefixes { get; set; }
        public string CustomParameters { get; set; }
        public bool UsePublicAnalysisMethod { get; set; }
        public bool UseEntryPointAnalysisMethod { get; set; }
        public bool DownloadDependencies { get; set; }
        public string DependenciesPath { get; set; }
    }
}
