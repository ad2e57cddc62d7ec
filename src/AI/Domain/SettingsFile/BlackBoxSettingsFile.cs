/*
 * The black-box section of the settings file: target site, level, scope, address lists, extra
 * headers, sign-in, an optional proxy, and a switch for a follow-up autocheck.
 */
using System.Collections.Generic;
using AI.Domain.ScanSettings.BlackBox;
using AI.Domain.ScanSettings.BlackBox.Enums;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.SettingsFile
{
    public sealed class BlackBoxSettingsFile
    {
        public string Site { get; set; }

        /// <summary>
        /// Level and ScanScope are written by enum name.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public BlackBoxScanLevel Level { get; set; }

        public bool SslCheck { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ScanScope ScanScope { get; set; }

        /// <summary>
        /// The address lists use BlackBoxAddressModel from the Enterprise models, not
        /// BlackBoxAddressSettingsFile.
        /// </summary>
        public IReadOnlyCollection<BlackBoxAddressModel> BlackListedAddresses { get; set; }
        public IReadOnlyCollection<BlackBoxAddressModel> WhiteListedAddresses { get; set; }
        public IReadOnlyCollection<HttpHeader> AdditionalHttpHeaders { get; set; }
        /// <summary>
        /// This property has no null handling, so a missing Authentication is written as null,
        /// unlike ProxySettings below.
        /// </summary>
        public BlackBoxAuthenticationSettingsFile Authentication { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public BlackBoxProxySettingsFile ProxySettings { get; set; }

        public bool RunAutocheckAfterScan { get; set; }
    }
}
