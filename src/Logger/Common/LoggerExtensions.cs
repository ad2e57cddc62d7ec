using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Logger.Common;

public static class LoggerExtensions
{
    /// <summary>
    /// Writes the message, followed by the data as JSON, at the trace level; nothing is serialized
    /// when tracing is off.
    /// </summary>
    public static void Dump(this ILogger logger, string message, object data, params object[] args)
    {
        if (logger == null || !logger.IsEnabled(LogLevel.Trace))
        {
            return;
        }

        logger.LogTrace(message + "{}", args.Append(JsonConvert.SerializeObject(data, Formatting.Indented)).ToArray());
    }
}
