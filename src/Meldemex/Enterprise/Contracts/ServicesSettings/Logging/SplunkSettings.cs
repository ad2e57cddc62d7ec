using System.Collections.Generic;
using MessagePack;
using Newtonsoft.Json;

namespace MELDEMEX.Enterprise.Contracts.ServicesSettings.Logging;

/// <summary>
/// Keys for both JSON and MessagePack come from nameof, so both formats write properties under
/// their names. Renaming a property changes the stored key, and data written earlier under the old
/// name is no longer read into it.
/// </summary>
[MessagePackObject]
public class SplunkSettings
{
    /// <summary>
    /// Gets or sets Splunk Host Address.
    /// </summary>
    [JsonProperty(nameof(Host))]
    [Key(nameof(Host))]
    public string Host { get; set; }

    /// <summary>
    /// Gets or sets Splunk Port Number.
    /// </summary>
    [JsonProperty(nameof(Port))]
    [Key(nameof(Port))]
    public int Port { get; set; }

    /// <summary>
    /// Gets or sets whether Splunk Logger is enabled or disabled.
    /// </summary>
    [JsonProperty(nameof(IsEnabled))]
    [Key(nameof(IsEnabled))]
    public bool IsEnabled { get; set; }

    /// <summary>
    /// Gets or sets whether log will be sent structured as JSON objects (for Splunks which support it) or as plain text.
    /// </summary>
    [JsonProperty(nameof(IsStructured))]
    [Key(nameof(IsStructured))]
    public bool IsStructured { get; set; }

    /// <summary>
    /// Gets extra fields to include in every log-entries sent (this will be appended to structured logs).
    /// </summary>
    [JsonProperty(nameof(ExtraFields))]
    [Key(nameof(ExtraFields))]
    public IDictionary<string, string> ExtraFields { get; set; }

    /// <summary>
    /// Gets or sets the log level of splunk.
    /// </summary>
    [JsonProperty(nameof(LogLevel))]
    [Key(nameof(LogLevel))]
    public string LogLevel { get; set; }

    #region Constructors

    public SplunkSettings()
    {
        // ExtraFields starts empty rather than null, and Newtonsoft.Json fills this existing
        // instance when reading.
        ExtraFields = new Dictionary<string, string>();
    }

    #endregion
}
