/*
 * Stored entity that gives the user identified by Sid one global role.
 */
using AI.Enterprise.Contracts.Entities;

namespace AI.Enterprise.Security.Entities
{
    public class GlobalMember : Entity
	{
        public long Id { get; set; }
        public string Sid { get; set; }
        public long RoleId { get; set; }
	}
}
