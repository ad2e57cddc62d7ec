/*
 * Holds launch parameters and the public/protected methods flag; PmTaintSettingsModel extends it
 * with a custom PM rules switch, and ScanSettingsModel refers to the derived type.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Settings
{
    public class PmTaintBaseSettingsModel
    {
        [JsonProperty("launchParameters")]
        public string LaunchParameters { get; set; }

        [JsonProperty("useAvailablePublicAndProtectedMethods")]
        public bool UseAvailablePublicAndProtectedMethods { get; set; }
    }

    public class PmTaintSettingsModel : PmTaintBaseSettingsModel
    {
        [JsonProperty("useCustomPmRules")]
        public bool UseCustomPmRules { get; set; }
    }
}
