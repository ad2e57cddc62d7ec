/*
 * Holds raw cookie authentication: the cookie string with a validation address and template; only
 * Cookie is marked JsonTraceIgnore.
 */
using Newtonsoft.Json;
using Utilities.Serialization.Json.Attributes;

namespace AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication
{
    public class BlackBoxRawCookieAuthenticationModel
    {
        [JsonProperty("validationAddress")]
        public string ValidationAddress { get; set; }

        [JsonProperty("validationTemplate")]
        public string ValidationTemplate { get; set; }

        [JsonProperty("cookie")]
        [JsonTraceIgnore]
        public string Cookie { get; set; }
    }
}
