/*
 * Mutable holder for the enterprise API URI and access token, set through property setters.
 */
namespace AI.Common.Options
{
    public class ServerConnectSettings
    {
        public string EnterpriseApiUri { get; set; }

        public string AccessToken { get; set; }

        public ServerConnectSettings()
        {
        }
    }
}
