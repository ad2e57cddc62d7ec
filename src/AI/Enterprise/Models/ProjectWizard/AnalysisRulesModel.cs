/*
 * Same shape as AnalysisRulesBaseModel, but SastRules uses the fuller SastRulesModel type.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard;

public class AnalysisRulesModel
{
    [JsonProperty("sastRules")]
    public SastRulesModel SastRules { get; set; }

    [JsonProperty("pmRules")]
    public PmRulesBaseModel PmRules { get; set; }
}
