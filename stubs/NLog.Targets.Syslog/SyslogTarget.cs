// Small working replacement for the NLog.Targets.Syslog package (not served), for
// src/AI/Domain/Logging/Extensions/LoggerConfigurationExtensions.
using System.Text;
using NLog.Targets.Syslog.MessageCreation;
using NLog.Targets.Syslog.Rfc5424;
using NLog.Targets.Syslog.Settings;

namespace NLog.Targets.Syslog;

/// <summary>
/// Sends each event as one syslog message (RFC 3164 or RFC 5424, as MessageCreation says) to the
/// UDP or TCP server that MessageSend names; NLog's NetworkTarget does the sending. On TCP each
/// message is framed by octet counting (RFC 6587).
/// </summary>
public class SyslogTarget : NetworkTarget
{
    public MessageBuilderConfig MessageCreation { get; set; } = new MessageBuilderConfig();

    public MessageTransmitterConfig MessageSend { get; set; } = new MessageTransmitterConfig();

    protected override void InitializeTarget()
    {
        if (MessageSend.Protocol == ProtocolType.Tcp)
        {
            Address = $"tcp://{MessageSend.Tcp.Server}:{MessageSend.Tcp.Port}";
            KeepAliveTimeSeconds = MessageSend.Tcp.KeepAlive?.Enabled == true ? MessageSend.Tcp.KeepAlive.Interval : 0;
        }
        else
        {
            Address = $"udp://{MessageSend.Udp.Server}:{MessageSend.Udp.Port}";
        }

        NewLine = false;
        base.InitializeTarget();
    }

    protected override byte[] GetBytesToWrite(LogEventInfo logEvent)
    {
        var priority = (int)MessageCreation.Facility * 8 + Severity(logEvent.Level);
        var hostname = RenderLogEvent(MessageCreation.Rfc3164?.Hostname, logEvent);
        var tag = RenderLogEvent(MessageCreation.Rfc3164?.Tag, logEvent);
        var text = RenderLogEvent(Layout, logEvent);

        var message = MessageCreation.Rfc == RfcNumber.Rfc5424
            ? Rfc5424Message.Build(priority, logEvent.TimeStamp, hostname, tag.TrimEnd(' ', ':'), text)
            : Rfc3164Message.Build(priority, logEvent.TimeStamp, hostname, tag, text);

        var bytes = Encoding.UTF8.GetBytes(message);
        if (MessageSend.Protocol != ProtocolType.Tcp)
        {
            return bytes;
        }

        return Encoding.ASCII.GetBytes(bytes.Length + " ").Concat(bytes).ToArray();
    }

    /// <summary>
    /// Syslog severities: 2 critical, 3 error, 4 warning, 6 informational, 7 debug.
    /// </summary>
    private static int Severity(LogLevel level)
    {
        if (level >= LogLevel.Fatal) return 2;
        if (level >= LogLevel.Error) return 3;
        if (level >= LogLevel.Warn) return 4;
        if (level >= LogLevel.Info) return 6;
        return 7;
    }
}
