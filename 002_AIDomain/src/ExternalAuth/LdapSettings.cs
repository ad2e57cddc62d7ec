using System;

namespace AI.Domain.ExternalAuth
{
    public class LdapSettings : AuthProviderSettings
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public int SslPort { get; set; }
        public bool UseSsl { get; set; }
        public Cert CaCertificate { get; set; }
        public bool UseCryptographicAuthentication { get; set; }
        public Cert AuthCertificate { get; set; }
        public Cert PrivateKey { get; set; }
        public string BaseDn { get; set; }
        public string RootUserDn { get; set; }
        public string RootUserPassword { get; set; }
        public string SearchFilter { get; set; }
        public TimeSpan SyncUsersInterval { get; set; }
        public bool IsAutoSyncUsersEnabled { get; set; }
    }
}
