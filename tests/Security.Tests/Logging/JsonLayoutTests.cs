/*
 * Configures a memory target with the program's jsonwithdefproperties layout and defines two extra
 * properties, one of which reads an event property that is never set. It logs an error with an
 * exception and a message template, then a plain event. The parsed lines show which default fields
 * each event gets and that they come, in a fixed order, before the defined properties.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace Security.Tests.Logging;

public class JsonLayoutTests
{
    [Fact]
    public void JsonLayoutWritesDefaultFieldsAndDefinedProperties()
    {
        var factory = NLogConfigs.FromXml(
            "<target xsi:type='Memory' name='json'><layout xsi:type='jsonwithdefproperties'>" +
            "<property name='Logger' layout='${logger}' /><property name='Missing' layout='${event-properties:item=none}' />" +
            "</layout></target>",
            "<logger name='*' minlevel='Trace' writeTo='json' />");
        var logger = factory.GetLogger("Agent");

        Exception error;
        // The exception is thrown and caught so that it carries a stack trace for
        // ExceptionStackTrace.
        try { throw new InvalidOperationException("boom"); } catch (Exception e) { error = e; }
        logger.Error(error, "User {id} failed", 5);
        logger.Info("plain");

        var lines = NLogConfigs.Lines(factory, "json");
        var first = JObject.Parse(lines[0]);
        // The default fields come first, then the defined Logger property; Missing is absent
        // because its layout renders empty.
        Assert.Equal(new[] { "TimeStamp", "Level", "Message", "MessageTemplate", "Exception", "ExceptionType", "ExceptionMessage",
            "ExceptionStackTrace", "ExceptionFingerprint", "Logger" }, first.Properties().Select(p => p.Name));
        // This is checked on the raw text because TimeStamp must be the first member and is
        // written in UTC with a trailing Z.
        Assert.Matches(@"^\{""TimeStamp"":""\d{4}-\d\d-\d\dT[:.\d]+Z"",", lines[0]);
        Assert.Equal("Error", (string)first["Level"]);
        Assert.Equal("User 5 failed", (string)first["Message"]);
        Assert.Equal("User {id} failed", (string)first["MessageTemplate"]);
        // ExceptionType is the short type name, with no namespace.
        Assert.Equal("InvalidOperationException", (string)first["ExceptionType"]);
        Assert.Contains(nameof(JsonLayoutWritesDefaultFieldsAndDefinedProperties), (string)first["ExceptionStackTrace"]);
        Assert.Equal("Agent", (string)first["Logger"]);

        var second = JObject.Parse(lines[1]);
        // Without an exception, the exception fields are left out, and so is MessageTemplate for
        // this message without parameters.
        Assert.Equal(new[] { "TimeStamp", "Level", "Message", "Logger" }, second.Properties().Select(p => p.Name));
        Assert.Equal("plain", (string)second["Message"]);
    }
}
