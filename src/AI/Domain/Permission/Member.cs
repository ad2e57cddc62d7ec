/*
 * Member pairs a user id with roles; each MemberRole holds a name, a project list and AutoSet and
 * AllProjects flags.
 */
using AI.Domain.Project;

namespace AI.Domain.Permission;

public sealed class Member
{
    public Guid UserId { get; set; }
    public IReadOnlyCollection<MemberRole> Roles { get; set; }
}

public sealed class MemberRole
{
    public string Name { get; set; }
    public IReadOnlyCollection<RoleProject> Projects { get; set; }
    public bool AutoSet { get; set; }
    public bool AllProjects { get; set; }
}
