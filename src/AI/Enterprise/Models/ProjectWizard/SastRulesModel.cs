using AI.Domain.ScanSettings.Enums;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace AI.Enterprise.Models.ProjectWizard;

/// <summary>
/// Adds a rule name for each language group on top of the base switch.
/// </summary>
public class SastRulesModel : SastRulesBaseModel
{
  /// <summary>
  ///   Rules for each language group selected by enterprise user and sent to VM. Key: language group name. Value: rule applied to this group with this name.
  /// </summary>
  [JsonProperty("rules")]
  public IReadOnlyDictionary<LegacyProgrammingLanguageGroup, string>? Rules { get; set; }
}
