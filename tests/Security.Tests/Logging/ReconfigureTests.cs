/*
 * Checks LoggerSettings.Reconfigure, which rebuilds the process-wide NLog configuration. It sets
 * the level of the file rule and adds or removes a syslog target that sends CEF over UDP or JSON
 * over TCP. Each test starts from one file target writing level|message to a temporary file. It
 * listens on a loopback socket on a free port, logs through LogManager, then reads what the socket
 * received and what the file holds. Dispose clears the global configuration after each test.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using AI.Domain.Logging;
using AI.Domain.Logging.Extensions;
using Newtonsoft.Json.Linq;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;
using LogLevel = AI.Enterprise.Contracts.LogLevel;
using SyslogTarget = AI.Domain.Logging.SyslogTarget;

namespace Security.Tests.Logging;

/// <summary>
/// Reconfigure changes the process-wide NLog configuration.
/// </summary>
public class ReconfigureTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own file, so tests never read each other's lines.
    /// </summary>
    private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");

    public ReconfigureTests()
    {
        var configuration = new LoggingConfiguration();
        // The target is named allFile; after the syslog target is removed, the checks expect it to
        // be the only target left.
        configuration.AddRule(NLog.LogLevel.Debug, NLog.LogLevel.Fatal, new FileTarget("allFile") { FileName = _file, Layout = "${level}|${message}" });
        LogManager.Configuration = configuration;
    }

    public void Dispose()
    {
        // Clears the global configuration so this test's targets are not used by later tests.
        LogManager.Configuration = null;
        File.Delete(_file);
    }

    [Fact]
    public void ReconfigureSetsFileLevelAndAddsAndRemovesTheCefSyslogTarget()
    {
        // Port 0 binds a free port; the port is read back and passed to the syslog target.
        using var receiver = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        // Without a timeout, Receive would block forever if a datagram never arrived.
        receiver.Client.ReceiveTimeout = 5000;
        var port = ((IPEndPoint)receiver.Client.LocalEndPoint).Port;

        // The file rule moves to Warn, while the CEF syslog target takes Info and above.
        new LoggerSettings
        {
            FileLoggingLevel = LogLevel.Warn,
            SyslogTarget = new SyslogTarget { Host = "udp://127.0.0.1", Port = port, IsEnabled = true, LogFormat = SyslogFormat.Cef, LogLevel = LogLevel.Info }
        }.Reconfigure();

        // The equals sign in this message comes out escaped as \= in the CEF text.
        LogManager.GetLogger("SyslogCef").Info("user = alice");
        LogManager.GetLogger("Agent").Info("info line");
        LogManager.GetLogger("Agent").Warn("warn line");
        // Flushes so that the socket and the file hold every event before they are read.
        LogManager.Flush();

        IPEndPoint from = null;
        string Receive() => Encoding.UTF8.GetString(receiver.Receive(ref from));
        // Syslog PRI is facility times 8 plus severity: 166 is 20*8+6, informational, and the 163
        // in the TCP test is 20*8+3, error.
        Assert.Matches(@"^<166>[A-Z][a-z]{2} [ \d]\d \d\d:\d\d:\d\d \S+ ralriro: CEF:0\|EXAMPLE VENDOR\|APPLICATION INSPECTOR\|1\.0\.0\.0\|" +
                       @"ServiceEvents\|Service Events\|3\|end=[-0-9]+ [:.0-9]+\+00 dsthost=\S+ obj=srv msg=user \\= alice$",
            Receive());
        // The CEF target also takes the other loggers' events from its level up.
        Assert.Matches(@"\|Service Events\|3\|.* msg=info line$", Receive());
        // Warn maps to CEF severity 4, one above Info.
        Assert.Matches(@"\|Service Events\|4\|.* msg=warn line$", Receive());
        // Only the warn line reached the file; the two info events fell below its Warn level.
        Assert.Equal("Warn|warn line", File.ReadAllText(_file).Trim());

        // With the syslog target disabled, Reconfigure removes the SyslogCef target.
        new LoggerSettings { FileLoggingLevel = LogLevel.Warn, SyslogTarget = new SyslogTarget { IsEnabled = false } }.Reconfigure();
        Assert.Null(LogManager.Configuration.FindTargetByName("SyslogCef"));
        // The rules end up pointing at allFile alone.
        Assert.Equal(new[] { "allFile" }, LogManager.Configuration.LoggingRules.SelectMany(r => r.Targets).Select(t => t.Name));
    }

    [Fact]
    public void ReconfigureSendsJsonOverTcpAndRefusesHostsWithoutUdpOrTcp()
    {
        // A host whose scheme is neither udp nor tcp makes Reconfigure throw ArgumentException.
        Assert.Throws<ArgumentException>(() => new LoggerSettings
        {
            FileLoggingLevel = LogLevel.Debug,
            SyslogTarget = new SyslogTarget { Host = "http://127.0.0.1", IsEnabled = true }
        }.Reconfigure());

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            new LoggerSettings
            {
                FileLoggingLevel = LogLevel.Debug,
                SyslogTarget = new SyslogTarget
                {
                    Host = "tcp://127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port, IsEnabled = true,
                    LogFormat = SyslogFormat.Json, LogLevel = LogLevel.Error, ExtraFields = { ["App"] = "agent" }
                }
            }.Reconfigure();

            // Error passes the syslog rule's Error level, and the template's parameter must show
            // up already rendered in Message.
            LogManager.GetLogger("Agent").Error("User {id} failed", 5);

            using var client = listener.AcceptTcpClient();
            client.ReceiveTimeout = 5000;
            using var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
            var length = "";
            // TCP syslog frames each message as its length in decimal and a space, then the text,
            // so the digits are read up to the space and then exactly that many characters.
            for (var c = reader.Read(); c != ' '; c = reader.Read())
            {
                length += (char)c;
            }
            var message = new char[int.Parse(length)];
            reader.ReadBlock(message, 0, message.Length);

            // The 15 characters after the priority are the timestamp; the JSON body is captured
            // for parsing.
            var frame = Regex.Match(new string(message), @"^<163>.{15} \S+ ralriro: (\{.*\})$");
            Assert.True(frame.Success, new string(message));
            var json = JObject.Parse(frame.Groups[1].Value);
            Assert.Equal("User 5 failed", (string)json["Message"]);
            Assert.Equal("Agent", (string)json["Logger"]);
            Assert.Equal("agent", (string)json["App"]);
        }
        finally
        {
            // Stopped in finally so that a failing assert does not leave the port bound.
            listener.Stop();
        }

        LogManager.Flush();
        // Rejecting the http host also logged this error to the file, which the flush above makes
        // readable.
        Assert.Contains("Error|Failed to change log configuration", File.ReadAllText(_file));
    }
}
