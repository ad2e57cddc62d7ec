// Small working replacement for the NLog.Targets.Syslog package (not served), for
// src/AI/Domain/Logging/Extensions/LoggerConfigurationExtensions.
namespace NLog.Targets.Syslog.Settings;

public class TcpConfig
{
    public string Server { get; set; }

    public int Port { get; set; }

    public KeepAliveConfig KeepAlive { get; set; } = new KeepAliveConfig();

    public FramingMethod Framing { get; set; } = FramingMethod.OctetCounting;
}
