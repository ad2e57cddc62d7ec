/*
 * Pairs one project id with an array of permission types.
 */
namespace AI.Domain.Permission;

public class ProjectPermissions
{
    public Guid ProjectId { get; set; }
    public PermissionType[] Permissions { get; set; }
}
