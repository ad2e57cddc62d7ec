using AI.Domain.ScanSettings.Enums;
using AI.Domain.Permission;
using AI.Enterprise.Models.ScanResult;
using AI.Enterprise.Models.Tags;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace AI.Enterprise.Models.Project;

/// <summary>
/// Project list entry with languages, scan state, last two scans, permissions and tags.
/// </summary>
public class ProjectWithScanInfoModel : ProjectModel
{
  /// <summary>
  ///   Array of programming language groups
  /// </summary>
  [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
  public LegacyProgrammingLanguageGroup[] Languages { get; set; }

  /// <summary>
  ///   Dictionary programming language with programming language usage percent
  /// </summary>
  public Dictionary<LegacyProgrammingLanguageGroup, decimal> LangPercentDistribution { get; set; }

  /// <summary>
  /// No default is set; reference-typed members here stay null unless the server fills them.
  /// </summary>
  public bool IsPinned { get; set; }

  /// <summary>
  /// Scan start errors
  /// </summary>
  [JsonConverter(typeof(StringEnumConverter))]
  public ScanStartErrorType ScanStartErrors { get; set; }

  /// <summary>
  /// Scan with this project will start as SCA scan or WhiteBox
  /// </summary>
  [JsonConverter(typeof(StringEnumConverter))]
  public ScanAppType ScanAppType { get; set; }

  /// <summary>
  ///   Last scan statistic
  /// </summary>
  public ExtendedScanStatisticModel? LastScan { get; set; }

  /// <summary>
  /// Info about two scans ago status
  /// </summary>
  public ExtendedScanStatisticModel? PrevScan { get; set; }

  /// <summary>
  /// User permissions
  /// </summary>
  public IReadOnlyCollection<PermissionType> Permissions { get; set; }

  /// <summary>
  /// Last successful synced date with source
  /// </summary>
  public DateTime? LastSyncDate { get; set; }

  /// <summary>
  /// Project tags
  /// </summary>
  public IEnumerable<TagModel> Tags { get; set; }
}
