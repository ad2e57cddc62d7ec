using System;
using AI.Enterprise.Configuration;

namespace AI.Domain.ExternalAuth
{
    /// <summary>
    /// The stored record of an auth provider; <see cref="SettingsId"/> points at its settings.
    /// </summary>
    public class AuthProviderBase
    {
        public long Id { get; set; }
        public Guid SettingsId { get; set; }
        public string Name { get; set; }
        public AuthProviderScheme Scheme { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
