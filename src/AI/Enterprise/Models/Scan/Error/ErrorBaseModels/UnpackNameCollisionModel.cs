/*
 * Scan error payload giving the archive path and the unpacked directory path, both as strings.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class UnpackNameCollisionModel : ErrorBaseModel
{
    [JsonProperty("pathToJavaArchive")]
    public string PathToJavaArchive { get; set; }

    [JsonProperty("unpackedDir")]
    public string UnpackedDir { get; set; }
}
