using AI.Domain.Permission;
using AI.Enterprise.Contracts.Entities;

namespace AI.Enterprise.Security.Entities
{
    /// <summary>
    /// Stored role; Permissions is one flag combination, RoleModel holds it as an array.
    /// </summary>
    public class Role : Entity
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public bool IsAdmin { get; set; }
        public bool IsGlobal { get; set; }
        public PermissionType Permissions { get; set; }
    }
}
