/*
 * The Ruby switches sent to telemetry, without custom parameters.
 */
namespace Messages.DataContracts.Telemetry
{
    public class RubySettingsTelemetry
    {
        public bool UsePublicAnalysisMethod { get; set; }

        public bool UseEntryPointAnalysisMethod { get; set; }
    }
}
