/*
 * One black-box scan address and its format; StringEnumConverter writes the format by enum name.
 */
using AI.Domain.ScanSettings.BlackBox.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.SettingsFile;

public sealed class BlackBoxAddressSettingsFile
{
    [JsonConverter(typeof(StringEnumConverter))]
    public BlackBoxFormat Format { get; set; }
    public string Address { get; set; }
}
