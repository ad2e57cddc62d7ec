/*
 * Wraps one log level. With no JsonObject attribute Newtonsoft uses its default member selection,
 * and the level still appears as a name under "logLevel".
 */
using AI.Domain.Logging;
using AI.Enterprise.Contracts;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Logging;

[MessagePackObject(keyAsPropertyName: false)]
public class LogLevelModel
{
    [JsonProperty("logLevel")]
    [Key("logLevel")]
    [JsonConverter(typeof(StringEnumConverter))]
    public LogLevel LogLevel { get; set; }
}
