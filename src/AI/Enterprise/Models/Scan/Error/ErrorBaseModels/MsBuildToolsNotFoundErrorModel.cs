/*
 * Scan error payload naming the required version as one plain string.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class MsBuildToolsNotFoundErrorModel : ErrorBaseModel
{
    [JsonProperty("version")]
    public string Version { get; set; }
}
