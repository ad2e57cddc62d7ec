using System;

namespace AI.Enterprise.Configuration
{
    /// <summary>
    /// LDAP settings of an auth provider as the configuration holds them.
    /// </summary>
    public class LdapSettings : AuthProviderSettings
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
    }
}
