/*
 * Settings of a Go scan; SetDefaults creates it with UsePublicAnalysisMethod on.
 */
namespace Messages.DataContracts.ScanSettings.Settings
{
    public class GoSettings
    {
        public string CustomParameters { get; set; }
        public bool UsePublicAnalysisMethod { get; set; }
        public bool UseEntryPointAnalysisMethod { get; set; }
    }
}
