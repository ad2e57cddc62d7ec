using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;

/// <summary>
/// Full project settings: the updatable fields plus source update info and the detected language
/// shares.
/// </summary>
public class ProjectSettingsModel : ProjectSettingsUpdatedModel
{
  /// <summary>
  ///   Object with info about updates sources
  /// </summary>
  [JsonProperty("sourceUpdateInfo")]
  public ProjectSourceUpdateInfoModel? SourceUpdateInfo { get; set; }

  /// <summary>
  ///   Dictionary programming language with programming language usage percent
  /// </summary>
  [JsonProperty("langPercentDistribution")]
  public Dictionary<LegacyProgrammingLanguageGroup, decimal>? LangPercentDistribution { get; set; }
}
