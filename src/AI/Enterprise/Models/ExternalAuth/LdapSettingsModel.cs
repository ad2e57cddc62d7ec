/*
 * LDAP connection settings: host with plain and SSL ports, an optional CA certificate, optional
 * certificate-based authentication, bind credentials, search base and filter, and the interval for
 * automatic user sync.
 */
using System;
using Newtonsoft.Json;
using Utilities.Serialization.Json.Attributes;



namespace AI.Enterprise.Models.ExternalAuth
{
    public class LdapSettingsModel
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public int SslPort { get; set; }
        public bool UseSsl { get; set; }
        public CertModel CaCertificate { get; set; }
        public bool UseCryptographicAuthentication { get; set; }
        public CertModel AuthCertificate { get; set; }
        public CertModel PrivateKey { get; set; }

        public string BaseDn { get; set; }

        /// <summary>
        /// The root user DN and password are both marked JsonTraceIgnore.
        /// </summary>
        [JsonTraceIgnore]
        public string RootUserDn { get; set; }

        [JsonTraceIgnore]
        public string RootUserPassword { get; set; }
        public string SearchFilter { get; set; }
        public TimeSpan SyncUsersInterval { get; set; }
        public bool IsAutoSyncUsersEnabled { get; set; }
    }
}
