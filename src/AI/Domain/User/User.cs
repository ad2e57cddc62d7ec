using System;
using AI.Domain.ExternalAuth;

namespace AI.Domain.User
{
    /// <summary>
    /// A stored user; <see cref="AuthProvider"/> is the external provider an external user signs in
    /// with.
    /// </summary>
    public class User
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Login { get; set; }
        public bool IsActive { get; set; }
        public bool IsExternal { get; set; }
        public bool PasswordChangeRequired { get; set; }
        public AuthProviderBase AuthProvider { get; set; }
        public DateTime? LastLoginDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
