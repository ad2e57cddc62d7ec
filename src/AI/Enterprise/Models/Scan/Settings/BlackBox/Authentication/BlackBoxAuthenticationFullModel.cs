/*
 * Puts form, HTTP and raw-cookie authentication settings side by side, with an AuthType written as
 * its enum name.
 */
using AI.Domain.ScanSettings.BlackBox.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication
{
    public class BlackBoxAuthenticationFullModel
    {
        [JsonProperty("form")]
        public BlackBoxFormAuthenticationModel Form { get; set; }

        [JsonProperty("http")]
        public BlackBoxHttpAuthenticationModel Http { get; set; }

        [JsonProperty("cookie")]
        public BlackBoxRawCookieAuthenticationModel Cookie { get; set; }

        /// <summary>
        /// Stays None when the JSON omits "type", because Newtonsoft leaves the initializer value
        /// in place.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("type")]
        public AuthType Type { get; set; } = AuthType.None;
    }
}
