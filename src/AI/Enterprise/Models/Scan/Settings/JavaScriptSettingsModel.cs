/*
 * Holds JavaScript scan options: launch parameters plus four booleans, including taint and JSA
 * analysis switches. Any boolean missing from the JSON stays false.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Settings
{
    public class JavaScriptSettingsModel
    {
        [JsonProperty("launchParameters")]
        public string LaunchParameters { get; set; }

        [JsonProperty("useAvailablePublicAndProtectedMethods")]
        public bool UseAvailablePublicAndProtectedMethods { get; set; }

        [JsonProperty("downloadDependencies")]
        public bool DownloadDependencies { get; set; }

        [JsonProperty("useTaintAnalysis")]
        public bool UseTaintAnalysis { get; set; }

        [JsonProperty("useJsaAnalysis")]
        public bool UseJsaAnalysis { get; set; }
    }
}
