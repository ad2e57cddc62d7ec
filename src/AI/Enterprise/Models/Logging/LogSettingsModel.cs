/*
 * Holds the top-level logging settings: the level for file logging and the nested external
 * settings that hold the syslog and Elasticsearch targets.
 */
using AI.Domain.Logging;
using AI.Enterprise.Contracts;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Logging;

[JsonObject(MemberSerialization.OptOut)]
[MessagePackObject(keyAsPropertyName: false)]
public class LogSettingsModel
{
    /// <summary>
    /// Written as the enum name in JSON.
    /// </summary>
    [JsonProperty("fileLoggingLevel")]
    [JsonConverter(typeof(StringEnumConverter))]
    [Key("fileLoggingLevel")]
    public LogLevel FileLoggingLevel { get; set; }
    [JsonProperty("externalLoggingSettings")]
    [Key("externalLoggingSettings")]
    public ExternalLoggingSettingsModel ExternalLoggingSettings { get; set; }
}
