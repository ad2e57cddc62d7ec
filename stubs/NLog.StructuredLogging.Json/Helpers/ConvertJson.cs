// Small working replacement for the NLog.StructuredLogging.Json package (not served), for
// src/AI/Domain/Logging/Layouts/JsonWithDefinedPropertiesLayout and LoggerConfigurationExtensions.
using Newtonsoft.Json;

namespace NLog.StructuredLogging.Json.Helpers;

public static class ConvertJson
{
    /// <summary>
    /// One JSON object on one line, keys in the dictionary's order.
    /// </summary>
    public static string Serialize(IDictionary<string, object> properties)
    {
        return JsonConvert.SerializeObject(properties, Formatting.None);
    }
}
