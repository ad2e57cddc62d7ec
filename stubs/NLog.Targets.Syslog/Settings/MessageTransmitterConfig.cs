// Small working replacement for the NLog.Targets.Syslog package (not served), for
// src/AI/Domain/Logging/Extensions/LoggerConfigurationExtensions.
namespace NLog.Targets.Syslog.Settings;

/// <summary>
/// Only the part that matches Protocol is read.
/// </summary>
public class MessageTransmitterConfig
{
    public ProtocolType Protocol { get; set; } = ProtocolType.Udp;

    public TcpConfig Tcp { get; set; }

    public UdpConfig Udp { get; set; }
}
