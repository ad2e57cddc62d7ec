/*
 * Groups SAST and PM rule sets into one object under the JSON keys sastRules and pmRules.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard;

public class AnalysisRulesBaseModel
{
    [JsonProperty("sastRules")]
    public SastRulesBaseModel SastRules { get; set; }

    [JsonProperty("pmRules")]
    public PmRulesBaseModel PmRules { get; set; }
}
