/*
 * Describes one legacy language group, written as its enum name, plus two capability flags: taint
 * analysis and dependency downloading.
 */
using AI.Domain.ScanSettings.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.ProjectWizard;

public class ProgrammingLanguageGroupModel
{
  [JsonConverter(typeof(StringEnumConverter))]
  public LegacyProgrammingLanguageGroup LanguageGroup { get; set; }
  public bool IsTaintLanguageGroup { get; set; }
  public bool IsSupportsDependenciesDownloading { get; set; }
}
