using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;

/// <summary>
/// Options of the pm/taint engine: analyse public methods only, and its launch parameters.
/// </summary>
public class PmAnalysisSettingsModel
{
  [JsonProperty("isPublicAnalysisOnly")]
  public bool IsPublicAnalysisOnly { get; set; }

  [JsonProperty("customParameters")]
  public string? CustomParameters { get; set; }
}
