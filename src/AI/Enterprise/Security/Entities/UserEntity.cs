/*
 * Database row for one user account, with root, external, active and forced password change flags,
 * the provider it signs in through, and its creation, change and last login times.
 */
using AI.Enterprise.Contracts.Entities;
using System;

namespace AI.Enterprise.Security.Entities
{
    public class UserEntity : Entity
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Login { get; set; }
        public bool IsRoot { get; set; }
        public bool IsExternal { get; set; }
        public bool IsActive { get; set; }
        public bool NeedChangePassword { get; set; }
        public AuthProviderEntity AuthProvider { get; set; }
        public DateTime? LastLoginDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
