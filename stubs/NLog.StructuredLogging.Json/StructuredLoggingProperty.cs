// Small working replacement for the NLog.StructuredLogging.Json package (not served), for
// src/AI/Domain/Logging/Layouts/JsonWithDefinedPropertiesLayout and LoggerConfigurationExtensions.
using NLog.Config;
using NLog.Layouts;

namespace NLog.StructuredLogging.Json;

/// <summary>
/// One named property of a JSON layout, rendered with its own layout (the "property" element of a
/// layout's configuration).
/// </summary>
[NLogConfigurationItem]
public class StructuredLoggingProperty
{
    [RequiredParameter]
    public string Name { get; set; }

    [RequiredParameter]
    public Layout Layout { get; set; }
}
