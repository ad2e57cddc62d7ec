/*
 * Scan error payload whose only field is an app type, serialized as the enum member name string.
 */
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class UnavailableDownloadDependencyModel : ErrorBaseModel
{
    [JsonProperty("appType")]
    [JsonConverter(typeof(StringEnumConverter))]
    public ScanAppType AppType { get; set; }
}
