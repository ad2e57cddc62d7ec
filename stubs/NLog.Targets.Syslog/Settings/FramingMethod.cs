// Small working replacement for the NLog.Targets.Syslog package (not served), for
// src/AI/Domain/Logging/Extensions/LoggerConfigurationExtensions.
namespace NLog.Targets.Syslog.Settings;

/// <summary>
/// How messages are delimited on a TCP stream (RFC 6587).
/// </summary>
public enum FramingMethod
{
    OctetCounting
}
