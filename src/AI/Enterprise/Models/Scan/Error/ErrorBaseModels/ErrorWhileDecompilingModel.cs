/*
 * Scan error payload carrying one file path string in its JSON.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class ErrorWhileDecompilingModel : ErrorBaseModel
{
    [JsonProperty("fileToDecompile")]
    public string FileToDecompile { get; set; }
}
