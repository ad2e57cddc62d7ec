/*
 * Scan error payload holding an integer HTTP response code, which stays zero if the key is
 * missing.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class TargetHttpErrorModel : ErrorBaseModel
{
    [JsonProperty("responseCode")]
    public int ResponseCode { get; set; }
}
