using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard;

/// <summary>
/// Switch for pattern matching rules, serialized as "useRules".
/// </summary>
public class PmRulesBaseModel
{
  /// <summary>
  ///   If <c>true</c> use rules
  /// </summary>
  [JsonProperty("useRules")]
  public bool UseRules { get; set; }
}
