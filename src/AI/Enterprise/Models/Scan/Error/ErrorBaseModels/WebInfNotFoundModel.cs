/*
 * Scan error payload holding two file path strings, each under its own camel-case JSON key.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class WebInfNotFoundModel : ErrorBaseModel
{
    [JsonProperty("fileToDecompile")]
    public string FileToDecompile { get; set; }

    [JsonProperty("pathForWebInf")]
    public string PathForWebInf { get; set; }
}
