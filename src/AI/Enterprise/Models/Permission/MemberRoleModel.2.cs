using AI.Enterprise.Models.Project;
using System.Collections.Generic;

namespace AI.Enterprise.Models.Permission;

/// <summary>
/// A member's role with the projects it covers and its assignment flags.
/// </summary>
public sealed class MemberRoleModel
{
  /// <summary>
  /// Name of role
  /// </summary>
  public string Name { get; set; }

  /// <summary>
  /// List of projects that are available to member
  /// </summary>
  public IReadOnlyCollection<RoleProjectModel> Projects { get; set; }

  /// <summary>
  /// Auto role assignment to user is on
  /// </summary>
  public bool AutoSet { get; set; }

  /// <summary>
  /// All projects permissions for user
  /// </summary>
  public bool AllProjects { get; set; }
}
