// Small working replacement for the NLog.Targets.Syslog package (not served), for
// src/AI/Domain/Logging/Extensions/LoggerConfigurationExtensions.
using System.Globalization;

namespace NLog.Targets.Syslog.MessageCreation;

/// <summary>
/// "&lt;PRI&gt;Mmm dd hh:mm:ss HOSTNAME TAG CONTENT": local time with a space-padded day; the tag
/// carries its own separator (for example "app: ").
/// </summary>
internal static class Rfc3164Message
{
    public static string Build(int priority, DateTime timeStamp, string hostname, string tag, string content)
    {
        var time = timeStamp.ToString("MMM", CultureInfo.InvariantCulture) + " "
                   + timeStamp.Day.ToString(CultureInfo.InvariantCulture).PadLeft(2) + " "
                   + timeStamp.ToString("HH:mm:ss", CultureInfo.InvariantCulture);

        return $"<{priority}>{time} {hostname} {tag}{content}";
    }
}
