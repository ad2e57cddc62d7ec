/*
 * Target address for a black-box scan, plus its format, which Json.NET writes as the enum name;
 * MessagePack uses integer keys 0 and 1.
 */
using AI.Domain.ScanSettings.BlackBox.Enums;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.ScanSettings.BlackBox;

[MessagePackObject]
public class BlackBoxAddress
{
    [Key(0)]
    [JsonProperty("format")]
    [JsonConverter(typeof(StringEnumConverter))]
    public BlackBoxFormat Format { get; set; }

    [Key(1)]
    [JsonProperty("address")]
    public string Address { get; set; }
}
