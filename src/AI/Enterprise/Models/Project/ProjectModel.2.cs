/*
 * Basic project record with id, name, settings id, creation date and type. The parameterless
 * constructor leaves every value at its default so the object can be filled through setters.
 */
using AI.Enterprise.Models.Serialization.JsonConverters;
using Messages.DataContracts;
using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Models.Project;

public class ProjectModel
{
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
  /// Only Name goes through WritingHtmlEscapeConverter when serialized to JSON.
  /// </summary>
  [JsonConverter(typeof(WritingHtmlEscapeConverter))]
  public string Name { get; set; }
  public Guid SettingsId { get; set; }
  public DateTime CreationDate { get; set; }
  public ProjectType ProjectType { get; set; }
}
