/*
 * The Python switches sent to telemetry, without custom parameters or dependencies path.
 */
namespace Messages.DataContracts.Telemetry
{
    public class PythonSettingsTelemetry
    {
        public bool UsePublicAnalysisMethod { get; set; }

        public bool UseEntryPointAnalysisMethod { get; set; }

        public bool DownloadDependencies { get; set; }
    }
}
