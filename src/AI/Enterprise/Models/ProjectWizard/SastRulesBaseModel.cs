using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard;

/// <summary>
/// Base switch for SAST rules, serialized as "useRules", extended with per-language rules.
/// </summary>
public class SastRulesBaseModel
{
  /// <summary>
  ///   If <c>true</c> use rules(or Pmd setting in old scan settings)
  /// </summary>
  [JsonProperty("useRules")]
  public bool UseRules { get; set; }
}
