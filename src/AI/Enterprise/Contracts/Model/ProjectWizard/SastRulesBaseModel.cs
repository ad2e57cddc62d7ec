/*
 * Switch for whether SAST rules are used, stored under the JSON key useRules.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Model.ProjectWizard
{
    public class SastRulesBaseModel
    {
        [JsonProperty("useRules")]
        public bool UseRules { get; set; }
    }
}
