/*
 * The JavaScript switches sent to telemetry: the same flags as JavaScriptSettings, without its
 * custom parameters.
 */
namespace Messages.DataContracts.Telemetry
{
    public class JavaScriptSettingsTelemetry
    {
        public bool UsePublicAnalysisMethod { get; set; }

        public bool UseEntryPointAnalysisMethod { get; set; }

        public bool DownloadDependencies { get; set; }

        public bool UseTaintAnalysis { get; set; }

        public bool UseJsaAnalysis { get; set; }
    }
}
