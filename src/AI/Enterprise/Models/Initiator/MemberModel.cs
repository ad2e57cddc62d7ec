/*
 * A member with contact details, an active flag and the roles assigned to them.
 */
using System;
using System.Collections.Generic;
using AI.Enterprise.Models.Permission;

namespace AI.Enterprise.Models.Initiator
{
    public class MemberModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Login { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// The sign-in method is carried as plain text, not as an enum.
        /// </summary>
        public string Authentication { get; set; }
        public IReadOnlyCollection<MemberRoleModel> Roles { get; set; }
    }
}
