/*
 * Holds one extra HTTP header as a key/value pair; only the value carries JsonTraceIgnore.
 */
using Newtonsoft.Json;
using Utilities.Serialization.Json.Attributes;

namespace AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication
{
    public class HttpHeaderModel
    {
        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("value")]
        [JsonTraceIgnore]
        public string Value { get; set; }
    }
}
