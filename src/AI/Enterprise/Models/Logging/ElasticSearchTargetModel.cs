/*
 * Holds the settings for an Elasticsearch log target: host, port, an on/off switch, log format and
 * log level, with both enums written as names in JSON.
 */
using AI.Domain.Logging;
using AI.Enterprise.Contracts;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Logging;

[JsonObject(MemberSerialization.OptOut)]
[MessagePackObject(keyAsPropertyName: false)]
public class ElasticSearchTargetModel
{
    [JsonProperty("host")]
    [Key("host")]
    public string Host { get; set; }
    /// <summary>
    /// A plain int with no range check here; it reads 0 when not given.
    /// </summary>
    [JsonProperty("port")]
    [Key("port")]
    public int Port { get; set; }
    [JsonProperty("isEnabled")]
    [Key("isEnabled")]
    public bool IsEnabled { get; set; }
    [JsonProperty("logFormat")]
    [Key("logFormat")]
    [JsonConverter(typeof(StringEnumConverter))]
    public ElasticSearchLogFormat LogFormat { get; set; }
    [JsonProperty("logLevel")]
    [Key("logLevel")]
    [JsonConverter(typeof(StringEnumConverter))]
    public LogLevel LogLevel { get; set; }
}
