/*
 * Holds one log level, stored under the key logLevel in both JSON and MessagePack.
 */
using AI.Enterprise.Contracts;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Domain.Logging
{
    [MessagePackObject]
    public sealed class BuiltinTarget
    {
        [JsonProperty("logLevel")]
        [Key("logLevel")]
        public LogLevel LogLevel { get; set; }
    }
}
