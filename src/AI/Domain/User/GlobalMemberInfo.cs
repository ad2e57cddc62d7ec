/*
 * Holds a member id and a role id; RoleId is fixed by the constructor, while Id can still be
 * reassigned afterwards.
 */
using AI.Domain.Permission;

namespace AI.Domain.User
{
    public class GlobalMemberInfo
    {
        public GlobalMemberInfo(long id, long roleId)
        {
            this.Id = id;
            this.RoleId = roleId;
        }

        public long Id { get; set; }

        public long RoleId { get; }
    }
}
