using System;

namespace AI.Enterprise.Contracts.Model
{
    /// <summary>
    /// A user of the server: an internal account, or one from an external provider
    /// (IsExternal, with the provider in AuthProvider).
    /// </summary>
    public class UserModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string Login { get; set; }

        public bool IsRoot { get; set; }

        public bool IsExternal { get; set; }

        public bool IsActive { get; set; }

        public bool NeedChangePassword { get; set; }

        public AuthProvider AuthProvider { get; set; }

        public DateTime? LastLoginDate { get; set; }
    }
}
