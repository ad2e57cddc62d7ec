/*
 * Whether to check accordance with security policies, plus the optional policies text; the
 * property name is singular while its JSON key is plural.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Model.ProjectWizard
{
    public class SecurityPoliciesModel
    {
        [JsonProperty("checkSecurityPoliciesAccordance")]
        public bool CheckSecurityPolicyAccordance { get; set; }

        [JsonProperty("securityPolicies")]
        public string? SecurityPolicies { get; set; }
    }
}
