using Messages.DataContracts.PmTaint;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Project;

/// <summary>
/// Filter and sorting options for project lists; both fields are optional.
/// </summary>
public class ProjectSortingOptionsModel
{
  /// <summary>
  ///   Project name
  /// </summary>
  public string? ProjectName { get; set; }

  /// <summary>
  ///   Programming languages
  /// </summary>
  [JsonConverter(typeof(StringEnumConverter))]
  public ProgrammingLanguages? Languages { get; set; }
}
