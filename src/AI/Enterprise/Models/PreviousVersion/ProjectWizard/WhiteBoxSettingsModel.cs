/*
 * Five independent switches for kinds of white-box analysis, each bound to a camelCase JSON key.
 * They are plain bools with no initializer, so any key missing from input leaves its switch false.
 */
using Newtonsoft.Json;

using System;

namespace AI.Enterprise.Models.PreviousVersion.ProjectWizard
{
    [Obsolete]
    public class WhiteBoxSettingsModel
    {
        [JsonProperty("searchForVulnerableSourceCodeEnabled")]
        public bool SearchForVulnerableSourceCodeEnabled { get; set; }

        [JsonProperty("dataFlowAnalysisEnabled")]
        public bool DataFlowAnalysisEnabled { get; set; }

        [JsonProperty("patternMatchingEnabled")]
        public bool PatternMatchingEnabled { get; set; }

        [JsonProperty("searchForVulnerableComponentsEnabled")]
        public bool SearchForVulnerableComponentsEnabled { get; set; }

        [JsonProperty("searchForConfigurationFlawsEnabled")]
        public bool SearchForConfigurationFlawsEnabled { get; set; }
    }
}
