/*
 * Scan error payload naming the resource to scan, the application directory, and a separate app
 * directory result string.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class NoResourceToScanInAppDirModel : ErrorBaseModel
{
    [JsonProperty("resourceToScan")]
    public string ResourceToScan { get; set; }

    [JsonProperty("appDir")]
    public string AppDir { get; set; }

    [JsonProperty("appDirResult")]
    public string AppDirResult { get; set; }
}
