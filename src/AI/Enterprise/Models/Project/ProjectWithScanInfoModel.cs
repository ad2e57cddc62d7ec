/*
 * Extends ProjectModel with language data, a pin flag, scan start errors, scan type, the last and
 * previous scan statistics, permissions and branch details for JSON.
 */
using AI.Enterprise.Contracts.Model;
using System.Collections.Generic;
using AI.Domain.Permission;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.Branch;
using AI.Enterprise.Models.ScanResult;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Project;

public class ProjectWithScanInfoModel : ProjectModel
{
    [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
    public LegacyProgrammingLanguageGroup[]? Languages { get; set; }

    /// <summary>
    /// Maps each language group to a decimal share; no converter is attached, so its enum keys
    /// follow Newtonsoft.Json's default dictionary key handling.
    /// </summary>
    public Dictionary<LegacyProgrammingLanguageGroup, decimal>? LangPercentDistribution { get; set; }

    public bool IsPinned { get; set; }

    [JsonConverter(typeof(StringEnumConverter))]
    public ScanStartErrorType ScanStartErrors { get; set; }

    [JsonConverter(typeof(StringEnumConverter))]
    public ScanAppType ScanAppType { get; set; }

    public ExtendedScanStatisticModel? LastScan { get; set; }

    public ExtendedScanStatisticModel? PrevScan { get; set; }
    /// <summary>
    /// Unlike Languages, these permission items have no StringEnumConverter, so they use the
    /// default enum serialization.
    /// </summary>
    public IReadOnlyCollection<PermissionType>? Permissions { get; set; }
    public BranchLightModel? Branch { get; set; }
}
