/*
 * File log sink setting: a level string, keyed the same way for JSON and MessagePack.
 */
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.ServicesSettings.Logging;

[MessagePackObject]
public class FileLoggingSettings
{
    [JsonProperty("LogLevel")]
    [Key("LogLevel")]
    public string LogLevel { get; set; }
}
