/*
 * Security policy settings: a check flag plus the policies as one optional string.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard;

public class SecurityPoliciesModel
{
  /// <summary>
  /// The JSON key says "Policies", while the property says "Policy".
  /// </summary>
  [JsonProperty("checkSecurityPoliciesAccordance")]
  public bool CheckSecurityPolicyAccordance { get; set; }

  [JsonProperty("securityPolicies")]
  public string? SecurityPolicies { get; set; }
}
