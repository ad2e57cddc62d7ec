using AI.Domain.Permission;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace AI.Enterprise.Models.Permission;

/// <summary>
/// A user's permissions within one project, written by enum name.
/// </summary>
public class ProjectPermissionsModel
{
  /// <summary>
  /// Project id
  /// </summary>
  public Guid ProjectId { get; set; }

  /// <summary>
  /// Permissions in the project
  /// </summary>
  [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
  public PermissionType[] Permissions { get; set; }
}
