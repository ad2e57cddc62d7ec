// Small working replacement for the NLog.Targets.Syslog package (not served), for
// src/AI/Domain/Logging/Extensions/LoggerConfigurationExtensions.
using System.Globalization;

namespace NLog.Targets.Syslog.Rfc5424;

/// <summary>
/// "&lt;PRI&gt;1 TIMESTAMP HOSTNAME APP-NAME PROCID MSGID SD MSG", with "-" for the empty fields.
/// </summary>
internal static class Rfc5424Message
{
    public static string Build(int priority, DateTime timeStamp, string hostname, string appName, string message)
    {
        var time = timeStamp.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.ffffff'Z'", CultureInfo.InvariantCulture);

        return $"<{priority}>1 {time} {OrNil(hostname)} {OrNil(appName)} - - - {message}";
    }

    private static string OrNil(string value) => string.IsNullOrWhiteSpace(value) ? "-" : value.Replace(' ', '_');
}
