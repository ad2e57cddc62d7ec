/*
 * Elasticsearch log sink settings, serializable by Newtonsoft.Json and MessagePack under matching
 * string keys.
 */
using System.Collections.Generic;

using MessagePack;

using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.ServicesSettings.Logging
{
    /// <summary>
    /// String Key attributes make MessagePack map members by name rather than by position.
    /// </summary>
    [MessagePackObject]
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
        /// The property is get-only, so the constructor's empty dictionary is the instance that
        /// deserializers must fill; Newtonsoft.Json populates an existing collection that has no
        /// setter.
        /// </summary>
        [JsonProperty("ExtraFields")]
        [Key("ExtraFields")]

        public IDictionary<string, string> ExtraFields { get; }

        [JsonProperty("LogLevel")]
        [Key("LogLevel")]
        public string LogLevel { get; set; }
    }
}
