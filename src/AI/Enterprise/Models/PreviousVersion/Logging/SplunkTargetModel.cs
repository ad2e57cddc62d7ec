/*
 * Mirrors the Elasticsearch target with the same four members and naming. JSON names and
 * MessagePack keys both follow the property names, and the obsolete mark makes each use raise a
 * compiler warning.
 */
using Newtonsoft.Json;
using MessagePack;

namespace AI.Enterprise.Models.PreviousVersion.Logging
{
    [JsonObject(MemberSerialization.OptOut)]
    [MessagePackObject(false)]
    [System.Obsolete]
    public class SplunkTargetModel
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
