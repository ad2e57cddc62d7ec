/*
 * Top-level logging settings holding a level plus Splunk and ElasticSearch targets. MessagePack
 * uses the integer keys and Json.NET the named properties.
 */
using AI.Enterprise.Contracts;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.Logging;

[MessagePackObject]
[JsonObject(MemberSerialization.OptOut)]
public class LogSettings
{
    [Key(1)]
    [JsonProperty("Level")]
    [JsonConverter(typeof(StringEnumConverter))]
    public LogLevel Level { get; set; }

    [Key(2)]
    [JsonProperty("Splunk")]
    public SplunkTarget Splunk { get; set; }

    [Key(3)]
    [JsonProperty("ElasticSearch")]
    public ElasticSearchTarget ElasticSearch { get; set; }
}
