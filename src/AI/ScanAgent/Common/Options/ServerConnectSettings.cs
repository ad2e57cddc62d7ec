/*
 * A mutable holder for the API URL, access token and agent name, exposed through two connection
 * interfaces.
 */
using AI.Enterprise.Configuration.Providers;

namespace AI.ScanAgent.Common.Options
{
    public class ServerConnectSettings : IApiConnectParams, IApiUrlProvider
    {
        public string ApiUrl { get; set; }

        public string AccessToken { get; set; }

        public string AgentName { get; set; }
    }
}
