/*
 * Subclass of ErrorBaseModel that adds the expected path and the core type, serialized as
 * "expectedPath" and "coreType".
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels
{
    public class CoreNotFoundErrorModel : ErrorBaseModel
    {
        [JsonProperty("expectedPath")]
        public string ExpectedPath { get; set; }

        [JsonProperty("coreType")]
        public string CoreType { get; set; }
    }
}
