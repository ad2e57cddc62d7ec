/*
 * Scan error payload carrying one path string under the key path.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class ProjectLoadingErrorModel : ErrorBaseModel
{
    [JsonProperty("path")]
    public string Path { get; set; }
}
