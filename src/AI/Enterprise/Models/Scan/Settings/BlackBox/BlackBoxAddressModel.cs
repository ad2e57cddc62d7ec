/*
 * Pairs an address string with a BlackBoxFormat, which is written as its enum name rather than a
 * number.
 */
using AI.Domain.ScanSettings.BlackBox.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Scan.Settings.BlackBox
{
    public class BlackBoxAddressModel
    {
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("format")]
        public BlackBoxFormat Format { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }
    }
}
