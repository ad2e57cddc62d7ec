// Small working replacement for the NLog.Targets.Syslog package (not served), for
// src/AI/Domain/Logging/Extensions/LoggerConfigurationExtensions.
namespace NLog.Targets.Syslog.Settings;

/// <summary>
/// Syslog facility; the number is the one that goes into the message priority.
/// </summary>
public enum Facility
{
    LocalUse4 = 20
}
