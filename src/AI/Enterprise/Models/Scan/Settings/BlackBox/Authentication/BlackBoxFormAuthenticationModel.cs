/*
 * Holds form login settings: how the form is detected, the field keys and credentials, the form
 * address and XPath, and a validation template. FormDetection is written by enum name rather than
 * number.
 */
using AI.Domain.ScanSettings.BlackBox.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Utilities.Serialization.Json.Attributes;

namespace AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication
{
    public class BlackBoxFormAuthenticationModel
    {
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("formDetection")]
        public BlackBoxFormDetection FormDetection { get; set; }

        /// <summary>
        /// LoginKey, PasswordKey, Login and Password carry JsonTraceIgnore; FormAddress, FormXPath
        /// and ValidationTemplate do not.
        /// </summary>
        [JsonProperty("loginKey")]
        [JsonTraceIgnore]
        public string LoginKey { get; set; }

        [JsonProperty("passwordKey")]
        [JsonTraceIgnore]
        public string PasswordKey { get; set; }

        [JsonProperty("login")]
        [JsonTraceIgnore]
        public string Login { get; set; }

        [JsonProperty("password")]
        [JsonTraceIgnore]
        public string Password { get; set; }

        [JsonProperty("formAddress")]
        public string FormAddress { get; set; }

        [JsonProperty("formXPath")]
        public string FormXPath { get; set; }

        [JsonProperty("validationTemplate")]
        public string ValidationTemplate { get; set; }
    }
}
