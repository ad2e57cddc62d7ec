// Small working replacement for the NLog.Targets.Syslog package (not served), for
// src/AI/Domain/Logging/Extensions/LoggerConfigurationExtensions.
namespace NLog.Targets.Syslog.Settings;

public class KeepAliveConfig
{
    public bool Enabled { get; set; }

    /// <summary>
    /// Seconds between keep-alive probes on an idle connection.
    /// </summary>
    public int Interval { get; set; }
}
