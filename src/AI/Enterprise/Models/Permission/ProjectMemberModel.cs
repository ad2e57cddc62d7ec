/*
 * The roles one user holds within a project, keyed by user id.
 */
namespace AI.Enterprise.Models.Permission;

public class ProjectMemberModel
{
    public Guid UserId { get; set; }
    public IReadOnlyCollection<ProjectMemberRoleModel> Roles { get; set; }
}
