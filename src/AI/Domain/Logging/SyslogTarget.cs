using AI.Enterprise.Contracts;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Domain.Logging
{
    /// <summary>
    /// OptOut means every public member is serialized to JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    [MessagePackObject]
    public class SyslogTarget : ITargetSettings
    {
        /// <summary>
        /// The dictionary is created up front because ExtraFields cannot be assigned.
        /// </summary>
        public SyslogTarget()
        {
            this.ExtraFields = new Dictionary<string, string>();
        }

        /// <summary>
        /// Used by MessagePack, which passes the stored extra fields here because the property has no setter.
        /// </summary>
        [SerializationConstructor]
        public SyslogTarget(IDictionary<string, string> extraFields)
        {
            this.ExtraFields = extraFields ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// Keys are camelCase, whereas ElasticSearchTarget uses PascalCase for Host, Port and
        /// IsEnabled.
        /// </summary>
        [JsonProperty("host")]
        [Key("host")]
        public string Host { get; set; }

        [JsonProperty("port")]
        [Key("port")]
        public int Port { get; set; }

        [JsonProperty("isEnabled")]
        [Key("isEnabled")]
        public bool IsEnabled { get; set; }
        [JsonProperty("logFormat")]
        [Key("logFormat")]
        public SyslogFormat LogFormat { get; set; }
        /// <summary>
        /// Get-only, so JSON deserialization must add entries to the existing instance; MessagePack
        /// passes it to the constructor.
        /// </summary>
        [JsonProperty("extraFields")]
        [Key("extraFields")]
        public IDictionary<string, string> ExtraFields { get; }

        [JsonProperty("logLevel")]
        [Key("logLevel")]
        public LogLevel LogLevel { get; set; }
    }
}
