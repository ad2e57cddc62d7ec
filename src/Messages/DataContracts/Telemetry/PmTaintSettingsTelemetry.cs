/*
 * The PmTaint switches sent to telemetry: all five flags of PmTaintSettings, without its custom
 * parameters.
 */
namespace Messages.DataContracts.Telemetry
{
    public class PmTaintSettingsTelemetry
    {
        public bool UseCustomPmRules { get; set; }

        public bool UseTaintAnalysis { get; set; }

        public bool UsePmAnalysis { get; set; }

        public bool UsePublicAnalysisMethod { get; set; }

        public bool UseEntryPointAnalysisMethod { get; set; }
    }
}
