// Small working replacement for the NLog.Targets.Syslog package (not served), for
// src/AI/Domain/Logging/Extensions/LoggerConfigurationExtensions.
namespace NLog.Targets.Syslog.Settings;

public class MessageBuilderConfig
{
    public Facility Facility { get; set; } = Facility.LocalUse4;

    public RfcNumber Rfc { get; set; } = RfcNumber.Rfc3164;

    public Rfc3164Config Rfc3164 { get; set; } = new Rfc3164Config();
}
