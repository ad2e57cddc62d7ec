/*
 * Scan error payload holding the searched package prefix as one string.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class NotFoundUserPackageWithSpecifiedPrefixModel : ErrorBaseModel
{
    [JsonProperty("prefix")]
    public string Prefix { get; set; }
}
