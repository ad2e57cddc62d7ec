/*
 * Translates between a scan's ScanAppType flags and five user-facing analysis switches. The
 * constructor reads the flags and the taint and pattern-matching options from IScanSettings;
 * DefineScanAppType rebuilds flags from the switches for a language group. Whether the language
 * group maps to Taint decides what source-code search means: when it does, source search is the
 * taint analysis itself; otherwise source search follows the language's own scanner flag and
 * data-flow analysis stands for taint.
 */
using Messages.DataContracts;
using Messages.DataContracts.Enums;

using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Model.ProjectWizard
{
    public class WhiteBoxSettingsModel
    {
        public WhiteBoxSettingsModel() { }

        public WhiteBoxSettingsModel(IScanSettings scanSettings)
        {
            var scanApp = scanSettings.Common.ProgrammingLanguage.ToProgrammingLanguageGroup().ToScanAppType();
            var hasMainLanguage = scanApp == ScanAppType.Taint;
            var scanAppType = scanSettings.Common.ScanAppType;

            // Example: a language group mapping to Taint, configured Taint|OpenSource,
            // UseTaintAnalysis true and UsePmAnalysis null gives source search true, data flow
            // false, pattern matching false (null counts as false), components true and
            // configuration flaws false.
            SearchForVulnerableSourceCodeEnabled = hasMainLanguage
                ? scanAppType.HasFlag(ScanAppType.Taint) && scanSettings.PmTaint.UseTaintAnalysis
                : scanAppType.HasFlag(scanApp);

            DataFlowAnalysisEnabled = !hasMainLanguage
                && scanAppType.HasFlag(ScanAppType.Taint)
                && scanSettings.PmTaint.UseTaintAnalysis;

            PatternMatchingEnabled = scanAppType.HasFlag(ScanAppType.Taint)
                && scanSettings.PmTaint.UsePmAnalysis.GetValueOrDefault();

            SearchForVulnerableComponentsEnabled = scanAppType.HasFlag(ScanAppType.OpenSource);
            SearchForConfigurationFlawsEnabled = scanAppType.HasFlag(ScanAppType.ConfigurationAssessment);
        }

        [JsonProperty("searchForVulnerableSourceCodeEnabled")]
        public bool SearchForVulnerableSourceCodeEnabled { get; set; }

        [JsonProperty("dataFlowAnalysisEnabled")]
        public bool DataFlowAnalysisEnabled { get; set; }

        [JsonProperty("patternMatchingEnabled")]
        public bool PatternMatchingEnabled { get; set; }

        [JsonProperty("searchForVulnerableComponentsEnabled")]
        public bool SearchForVulnerableComponentsEnabled { get; set; }

        [JsonProperty("searchForConfigurationFlawsEnabled")]
        public bool SearchForConfigurationFlawsEnabled { get; set; }

        /// <summary>
        /// Returns None when all five switches are off. Otherwise it starts from the language
        /// group's ScanAppType and clears it when the language has a non-taint main scanner but
        /// source search is off. It then ORs in Taint, OpenSource and ConfigurationAssessment
        /// according to the switches.
        /// </summary>
        public ScanAppType DefineScanAppType(ProgrammingLanguageGroup languageGroup)
        {
            if (!SearchForVulnerableSourceCodeEnabled
                && !PatternMatchingEnabled
                && !DataFlowAnalysisEnabled
                && !SearchForConfigurationFlawsEnabled
                && !SearchForVulnerableComponentsEnabled)
            {
                return ScanAppType.None;
            }

            var scanAppType = languageGroup.ToScanAppType();
            // Captured before the reset below, so the Taint test still follows the language group
            // after scanAppType is cleared.
            var hasNonTaintMainLanguage = scanAppType.HasNonTaintMainLanguage();

            if (scanAppType.HasNonTaintMainLanguage() && !SearchForVulnerableSourceCodeEnabled)
            {
                scanAppType = ScanAppType.None;
            }

            // Pattern matching on its own is enough to add Taint.
            if ((hasNonTaintMainLanguage
                ? DataFlowAnalysisEnabled
                : SearchForVulnerableSourceCodeEnabled) || PatternMatchingEnabled)
            {
                scanAppType |= ScanAppType.Taint;
            }

            if (SearchForVulnerableComponentsEnabled)
            {
                scanAppType |= ScanAppType.OpenSource;
            }

            if (SearchForConfigurationFlawsEnabled)
            {
                scanAppType |= ScanAppType.ConfigurationAssessment;
            }

            return scanAppType;
        }
    }
}
