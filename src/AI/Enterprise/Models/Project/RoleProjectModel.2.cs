using System;

namespace AI.Enterprise.Models.Project;

/// <summary>
/// Project id and name as listed within a role.
/// </summary>
public sealed class RoleProjectModel
{
  /// <summary>
  /// Project id
  /// </summary>
  public Guid Id { get; set; }

  /// <summary>
  /// Project name
  /// </summary>
  public string Name { get; set; }
}
