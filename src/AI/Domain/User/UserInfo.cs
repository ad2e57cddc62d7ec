using System;
using System.Collections.Generic;
using AI.Domain.Permission;

namespace AI.Domain.User
{
    /// <summary>
    /// A member as the permissions service sees it: the user and the roles it holds.
    /// </summary>
    public class UserInfo
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public bool IsActive { get; set; }
        public string Authentication { get; set; }
        public IReadOnlyCollection<MemberRole> Roles { get; set; }
    }
}
