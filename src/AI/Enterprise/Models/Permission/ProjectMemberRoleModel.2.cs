namespace AI.Enterprise.Models.Permission;

/// <summary>
/// Same role flags as the member role, without the project list.
/// </summary>
public class ProjectMemberRoleModel
{
  /// <summary>
  /// Name of role
  /// </summary>
  public string Name { get; set; }
  /// <summary>
  /// Auto role assignment to user is on
  /// </summary>
  public bool AutoSet { get; set; }

  /// <summary>
  /// All projects permissions for user
  /// </summary>
  public bool AllProjects { get; set; }
}
