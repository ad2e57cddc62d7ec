/*
 * Extends ProjectSettingsUpdateModel with the source type, written as its enum name, and a
 * language share map.
 */
using System.Collections.Generic;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.Scan.Settings;
using Messages.DataContracts.VFS.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;

public class ProjectSettingsModel : ProjectSettingsUpdateModel
{
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty("sourceType")]
    public SourceType SourceType { get; set; }

    /// <summary>
    /// Keys are language groups and values decimal shares, the same shape as
    /// ProjectWithScanInfoModel.LangPercentDistribution.
    /// </summary>
    [JsonProperty("langPercentDistribution")]
    public Dictionary<LegacyProgrammingLanguageGroup, decimal>? LangPercentDistribution { get; set; }
}
