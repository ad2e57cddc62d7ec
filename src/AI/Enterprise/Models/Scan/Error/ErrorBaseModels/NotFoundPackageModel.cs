/*
 * Scan error payload naming a package and its type as plain strings.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class NotFoundPackageModel : ErrorBaseModel
{
    [JsonProperty("package")]
    public string Package { get; set; }

    [JsonProperty("type")]
    public string Type { get; set; }
}
