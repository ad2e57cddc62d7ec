using AI.Domain.ScanSettings.BlackBox.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.SettingsFile;

public sealed class BlackBoxAuthenticationSettingsFile
{
    /// <summary>
    /// Type tells which of Form, Http or Cookie is filled; the others are left out when null.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public AuthType Type { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public BlackBoxFormAuthenticationSettingsFile Form { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public BlackBoxHttpAuthenticationSettingsFile Http { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public BlackBoxRawCookieAuthenticationSettingsFile Cookie { get; set; }
}
