/*
 * Holds SCA options: launch parameters and a flag to build the dependencies graph.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Settings
{
    public class ScaSettingsModel
    {
        [JsonProperty("launchParameters")]
        public string LaunchParameters { get; set; }

        [JsonProperty("buildDependenciesGraph")]
        public bool BuildDependenciesGraph { get; set; }
    }
}
