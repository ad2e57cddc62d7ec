/*
 * Holds Java scan options: parameter and launch parameter strings, package unpacking, package
 * prefixes, a JavaVersions value written by name, and dependency download with its path.
 * Parameters and LaunchParameters are separate strings under "parameters" and "launchParameters";
 * UserPackagePrefixes is one string, not a list.
 */
using AI.Domain.ScanSettings.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Scan.Settings
{
    public class JavaSettingsModel
    {
        [JsonProperty("parameters")]
        public string Parameters { get; set; }

        [JsonProperty("unpackUserPackages")]
        public bool UnpackUserPackages { get; set; }

        [JsonProperty("userPackagePrefixes")]
        public string UserPackagePrefixes { get; set; }

        [JsonProperty("version")]
        [JsonConverter(typeof(StringEnumConverter))]
        public JavaVersions Version { get; set; }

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
