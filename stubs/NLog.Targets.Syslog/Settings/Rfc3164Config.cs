// Small working replacement for the NLog.Targets.Syslog package (not served), for
// src/AI/Domain/Logging/Extensions/LoggerConfigurationExtensions.
using NLog.Layouts;

namespace NLog.Targets.Syslog.Settings;

/// <summary>
/// The HOSTNAME and TAG fields of the message header.
/// </summary>
public class Rfc3164Config
{
    public Layout Hostname { get; set; } = "${machinename}";

    public Layout Tag { get; set; } = string.Empty;
}
