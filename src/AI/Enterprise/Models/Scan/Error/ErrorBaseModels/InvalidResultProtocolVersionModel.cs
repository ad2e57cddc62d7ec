/*
 * Scan error payload holding two version strings: the one requested and the one used instead.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class InvalidResultProtocolVersionModel : ErrorBaseModel
{
    [JsonProperty("requestedVersion")]
    public string RequestedVersion { get; set; }

    [JsonProperty("versionUsedInstead")]
    public string VersionUsedInstead { get; set; }
}
