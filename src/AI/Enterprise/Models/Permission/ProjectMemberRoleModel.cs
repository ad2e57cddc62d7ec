/*
 * Holds a role name with AutoSet and AllProjects flags, without a project list.
 */
namespace AI.Enterprise.Models.Permission;

public class ProjectMemberRoleModel
{
    public string Name { get; set; }

    public bool AutoSet { get; set; }

    public bool AllProjects { get; set; }
}
