/*
 * Holds .NET scan options: the project type by enum name, a solution file, a website folder,
 * launch parameters and two flags. JsaDotNetSettingsModel has the same members and JSON keys, yet
 * the two are separate types, so one cannot be assigned where the other is expected.
 */
using AI.Domain.ScanSettings.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Scan.Settings
{
    public class DotNetSettingsModel
    {
        [JsonProperty("projectType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public DotNetProjectType ProjectType { get; set; }

        [JsonProperty("solutionFile")]
        public string SolutionFile { get; set; }

        [JsonProperty("webSiteFolder")]
        public string WebSiteFolder { get; set; }

        [JsonProperty("launchParameters")]
        public string LaunchParameters { get; set; }

        [JsonProperty("useAvailablePublicAndProtectedMethods")]
        public bool UseAvailablePublicAndProtectedMethods { get; set; }

        [JsonProperty("downloadDependencies")]
        public bool DownloadDependencies { get; set; }
    }
}
