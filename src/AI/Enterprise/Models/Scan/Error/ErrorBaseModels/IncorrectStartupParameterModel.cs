/*
 * Scan error payload naming the offending parameter as one string.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class IncorrectStartupParameterModel : ErrorBaseModel
{
    [JsonProperty("parameter")]
    public string Parameter { get; set; }
}
