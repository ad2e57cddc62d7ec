/*
 * Local-files source option that holds only the optional scan target name.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;

public class ProjectLocalFilesSourceModel
{
  /// <summary>
  ///   Source containers name
  /// </summary>
  [JsonProperty("scanTargetName")]
  public string? ScanTargetName { get; set; }
}
