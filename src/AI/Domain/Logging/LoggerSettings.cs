/*
 * Groups the file logging level with the Elasticsearch and syslog target settings, each stored
 * under the same key name for MessagePack and JSON.
 */
using AI.Enterprise.Contracts;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Domain.Logging
{
    [MessagePackObject]
    public class LoggerSettings
    {
        [Key("fileLoggingLevel")]
        [JsonProperty("fileLoggingLevel")]
        public LogLevel FileLoggingLevel { get; set; }

        [Key("elasticSearchTarget")]
        [JsonProperty("elasticSearchTarget")]
        public ElasticSearchTarget ElasticSearchTarget { get; set; }

        [Key("syslogTarget")]
        [JsonProperty("syslogTarget")]
        public SyslogTarget SyslogTarget { get; set; }
    }
}
