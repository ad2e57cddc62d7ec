// Small working replacement for the NLog.Targets.Syslog package (not served), for
// src/AI/Domain/Logging/Extensions/LoggerConfigurationExtensions.
namespace NLog.Targets.Syslog.Settings;

public enum ProtocolType
{
    Udp,
    Tcp
}
