/*
 * Previous-version Java scan settings: free-form parameters, whether user packages are unpacked,
 * their prefixes as one string, and the Java version, which StringEnumConverter writes by enum
 * name.
 */
using AI.Domain.ScanSettings.Enums;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using System;

namespace AI.Enterprise.Models.PreviousVersion.Scan.Settings
{
    [Obsolete]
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
    }
}
