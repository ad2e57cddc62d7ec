/*
 * Scan error payload locating a problem by file, line and column, with a value and a message. The
 * File property serializes under the key fileName.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class FileNotFoundErrorModel : ErrorBaseModel
{
    [JsonProperty("value")]
    public string Value { get; set; }

    [JsonProperty("fileName")]
    public string File { get; set; }

    [JsonProperty("line")]
    public int Line { get; set; }

    [JsonProperty("column")]
    public int Column { get; set; }

    [JsonProperty("message")]
    public string Message { get; set; }
}
