/*
 * Holds black-box settings shared by ScanSettingsModel and BlackBoxSettingsModel: the target site,
 * an SSL check flag, level and scope written as enum names, black and white address lists, extra
 * headers, a proxy, an autocheck flag and authentication.
 */
using AI.Domain.ScanSettings.BlackBox.Enums;
using AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace AI.Enterprise.Models.Scan.Settings.BlackBox
{
    public class BlackBoxSettingsBaseModel
    {
        [JsonProperty("site")]
        public string Site { get; set; }

        [JsonProperty("sslCheck")]
        public bool SslCheck { get; set; }

        [JsonProperty("level")]
        [JsonConverter(typeof(StringEnumConverter))]
        public BlackBoxScanLevel Level { get; set; }

        [JsonProperty("scanScope")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ScanScope ScanScope { get; set; }

        /// <summary>
        /// The collections and ProxySettings have no initializer, so they stay null when the JSON
        /// omits them.
        /// </summary>
        [JsonProperty("blackListedAddresses")]
        public IReadOnlyCollection<BlackBoxAddressModel> BlackListedAddresses { get; set; }

        [JsonProperty("whiteListedAddresses")]
        public IReadOnlyCollection<BlackBoxAddressModel> WhiteListedAddresses { get; set; }

        [JsonProperty("additionalHttpHeaders")]
        public IReadOnlyCollection<HttpHeaderModel> AdditionalHttpHeaders { get; set; }

        [JsonProperty("proxySettings")]
        public BlackBoxProxySettingsModel ProxySettings { get; set; }

        [JsonProperty("runAutocheckAfterScan")]
        public bool RunAutocheckAfterScan { get; set; }

        /// <summary>
        /// Starts as an empty object, so it is non-null when the JSON omits it; under Newtonsoft
        /// defaults an explicit null in the JSON still replaces it.
        /// </summary>
        [JsonProperty("authentication")]
        public BlackBoxAuthenticationFullModel Authentication { get; set; } = new();
    }
}
