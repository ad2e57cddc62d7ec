/*
 * Mutable record linking a user Guid to a role id, with a flag recording whether a user or the
 * system made the assignment.
 */
using System;

using AI.Domain.Permission.Enums;

namespace AI.Domain.Permission
{
    public class GlobalMember
    {
        public long Id { get; set; }

        public Guid UserId { get; set; }

        public long RoleId { get; set; }

        public RoleAssignedBy AssignedBy { get; set; }
    }
}
