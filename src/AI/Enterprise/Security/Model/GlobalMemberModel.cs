/*
 * Global membership as exchanged with clients, carrying a User instead of a bare Sid;
 * ToGlobalMember turns it into the stored entity.
 */
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Entities;
using Newtonsoft.Json;

namespace AI.Enterprise.Security.Model
{
    public class GlobalMemberModel
	{
        [JsonConstructor]
        public GlobalMemberModel (long id, User? user, long roleId)
		{
            Id = id;
            User = user;
            RoleId = roleId;
		}

		public long Id { get; }
        public User? User { get; }
        public long RoleId { get; }


        /// <summary>
        /// A null User yields an entity whose Sid is null.
        /// </summary>
        public GlobalMember ToGlobalMember()
        {
            return new GlobalMember
            {
                Id = Id,
                RoleId = RoleId,
                Sid = User?.Sid
            };
        }
    }
}
