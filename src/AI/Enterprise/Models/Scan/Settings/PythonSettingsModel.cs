/*
 * Holds Python scan options: launch parameters, the public/protected methods flag, and a
 * dependency download flag with a dependencies path string.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Settings
{
    public class PythonSettingsModel
    {
        [JsonProperty("launchParameters")]
        public string LaunchParameters { get; set; }

        [JsonProperty("useAvailablePublicAndProtectedMethods")]
        public bool UseAvailablePublicAndProtectedMethods { get; set; }

        [JsonProperty("downloadDependencies")]
        public bool DownloadDependencies { get; set; }

        [JsonProperty("dependenciesPath")]
        public string DependenciesPath { get; set; }
    }
}
