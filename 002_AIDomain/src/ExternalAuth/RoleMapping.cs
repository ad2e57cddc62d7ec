using AI.Domain.Permission;

namespace AI.Domain.ExternalAuth
{
    /// <summary>
    /// Gives <see cref="Role"/> to the external users whose <see cref="Field"/> holds one of
    /// <see cref="Values"/>.
    /// </summary>
    public class RoleMapping
    {
        public string Field { get; set; }
        public string[] Values { get; set; }
        public MemberRole Role { get; set; }
    }
}
