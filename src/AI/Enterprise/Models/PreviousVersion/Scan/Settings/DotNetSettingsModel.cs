/*
 * Previous-version .NET scan settings: the project type, which StringEnumConverter writes by name,
 * and the solution file and web site folder as plain strings that stay null when absent.
 */
using AI.Domain.ScanSettings.Enums;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using System;

namespace AI.Enterprise.Models.PreviousVersion.Scan.Settings
{
    [Obsolete]
    public class DotNetSettingsModel
    {
        [JsonProperty("projectType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public DotNetProjectType ProjectType { get; set; }

        [JsonProperty("solutionFile")]
        public string SolutionFile { get; set; }

        [JsonProperty("webSiteFolder")]
        public string WebSiteFolder { get; set; }
    }
}
