/*
 * Holds Splunk log target settings and mirrors ElasticSearchSettings member for member.
 * MessagePack writes it as a map keyed by each property's name, so renaming a property changes its
 * serialized key.
 */
using System.Collections.Generic;
using AI.Enterprise.Contracts;
using MessagePack;

namespace AI.Domain.Logging;

[MessagePackObject]
public class SplunkSettings : ITargetSettings
{
    /// <summary>
    /// The constructor gives ExtraFields an empty dictionary, never null.
    /// </summary>
    public SplunkSettings()
    {
        ExtraFields = new Dictionary<string, string>();
    }

    [Key(nameof(Host))]
    public string Host { get; set; }

    [Key(nameof(Port))]
    public int Port { get; set; }

    [Key(nameof(IsEnabled))]
    public bool IsEnabled { get; set; }

    [Key(nameof(IsStructured))]
    public bool IsStructured { get; set; }

    /// <summary>
    /// The public setter can still replace the empty dictionary the constructor creates, including
    /// with null.
    /// </summary>
    [Key(nameof(ExtraFields))]
    public IDictionary<string, string> ExtraFields { get; set; }

    [Key(nameof(LogLevel))]
    public LogLevel LogLevel { get; set; }
}
