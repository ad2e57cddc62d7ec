/*
 * Scan error payload carrying a single file name string under fileName.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class FileNotFoundNetCoreErrorModel : ErrorBaseModel
{
    [JsonProperty("fileName")]
    public string FileName { get; set; }
}
