/*
 * Scan error payload naming one file, serialized under the key fileName.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class FileNotIncludedInAnyProjectModel : ErrorBaseModel
{
    [JsonProperty("fileName")]
    public string FileName { get; set; }
}
