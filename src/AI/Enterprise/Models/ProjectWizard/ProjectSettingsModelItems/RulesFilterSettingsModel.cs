using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;

/// <summary>
/// Which analyses of the pm/taint engine run: taint, and path manipulation (pattern matching).
/// </summary>
public class RulesFilterSettingsModel
{
  [JsonProperty("isTaintAnalysisEnabled")]
  public bool IsTaintAnalysisEnabled { get; set; }

  [JsonProperty("isPathManipulationAnalysisEnabled")]
  public bool IsPathManipulationAnalysisEnabled { get; set; }
}
