/*
 * Scan error payload holding one type string under the key type.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class PackagesRestoreErrorModel : ErrorBaseModel
{
    [JsonProperty("type")]
    public string Type { get; set; }
}
