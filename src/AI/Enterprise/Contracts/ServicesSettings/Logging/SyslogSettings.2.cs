/*
 * Syslog sink settings with the same shape and serialization keys as the Elasticsearch settings.
 */
using System.Collections.Generic;

using MessagePack;

using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.ServicesSettings.Logging
{
    [MessagePackObject]
    public class SyslogSettings
    {
        /// <summary>
        /// Creates the empty ExtraFields dictionary. The property has no setter, so this is its
        /// only instance and it is never null after construction.
        /// </summary>
        public SyslogSettings()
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

        [JsonProperty("ExtraFields")]
        [Key("ExtraFields")]

        public IDictionary<string, string> ExtraFields { get; }

        [JsonProperty("LogLevel")]
        [Key("LogLevel")]
        public string LogLevel { get; set; }
    }
}
