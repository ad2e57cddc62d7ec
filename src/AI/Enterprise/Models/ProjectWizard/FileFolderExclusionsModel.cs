/*
 * Holds the optional file and folder exclusions as a single string.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard;

public class FileFolderExclusionsModel
{
    [JsonProperty("exclusions")] public string? Exclusions { get; set; }
}
