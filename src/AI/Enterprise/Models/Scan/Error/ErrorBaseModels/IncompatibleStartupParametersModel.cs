/*
 * Scan error payload holding the conflicting parameters as one plain string.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class IncompatibleStartupParametersModel : ErrorBaseModel
{
    [JsonProperty("parameters")]
    public string Parameters { get; set; }
}
