/*
 * Groups a log level with Splunk and Elasticsearch target settings for JSON only. The level is
 * written as its enum name, properties use their C# names, and the class carries no MessagePack
 * attributes.
 */
using AI.Domain.Logging;
using AI.Enterprise.Contracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.PreviousVersion.Logging
{
    [JsonObject(MemberSerialization.OptOut)]
    [System.Obsolete]
    public class LogSettings
    {
        [JsonProperty(nameof(Level))]
        [JsonConverter(typeof(StringEnumConverter))]
        public LogLevel Level { get; set; }

        [JsonProperty(nameof(Splunk))]
        public SplunkTargetModel Splunk { get; set; }

        [JsonProperty(nameof(ElasticSearch))]
        public ElasticSearchTargetModel ElasticSearch { get; set; }
    }
}
