/*
 * Pairs a user's id with the project member roles that user holds.
 */
namespace AI.Domain.Permission;

public class ProjectMember
{
    public Guid UserId { get; set; }
    public IReadOnlyCollection<ProjectMemberRole> Roles { get; set; }
}
