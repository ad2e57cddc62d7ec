/*
 * Runs the CEF logging extensions through a private NLog factory. Its memory target renders each
 * event with the cef-message layout, with the host set to web01 and the text made of the message
 * plus, when there is one, the exception type. Four events go through CefWarn, CefInfo,
 * CefCritical and CefError, each with its own signature and name, and one goes through the plain
 * ILogger API. Each rendered line is then matched against the expected header, severity and
 * escaped extension text.
 */
using AI.Domain.Logging.Cef;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;
using Xunit;

namespace Security.Tests.Logging;

public class CefLoggingTests
{
    /// <summary>
    /// The fixed start of every line, up to the signature field.
    /// </summary>
    private const string Header = "CEF:0|EXAMPLE VENDOR|APPLICATION INSPECTOR|1.0.0.0|";
    /// <summary>
    /// The timestamp changes with each run, so it is matched as a pattern: UTC, milliseconds and a
    /// +00 offset.
    /// </summary>
    private const string End = @"end=\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}\+00";

    [Fact]
    public void CefHelpersWriteHeaderAndEscapedExtensions()
    {
        var factory = NLogConfigs.FromXml(
            "<target xsi:type='Memory' name='cef' layout='${cef-message:hostname=web01:text=${message}${onexception: ${exception:format=Type}}}' />",
            "<logger name='*' minlevel='Trace' writeTo='cef' />");
        // The Cef helpers are called on a Microsoft ILogger bridged to NLog, so their events reach
        // the memory target through NLogLoggerProvider.
        var logger = new NLogLoggerFactory(new NLogLoggerProvider(new NLogProviderOptions(), factory)).CreateLogger("SyslogCef");

        // Escapes checked here: a backslash is doubled, a pipe and an equals sign get a leading
        // backslash, and CR and LF are written as \r and \n. The empty src value is dropped, and
        // obj=user replaces the default obj=srv.
        logger.CefWarn("first\r\nsecond = 2", "LoginFailed", "Login failed",
            new Dictionary<string, string> { ["suser"] = @"dom\al|ce=x", ["src"] = "", ["obj"] = "user" });
        // With no extensions, the line still carries the generated end and dsthost and the default
        // obj=srv.
        logger.CefInfo("no extensions", "Sig", "Name");
        // The supplied end and dsthost replace the generated timestamp and host, so this line has
        // no varying part and is compared exactly. No message is passed, so only the exception
        // type follows msg=.
        logger.CefCritical(new InvalidOperationException("boom"), "Sig", "Name",
            new Dictionary<string, string> { ["end"] = "now", ["dsthost"] = "db" });
        // An empty msg extension suppresses the message: the line ends at obj=srv and "hidden" is
        // not written.
        logger.CefError("hidden", "Sig", "Name", new Dictionary<string, string> { ["msg"] = "" });
        // A plain event gets the ServiceEvents signature and severity 3, the same as CefInfo.
        logger.LogInformation("plain event");

        var lines = NLogConfigs.Lines(factory, "cef");
        // In logging order the severities are Warn 4, Info 3, Critical 6 and Error 5.
        Assert.Equal(5, lines.Count);
        Assert.Matches("^" + Regex(Header + "LoginFailed|Login failed|4|") + End +
                       Regex(@" dsthost=web01 suser=dom\\al\|ce\=x obj=user msg=first\r\nsecond \= 2") + "$", lines[0]);
        Assert.Matches("^" + Regex(Header + "Sig|Name|3|") + End + Regex(" dsthost=web01 obj=srv msg=no extensions") + "$", lines[1]);
        Assert.Equal(Header + "Sig|Name|6|obj=srv end=now dsthost=db msg= System.InvalidOperationException", lines[2]);
        Assert.Matches("^" + Regex(Header + "Sig|Name|5|") + End + Regex(" dsthost=web01 obj=srv") + "$", lines[3]);
        Assert.Matches("^" + Regex(Header + "ServiceEvents|Service Events|3|") + End + Regex(" dsthost=web01 obj=srv msg=plain event") + "$", lines[4]);
    }

    /// <summary>
    /// Escapes literal text, so only the End pattern acts as a regular expression.
    /// </summary>
    private static string Regex(string text) => System.Text.RegularExpressions.Regex.Escape(text);
}
