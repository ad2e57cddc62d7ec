/*
 * Holds Pygrep options: a rules directory path and a launch parameters string.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Settings
{
    public class PygrepSettingsModel
    {
        [JsonProperty("rulesDirPath")]
        public string RulesDirPath { get; set; }

        [JsonProperty("launchParameters")]
        public string LaunchParameters { get; set; }
    }
}
