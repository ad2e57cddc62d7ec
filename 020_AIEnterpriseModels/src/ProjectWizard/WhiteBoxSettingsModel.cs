using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard;

public class WhiteBoxSettingsModel
{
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
    /// True when any analysis flag is set; all false means no white-box analysis. The | operator
    /// evaluates every operand but gives the same result as ||.
    /// </summary>
    public bool IsEnabled() => StaticCodeAnalysisEnabled | 
                               PatternMatchingEnabled | 
                               SearchForVulnerableComponentsEnabled |
                               SearchForConfigurationFlawsEnabled |
                               SearchWithScaEnabled;
}
