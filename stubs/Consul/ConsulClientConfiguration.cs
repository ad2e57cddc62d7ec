// Stand-in for the Consul client library (not served by NuGet): where the client connects.
using System;

namespace Consul
{
    public class ConsulClientConfiguration
    {
        public Uri Address { get; set; }

        public string Token { get; set; }
    }
}
