using AI.Enterprise.Contracts;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Domain.Logging
{
    /// <summary>
    /// OptOut serializes every public member unless it is excluded, so a new property also reaches
    /// JSON output.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    [MessagePackObject]
    public class ElasticSearchTarget : ITargetSettings
    {
        /// <summary>
        /// ExtraFields has no setter, so it is created here so that callers can always add to it.
        /// </summary>
        public ElasticSearchTarget()
        {
            this.ExtraFields = new Dictionary<string, string>();
        }

        /// <summary>
        /// Used by MessagePack, which passes the stored extra fields here because the property has no setter.
        /// </summary>
        [SerializationConstructor]
        public ElasticSearchTarget(IDictionary<string, string> extraFields)
        {
            this.ExtraFields = extraFields ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// JSON and MessagePack keys here use PascalCase, unlike SyslogTarget's camelCase keys for
        /// the same fields.
        /// </summary>
        [JsonProperty("Host")]
        [Key("Host")]
        public string Host { get; set; }

        [JsonProperty("Port")]
        [Key("Port")]
        public int Port { get; set; }      

        [JsonProperty("IsEnabled")]
        [Key("IsEnabled")]
        public bool IsEnabled { get; set; }

        [JsonProperty("logFormat")]
        [Key("logFormat")]
        public ElasticSearchLogFormat LogFormat { get; set; }
        
        /// <summary>
        /// Get-only, so JSON deserializers must fill the existing dictionary, because they cannot
        /// replace it; MessagePack passes it to the constructor.
        /// </summary>
        [JsonProperty("extraFields")]
        [Key("extraFields")]
        public IDictionary<string, string> ExtraFields { get; }

        [JsonProperty("logLevel")]
        [Key("logLevel")]
        public LogLevel LogLevel { get; set; }
    }
}
