/*
 * File logging settings that hold only a log level string, with the same name in JSON and
 * MessagePack.
 */
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.ServicesSettings.Logging
{
    [MessagePackObject(false)]
    public class FileLoggingSettings
    {
        [JsonProperty("LogLevel")]
        [Key("LogLevel")]
        public string LogLevel { get; set; }
    }
}
