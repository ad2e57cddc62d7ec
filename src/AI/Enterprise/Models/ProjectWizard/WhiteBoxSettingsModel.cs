/*
 * Holds five analysis switches for JSON and can derive them from a scan settings object's
 * ScanAppType flags. IsEnabled reports whether at least one switch is on.
 */
using Messages.DataContracts.Enums;
using Messages.DataContracts.ScanSettings.Abstract;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard;

public class WhiteBoxSettingsModel
{
    /// <summary>
    /// Lets Newtonsoft.Json create the model from JSON, where the switches come from the payload
    /// instead of flags.
    /// </summary>
    public WhiteBoxSettingsModel()
    {
    }

    /// <summary>
    /// Reads the switches back from the engines of the settings, the reverse of
    /// WhiteBoxSettingsModelExtensions.ToScanAppType.
    /// </summary>
    public WhiteBoxSettingsModel(IScanSettings scanSettings)
    {
        // Reads scanSettings.Common without null checks, so both the settings and their Common
        // part must be present.
        var scanAppType = scanSettings.Common.ScanAppType;

        // Static analysis is on when either Taint or OverflowCheckJS is set: OverflowCheckJS alone
        // gives true, TaintPM alone gives false.
        StaticCodeAnalysisEnabled = (scanAppType & (ScanAppType.Taint | ScanAppType.OverflowCheckJS)) != ScanAppType.None;
        // Each of the remaining four switches maps to exactly one flag, so flags other than these
        // six are ignored.
        PatternMatchingEnabled = scanAppType.HasFlag(ScanAppType.TaintPM);
        SearchForVulnerableComponentsEnabled = scanAppType.HasFlag(ScanAppType.FingerprintDetector);
        SearchForConfigurationFlawsEnabled = scanAppType.HasFlag(ScanAppType.Inspector);
        SearchWithScaEnabled = scanAppType.HasFlag(ScanAppType.SCAClient);
    }

    [JsonProperty("staticCodeAnalysisEnabled")]
    public bool StaticCodeAnalysisEnabled { get; set; }

    [JsonProperty("patternMatchingEnabled")]
    public bool PatternMatchingEnabled { get; set; }

    [JsonProperty("searchForVulnerableComponentsEnabled")]
    public bool SearchForVulnerableComponentsEnabled { get; set; }

    [JsonProperty("searchForConfigurationFlawsEnabled")]
    public bool SearchForConfigurationFlawsEnabled { get; set; }

    [JsonProperty("searchWithScaEnabled")]
    public bool SearchWithScaEnabled { get; set; }
    
    /// <summary>
    /// The non-short-circuit | on plain bool properties gives the same result as ||: true when any
    /// of the five switches is set.
    /// </summary>
    public bool IsEnabled() => StaticCodeAnalysisEnabled | 
                               PatternMatchingEnabled | 
                               SearchForVulnerableComponentsEnabled |
                               SearchForConfigurationFlawsEnabled |
                               SearchWithScaEnabled;
}
