/*
 * Holds PHP scan options: launch parameters, the public/protected methods flag and a dependency
 * download flag; booleans default to false.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Settings
{
    public class PhpSettingsModel
    {
        [JsonProperty("launchParameters")]
        public string LaunchParameters { get; set; }

        [JsonProperty("useAvailablePublicAndProtectedMethods")]
        public bool UseAvailablePublicAndProtectedMethods { get; set; }

        [JsonProperty("downloadDependencies")]
        public bool DownloadDependencies { get; set; }
    }
}
