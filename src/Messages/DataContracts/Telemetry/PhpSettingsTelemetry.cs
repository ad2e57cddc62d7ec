/*
 * The PHP switches sent to telemetry, without PhpSettings' custom parameters.
 */
namespace Messages.DataContracts.Telemetry
{
    public class PhpSettingsTelemetry
    {
        public bool UsePublicAnalysisMethod { get; set; }

        public bool UseEntryPointAnalysisMethod { get; set; }

        public bool DownloadDependencies { get; set; }
    }
}
