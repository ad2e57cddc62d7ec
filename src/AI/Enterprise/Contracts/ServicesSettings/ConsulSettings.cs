/*
 * Consul connection settings: a service URI and an access token.
 */
using System;

namespace AI.Enterprise.Contracts.ServicesSettings
{
    public class ConsulSettings
    {
        public string Uri { get; set; } = null!;
        public string Token { get; set; } = null!;
    }
}
