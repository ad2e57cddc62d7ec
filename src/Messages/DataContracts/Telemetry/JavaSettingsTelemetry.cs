/*
 * The Java switches sent to telemetry: version and flags, without Java parameters, package
 * prefixes, custom parameters or dependencies path.
 */
using AI.Domain.ScanSettings.Enums;

namespace Messages.DataContracts.Telemetry
{
    public class JavaSettingsTelemetry
    {
        public JavaVersions JavaVersion { get; set; }

        public bool UnpackUserPackages { get; set; }

        public bool UsePublicAnalysisMethod { get; set; }

        public bool UseEntryPointAnalysisMethod { get; set; }

        public bool DownloadDependencies { get; set; }
    }
}
