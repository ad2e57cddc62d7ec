// Small working replacement for the NLog.Targets.Syslog package (not served), for
// src/AI/Domain/Logging/Extensions/LoggerConfigurationExtensions.
namespace NLog.Targets.Syslog.Settings;

/// <summary>
/// Which syslog message format is written.
/// </summary>
public enum RfcNumber
{
    Rfc3164,
    Rfc5424
}
