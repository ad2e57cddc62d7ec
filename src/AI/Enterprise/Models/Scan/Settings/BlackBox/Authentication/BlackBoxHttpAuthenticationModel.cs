/*
 * Holds HTTP authentication credentials plus a validation address; only Login and Password carry
 * JsonTraceIgnore.
 */
using Newtonsoft.Json;
using Utilities.Serialization.Json.Attributes;

namespace AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication
{
    public class BlackBoxHttpAuthenticationModel
    {
        [JsonProperty("login")]
        [JsonTraceIgnore]
        public string Login { get; set; }

        [JsonProperty("password")]
        [JsonTraceIgnore]
        public string Password { get; set; }

        [JsonProperty("validationAddress")]
        public string ValidationAddress { get; set; }
    }
}
