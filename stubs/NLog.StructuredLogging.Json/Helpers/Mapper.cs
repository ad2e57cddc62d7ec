// Small working replacement for the NLog.StructuredLogging.Json package (not served), for
// src/AI/Domain/Logging/Layouts/JsonWithDefinedPropertiesLayout and LoggerConfigurationExtensions.
namespace NLog.StructuredLogging.Json.Helpers;

public static class Mapper
{
    /// <summary>
    /// Stores the value under its name; a name that the dictionary already holds is stored with
    /// the prefix instead, so the value already there is kept.
    /// </summary>
    public static void HarvestStringToDictionary(IDictionary<string, object> dest, string name, string value, string prefixForDuplicates)
    {
        dest[dest.ContainsKey(name) ? prefixForDuplicates + name : name] = value;
    }
}
