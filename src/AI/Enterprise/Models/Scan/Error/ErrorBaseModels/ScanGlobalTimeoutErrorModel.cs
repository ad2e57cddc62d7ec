/*
 * Scan error payload naming the core type as a plain string.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class ScanGlobalTimeoutErrorModel : ErrorBaseModel
{
    [JsonProperty("coreType")]
    public string CoreType { get; set; }
}
