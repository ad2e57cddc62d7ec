/*
 * Settings for sending logs to Elasticsearch: host, port, enable and structured switches, extra
 * fields and a log level. Each property has the same name in JSON and MessagePack.
 */
using System.Collections.Generic;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.ServicesSettings.Logging
{
    /// <summary>
    /// With keyAsPropertyName off, the string Key attributes set the MessagePack map key of each
    /// property.
    /// </summary>
    [MessagePackObject(false)]
    public class ElasticSearchSettings
    {
        public ElasticSearchSettings()
        {
            ExtraFields = new Dictionary<string, string>();
        }

        [JsonProperty("Host")]
        [Key("Host")]
        public string Host { get; set; }

        [JsonProperty("Port")]
        [Key("Port")]
        public int Port { get; set; }

        [JsonProperty("IsEnabled")]
        [Key("IsEnabled")]
        public bool IsEnabled { get; set; }

        [JsonProperty("IsStructured")]
        [Key("IsStructured")]
        public bool IsStructured { get; set; }

        /// <summary>
        /// This property is created in the constructor, so it is never null after construction.
        /// </summary>
        [JsonProperty("ExtraFields")]
        [Key("ExtraFields")]
        public IDictionary<string, string> ExtraFields { get; set; }

        /// <summary>
        /// The level is kept as free text, and nothing here checks its value.
        /// </summary>
        [JsonProperty("LogLevel")]
        [Key("LogLevel")]
        public string LogLevel { get; set; }
    }
}
