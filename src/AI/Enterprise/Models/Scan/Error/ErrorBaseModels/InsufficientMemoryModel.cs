/*
 * Scan error payload carrying one file name string under fileName.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class InsufficientMemoryModel : ErrorBaseModel
{
    [JsonProperty("fileName")]
    public string FileName { get; set; }
}
