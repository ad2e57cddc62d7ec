/*
 * Holds proxy settings for black-box scanning: an active flag, the proxy type written by name,
 * host, port and credentials. Port is a plain int, so a JSON document without "port" leaves it at
 * 0. Login and Password carry JsonTraceIgnore.
 */
using AI.Domain.ScanSettings.BlackBox;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Utilities.Serialization.Json.Attributes;

namespace AI.Enterprise.Models.Scan.Settings.BlackBox
{
    public class BlackBoxProxySettingsModel
    {
        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("type")]
        public ProxyType Type { get; set; }

        [JsonProperty("host")]
        public string Host { get; set; }

        [JsonProperty("port")]
        public int Port { get; set; }

        [JsonProperty("login")]
        [JsonTraceIgnore]
        public string Login { get; set; }

        [JsonProperty("password")]
        [JsonTraceIgnore]
        public string Password { get; set; }
    }
}
