// Small working replacement for the NLog.StructuredLogging.Json package (not served), for
// src/AI/Domain/Logging/Layouts/JsonWithDefinedPropertiesLayout and LoggerConfigurationExtensions.
using System.Globalization;

namespace NLog.StructuredLogging.Json.Helpers;

public static class Convert
{
    /// <summary>
    /// ISO 8601 in UTC with the "Z" suffix, for example 2024-01-02T03:04:05.6780000Z.
    /// </summary>
    public static string ToUtcIso8601(DateTime dateTime)
    {
        return dateTime.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture);
    }
}
