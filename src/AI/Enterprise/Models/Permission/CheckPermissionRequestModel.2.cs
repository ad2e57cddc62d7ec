using AI.Domain.Permission;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace AI.Enterprise.Models.Permission;

/// <summary>
/// Asks whether the user holds the listed permissions, optionally in one project.
/// </summary>
public class CheckPermissionRequestModel
{
  /// <summary>
  /// Request permission types
  /// </summary>
  [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
  public PermissionType[] Permissions { get; set; }

  /// <summary>
  /// Project id - if something specific was requested
  /// </summary>
  public Guid? ProjectId { get; set; }

  /// <summary>
  /// Allow all strategy if multiple requests and user part or all permissions are allowed
  /// </summary>
  [JsonConverter(typeof(StringEnumConverter))]
  public PermissionCheckStrategy PermissionCheckStrategy { get; set; }
}
