/*
 * Scan error payload comparing a found version, architecture and name against expected values. All
 * five fields are plain strings with lowercase JSON keys.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class JavaVersionErrorModel : ErrorBaseModel
{
    [JsonProperty("version")]
    public string Version { get; set; }

    [JsonProperty("architecture")]
    public string Architecture { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("expected")]
    public string Expected { get; set; }

    [JsonProperty("expectedResult")]
    public string ExpectedResult { get; set; }
}
