// Small working replacement for the NLog.Targets.ElasticSearch package (not served), for
// src/AI/Domain/Logging/Extensions/LoggerConfigurationExtensions.
using NLog.Layouts;

namespace NLog.Targets.ElasticSearch;

/// <summary>
/// One extra document field, rendered for each event.
/// </summary>
public class Field
{
    public string Name { get; set; }

    public Layout Layout { get; set; }
}
