using System;
using AI.Domain.ExternalAuth;

namespace AI.Enterprise.Security.Settings
{
    /// <summary>
    /// Data contract of authentication provider LDAP settings.
    /// </summary>
    public class LdapSettings
        : AuthProviderSettings
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public int SslPort { get; set; }
        public bool UseSsl { get; set; }
        public string BaseDn { get; set; }
        public string RootUserDn { get; set; }
        public string RootUserPassword { get; set; }
        public string SearchFilter { get; set; }

        public TimeSpan SyncUsersInterval { get; set; }
        public Cert CaCertificate { get; set; }
        public bool UseCryptographicAuthentication { get; set; }
        public Cert AuthCertificate { get; set; }
        public Cert PrivateKey { get; set; }
        public bool IsAutoSyncUsersEnabled { get; set; }

        /// <summary>
        /// The copy shares only the certificates; every other field is a string, number, bool or
        /// TimeSpan, so later edits to those in either copy do not touch the other.
        /// </summary>
        public LdapSettings ShallowCopy()
        {
            return (LdapSettings)MemberwiseClone();
        }
    }
}
