/*
 * Scan error payload with one optional file name that may be null.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class EntryPointScanErrorModel : ErrorBaseModel
{
    [JsonProperty("fileName")]
    public string? FileName { get; set; }
}
