/*
 * Scan error payload naming the unsupported language level as a plain string.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class LanguageLevelErrorModel : ErrorBaseModel
{
    [JsonProperty("unsupportedLanguageLevel")]
    public string UnsupportedLanguageLevel { get; set; }
}
