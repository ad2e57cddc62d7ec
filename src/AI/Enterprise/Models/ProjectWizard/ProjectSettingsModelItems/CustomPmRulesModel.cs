using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;

/// <summary>
/// Whether the project's own pattern-matching rules are used.
/// </summary>
public class CustomPmRulesModel
{
  [JsonProperty("isEnabled")]
  public bool IsEnabled { get; set; }
}
