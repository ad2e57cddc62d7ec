/*
 * Pairs a language group with its source usage percent and derives the auto-detected flag from
 * that percent.
 */
using AI.Domain.ScanSettings.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.ProjectWizard;

public class LanguageInfoModel
{
  public LanguageInfoModel(LegacyProgrammingLanguageGroup language, decimal? usagePercent)
  {
    Language = language;
    // A null percent becomes 0, and the next line then sets AutoDetected false. For example, 12.5
    // gives AutoDetected true, while null or an explicit 0 both give false.
    UsagePercent = usagePercent ?? 0;
    AutoDetected = UsagePercent != 0;
  }

  /// <summary>
  ///   Programming language
  /// </summary>
  [JsonProperty("language")]
  [JsonConverter(typeof(StringEnumConverter))]
  public LegacyProgrammingLanguageGroup Language { get; set; }

  /// <summary>
  ///   Auto detected
  /// </summary>
  [JsonProperty("autoDetected")]
  public bool AutoDetected { get; set; }

  /// <summary>
  ///   Source usage percent
  /// </summary>
  [JsonProperty("usagePercent")]
  public decimal UsagePercent { get; set; }
}
