/*
 * Scan error payload giving an app type and a dependencies path. StringEnumConverter writes the
 * app type as its enum member name.
 */
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class WrongDependenciesPathModel : ErrorBaseModel
{
    [JsonProperty("appType")]
    [JsonConverter(typeof(StringEnumConverter))]
    public ScanAppType AppType { get; set; }

    [JsonProperty("path")]
    public string Path { get; set; }
}
