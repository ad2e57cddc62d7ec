/*
 * Five JSON-bound switches for white-box analysis kinds. IsEnabled reports whether any of them is
 * on.
 */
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
  /// The non-short-circuit | evaluates all five flags and returns true if at least one is set. For
  /// example, only PatternMatchingEnabled true gives true, and all false gives false.
  /// </summary>
  public bool IsEnabled() =>
    StaticCodeAnalysisEnabled
    | PatternMatchingEnabled
    | SearchForVulnerableComponentsEnabled
    | SearchForConfigurationFlawsEnabled
    | SearchWithScaEnabled;
}
