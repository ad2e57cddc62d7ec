/*
 * Scan error payload naming an app type, which StringEnumConverter writes as the enum member name
 * string.
 */
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class CoreRestartExhaustedModel : ErrorBaseModel
{
    [JsonProperty("appType")]
    [JsonConverter(typeof(StringEnumConverter))]
    public ScanAppType AppType { get; set; }
}
