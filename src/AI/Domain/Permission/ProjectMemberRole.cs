/*
 * Role name with AutoSet and AllProjects flags, lacking a project list.
 */
namespace AI.Domain.Permission;

public class ProjectMemberRole
{
    public string Name { get; set; }
    public bool AutoSet { get; set; }
    public bool AllProjects { get; set; }
}
