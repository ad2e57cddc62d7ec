/*
 * Groups the syslog and Elasticsearch log targets as nested models; either is null when missing
 * from input.
 */
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Logging;

[JsonObject(MemberSerialization.OptOut)]
[MessagePackObject(keyAsPropertyName: false)]
public class ExternalLoggingSettingsModel
{
    [JsonProperty("syslog")]
    [Key("syslog")]
    public SyslogTargetModel Syslog { get; set; }
    [JsonProperty("elasticSearch")]
    [Key("elasticSearch")]
    public ElasticSearchTargetModel ElasticSearch { get; set; }
}
