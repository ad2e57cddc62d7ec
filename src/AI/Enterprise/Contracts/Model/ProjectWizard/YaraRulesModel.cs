/*
 * Adds the rules text, a single string that stays null until assigned, to the base switch.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Model.ProjectWizard
{
    public class YaraRulesModel : YaraRulesBaseModel
    {
        [JsonProperty("rules")]
        public string Rules { get; set; } = null!;
    }
}
