/*
 * Subclass of ErrorBaseModel that adds an integer exit code and a core type string, serialized as
 * "exitCode" and "coreType".
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels
{
    public class CoreCrushedErrorModel : ErrorBaseModel
    {
        [JsonProperty("exitCode")]
        public int ExitCode { get; set; }

        [JsonProperty("coreType")]
        public string CoreType { get; set; }
    }
}
