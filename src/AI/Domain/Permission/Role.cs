/*
 * Named role carrying a description, its permission array, creation time and an IsSystem flag.
 */
namespace AI.Domain.Permission;

public class Role
{
    public string Name { get; set; }
    public string Description { get; set; }
    public PermissionType[] Permissions { get; set; }
    public DateTime CreatedDateTime { get; set; }
    public bool IsSystem { get; set; }
}
