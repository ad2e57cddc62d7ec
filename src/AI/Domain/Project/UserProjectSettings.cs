/*
 * RoleProject names a project by id; UserProjectSettings records a pin flag per project for a
 * nullable user or token id.
 */
namespace AI.Domain.Project;

public sealed class RoleProject
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}

public class UserProjectSettings
{
    public Guid? UserId { get; set; }
    public Guid? AccessTokenId { get; set; }
    public bool IsPinned { get; set; }
    public Guid ProjectId { get; set; }
}
