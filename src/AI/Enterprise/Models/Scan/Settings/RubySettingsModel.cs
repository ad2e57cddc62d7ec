/*
 * Holds Ruby scan options: a launch parameters string and the public/protected methods flag.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Settings
{
    public class RubySettingsModel
    {
        [JsonProperty("launchParameters")]
        public string LaunchParameters { get; set; }

        [JsonProperty("useAvailablePublicAndProtectedMethods")]
        public bool UseAvailablePublicAndProtectedMethods { get; set; }
    }
}
