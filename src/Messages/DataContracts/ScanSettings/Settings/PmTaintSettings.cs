/*
 * Settings of the PmTaint section; when missing, SetDefaults creates it with only
 * UsePublicAnalysisMethod on, so taint and Pm analysis stay off.
 */
namespace Messages.DataContracts.ScanSettings.Settings
{
    public class PmTaintSettings
    {
        public bool UseCustomPmRules { get; set; }
        public bool UseTaintAnalysis { get; set; }
        public bool UsePmAnalysis { get; set; }
        public string CustomParameters { get; set; }
        public bool UsePublicAnalysisMethod { get; set; }
        public bool UseEntryPointAnalysisMethod { get; set; }
    }
}
