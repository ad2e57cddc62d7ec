/*
 * Mutable holder for server API URI, access token, and certificate path and password.
 */
namespace AI.Common.Options
{
    public class ServerConnectSettings
    {
        public string EnterpriseApiUri { get; set; }

        public string AccessToken { get; set; }

        public string CertificatePath { get; set; }

        public string CertificatePassword { get; set; }
    }
}
