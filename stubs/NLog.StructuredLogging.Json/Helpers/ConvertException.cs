// Small working replacement for the NLog.StructuredLogging.Json package (not served), for
// src/AI/Domain/Logging/Layouts/JsonWithDefinedPropertiesLayout and LoggerConfigurationExtensions.
using System.Security.Cryptography;
using System.Text;

namespace NLog.StructuredLogging.Json.Helpers;

public static class ConvertException
{
    /// <summary>
    /// SHA-256 (hex) of the exception's type and stack trace, with those of its inner exceptions:
    /// the same failure at the same place gives the same fingerprint whatever its message says.
    /// </summary>
    public static string ToFingerprint(Exception exception)
    {
        var text = new StringBuilder();
        for (var current = exception; current != null; current = current.InnerException)
        {
            text.Append(current.GetType().FullName).Append('\n').Append(current.StackTrace).Append('\n');
        }

        return System.Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text.ToString())));
    }
}
