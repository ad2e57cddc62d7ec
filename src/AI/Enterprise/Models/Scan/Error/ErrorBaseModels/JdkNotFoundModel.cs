/*
 * Scan error payload holding an expected path and version plus a separate expected-version result,
 * all as strings.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class JdkNotFoundModel : ErrorBaseModel
{
    [JsonProperty("expectedPath")]
    public string ExpectedPath { get; set; }

    [JsonProperty("expectedVersion")]
    public string ExpectedVersion { get; set; }

    [JsonProperty("expectedVersionResult")]
    public string ExpectedVersionResult { get; set; }
}
