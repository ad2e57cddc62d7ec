/*
 * Basic project record for JSON, created empty or fully through the constructor.
 */
using AI.Enterprise.Contracts.Serialization.JsonConverters;
using System;
using AI.Enterprise.Models.Serialization.JsonConverters;
using Messages.DataContracts;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Project;

public class ProjectModel
{
    /// <summary>
    /// The parameterless constructor is what serializers and ProjectWithScanInfoModel, which
    /// declares no constructor of its own, rely on.
    /// </summary>
    public ProjectModel() { }

    public ProjectModel(Guid id, string name, Guid settingsId, DateTime creationDate, ProjectType projectType)
    {
        Id = id;
        Name = name;
        SettingsId = settingsId;
        CreationDate = creationDate;
        ProjectType = projectType;
    }

    public Guid Id { get; set; }

    /// <summary>
    /// Only Name passes through WritingHtmlEscapeConverter; the other members use default
    /// Newtonsoft.Json handling.
    /// </summary>
    [JsonConverter(typeof(WritingHtmlEscapeConverter))]
    public string Name { get; set; }

    public Guid SettingsId { get; set; }

    public DateTime CreationDate { get; set; }

    public ProjectType ProjectType { get; set; }
}
