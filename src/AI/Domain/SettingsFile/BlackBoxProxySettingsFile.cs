/*
 * The proxy for the black-box scan: an on/off switch, a type written by enum name, a host and
 * credentials.
 */
using AI.Domain.ScanSettings.BlackBox;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.SettingsFile;

public sealed class BlackBoxProxySettingsFile
{
    public bool Enabled { get; set; }

    [JsonConverter(typeof(StringEnumConverter))]
    public ProxyType Type { get; set; }
    public string Host { get; set; }
    /// <summary>
    /// Nullable, so a file without a port reads as null rather than 0.
    /// </summary>
    public int? Port { get; set; }
    public string Login { get; set; }
    public string Password { get; set; }
}
