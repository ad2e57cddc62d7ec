/*
 * Plain data holder for the Consul endpoint URI and access token.
 */
namespace AI.Enterprise.Configuration
{
    public class ConsulSettings
    {
        public string Uri { get; set; }
        public string Token { get; set; }
    }
}
