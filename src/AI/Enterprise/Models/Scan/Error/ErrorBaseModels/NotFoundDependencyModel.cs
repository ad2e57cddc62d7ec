/*
 * Scan error payload naming a missing dependency and its version, both as plain strings.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class NotFoundDependencyModel : ErrorBaseModel
{
    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("version")]
    public string Version { get; set; }
}
