/*
 * Projection of a user's global membership, member id and role id, built by Newtonsoft.Json
 * through the marked constructor; only Id can change afterwards.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Security.Projections
{
    public class GlobalMemberInfo
    {
        [JsonConstructor]
        public GlobalMemberInfo (long id, long roleId)
        {
            Id     = id;
            RoleId = roleId;
        }

        public long Id     { get; set; }
        public long RoleId { get; }
    }
}
