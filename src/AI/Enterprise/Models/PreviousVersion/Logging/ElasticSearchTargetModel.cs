/*
 * Holds a host, a port and two flags for a logging target, serialized under the property names in
 * both JSON and MessagePack, so renaming a property changes both formats. It is marked obsolete,
 * so each use raises a compiler warning.
 */
using Newtonsoft.Json;
using MessagePack;

namespace AI.Enterprise.Models.PreviousVersion.Logging
{
    [JsonObject(MemberSerialization.OptOut)]
    [MessagePackObject(false)]
    [System.Obsolete]
    public class ElasticSearchTargetModel
    {
        [JsonProperty(nameof(Host))]
        [Key(nameof(Host))]
        public string Host { get; set; }

        [JsonProperty(nameof(Port))]
        [Key(nameof(Port))]
        public int Port { get; set; }

        [JsonProperty(nameof(IsEnabled))]
        [Key(nameof(IsEnabled))]
        public bool IsEnabled { get; set; }

        [JsonProperty(nameof(IsStructured))]
        [Key(nameof(IsStructured))]
        public bool IsStructured { get; set; }
    }
}
