using System;
using System.Collections.Generic;
using AI.Enterprise.Models.Permission;

namespace AI.Enterprise.Models.Initiator
{
    /// <summary>
    /// A change of a member's roles.
    /// </summary>
    public class UpdateMemberModel
    {
        public Guid Id { get; set; }
        public IReadOnlyCollection<MemberRoleModel> Roles { get; set; }
    }
}
